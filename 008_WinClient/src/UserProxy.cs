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

        /// <summary>
        /// Blocks until the async call finishes, relying on ConfigureAwait(false) inside it.
        /// </summary>
        public User GetUserInfo(string usrId, string conId)
        {
            User retorno = GetUserInfoAsync(usrId, conId).Result;

            return retorno;
        }

        /// <summary>
        /// Passes usrId and conId to GetAsync in that order; swapping them changes the request.
        /// </summary>
        public async Task<User> GetUserInfoAsync(string usrId, string conId)
        {
            var retorno = await GetAsync<User>(new string[] { usrId, conId }).ConfigureAwait(continueOnCapturedContext: false);

            return retorno;
        }
    }
}
