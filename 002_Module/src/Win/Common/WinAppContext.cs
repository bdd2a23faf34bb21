using System.Collections.Generic;
using Client = Win.Common.API;

namespace Win.Common
{
    /// <summary>
    /// Process-wide session state: the signed-in ticket, the chosen condominium and lazily built
    /// API clients.
    /// </summary>
    public class WinAppContext
    {
        private static Client.ApiAccessControl _apiAccessControl;
        private static Client.ApiGuestTypes _apiGuestTypes;
        private static Client.ApiVehicleTypes _apiVehicleTypes;
        private static Client.ApiSearchUsers _apiSearchUsers;
        private static Client.ApiCondoBlocks _apiCondoBlocks;


        public static string Password { get; private set; }
        public static string UserId => AuthenticationTicket?.UserId;
        public static string Email => AuthenticationTicket?.Email;
        public static string UserName => AuthenticationTicket?.UserName;
        public static string AccessToken => AuthenticationTicket?.AccessToken;
        public static List<CondoItem> CondoList => AuthenticationTicket?.CondoList;

        /// <summary>
        /// Starts as an empty ticket rather than null, so the shortcut properties above return that
        /// ticket's values until SetAuthTicket is called.
        /// </summary>
        public static AuthResultTicket AuthenticationTicket { get; set; } = new AuthResultTicket();

        public static bool UserAuthenticated => (AuthenticationTicket == null) ? false : AuthenticationTicket.UserAuthenticated;
        public static string SelectedCondoId { get; set; }
        public static string SelectedPluginCondo { get; set; }
        public static string ServiceName { get; set; }

        /// <summary>
        /// Replacing the ticket does not reset API clients that were already built; they keep the
        /// old ticket.
        /// </summary>
        public static void SetAuthTicket(AuthResultTicket ticket, string password = null)
        {
            AuthenticationTicket = ticket;
            Password = password;
        }

        public static Client.ApiAccessControl ApiAccessControl
        {
            get
            {
                // Returns null while not authenticated; once built, the client is cached for the
                // rest of the process.
                if (_apiAccessControl == null)
                    if (UserAuthenticated)
                        _apiAccessControl = new Client.ApiAccessControl(AuthenticationTicket);
                return _apiAccessControl;
            }
        }

        public static Client.ApiGuestTypes ApiGuestTypes
        {
            get
            {
                if (_apiGuestTypes == null)
                    if (UserAuthenticated)
                        _apiGuestTypes = new Client.ApiGuestTypes(AuthenticationTicket);
                return _apiGuestTypes;
            }
        }

        public static Client.ApiVehicleTypes ApiVehicleTypes
        {
            get
            {
                if (_apiVehicleTypes == null)
                    if (UserAuthenticated)
                        _apiVehicleTypes = new Client.ApiVehicleTypes(AuthenticationTicket);
                return _apiVehicleTypes;
            }
        }

        public static Client.ApiSearchUsers ApiSearchUsers
        {
            get
            {
                // Captures SelectedCondoId at first use; choosing another condominium later does
                // not change the cached client.
                if (_apiSearchUsers == null)
                    if (UserAuthenticated)
                        _apiSearchUsers = new Client.ApiSearchUsers(AuthenticationTicket, SelectedCondoId);
                return _apiSearchUsers;
            }
        }

        public static Client.ApiCondoBlocks ApiCondoBlocks
        {
            get
            {
                // Like ApiSearchUsers, bound to whichever condominium was selected when it was
                // first read.
                if (_apiCondoBlocks == null)
                    if (UserAuthenticated)
                        _apiCondoBlocks = new Client.ApiCondoBlocks(AuthenticationTicket, SelectedCondoId);
                return _apiCondoBlocks;
            }
        }
    }
}
