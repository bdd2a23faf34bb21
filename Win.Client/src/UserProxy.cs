/*
 * Fetches user information from the userinfo resource with the token given at construction. A
 * blocking wrapper waits on the awaitable version.
 */
using System;
using System.Threading.Tasks;
using Win.Common;
using Win.Common.API;

namespace Win.Client
{
    public class UserProxy : APIResource
    {
        public UserProxy(string token)
        {
            BaseURI = "/api/userinfo";
            Token = token;
        }

        public User GetUserInfo(string usrId, string conId)
        {
            return GetUserInfoAsync(usrId, conId).Result;
        }

        public async Task<User> GetUserInfoAsync(string usrId, string conId)
        {
            // The ids go to GetAsync in this order, usrId then conId.
            return await GetAsync<User>(new string[] { usrId, conId }).ConfigureAwait(continueOnCapturedContext: false);
        }
    }
}
