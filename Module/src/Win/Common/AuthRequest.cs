/*
 * Serializable pair of strings holding a user name and password.
 */
using System;

namespace Win.Common
{
    [Serializable]
    public class AuthRequest
    {
        public string User { get; set; }
        public string Password { get; set; }
    }
}
