/*
 * Holds static session state: the authentication ticket, the password given with it, the selected
 * condominium and lazily built API clients. Values derived from the ticket read through it, so
 * they become null when the ticket is null. Each client is created on first access once the user
 * is authenticated, cached in a static field and cleared by SetAuthTicket. The two clients whose
 * path embeds the condominium id are also cleared when SelectedCondoId changes.
 */
using System.Collections.Generic;
using Client = Win.Common.API;

namespace Win.Common
{
    public class WinAppContext
    {
        /// <summary>
        /// Null here means not yet built or cleared. The getters below fill these fields.
        /// </summary>
        private static Client.ApiAccessControl _apiAccessControl;
        private static Client.ApiGuestTypes _apiGuestTypes;
        private static Client.ApiVehicleTypes _apiVehicleTypes;
        private static Client.ApiSearchUsers _apiSearchUsers;
        private static Client.ApiCondoBlocks _apiCondoBlocks;
        private static string _selectedCondoId;


        /// <summary>
        /// Set only through SetAuthTicket, which also resets it to null when no password is passed.
        /// </summary>
        public static string Password { get; private set; }
        public static string UserId => AuthenticationTicket?.UserId;
        public static string Email => AuthenticationTicket?.Email;
        public static string UserName => AuthenticationTicket?.UserName;
        public static string AccessToken => AuthenticationTicket?.AccessToken;
        public static List<CondoItem> CondoList => AuthenticationTicket?.CondoList;

        /// <summary>
        /// Starts as an empty ticket rather than null, so the derived properties read its values.
        /// Assigning this property directly does not clear the cached clients; only SetAuthTicket
        /// does.
        /// </summary>
        public static AuthResultTicket AuthenticationTicket { get; set; } = new AuthResultTicket();

        /// <summary>
        /// A null ticket counts as not authenticated.
        /// </summary>
        public static bool UserAuthenticated => (AuthenticationTicket == null) ? false : AuthenticationTicket.UserAuthenticated;
        /// <summary>
        /// Choosing another condominium drops the clients bound to the previous one.
        /// </summary>
        public static string SelectedCondoId
        {
            get => _selectedCondoId;
            set
            {
                // Only a real change clears them. Setting A to A keeps the built clients, while A
                // to B clears ApiSearchUsers and ApiCondoBlocks. The other clients, and the conid
                // headers fixed in their HTTP clients, stay as built.
                if (_selectedCondoId != value)
                {
                    _apiSearchUsers = null;
                    _apiCondoBlocks = null;
                }
                _selectedCondoId = value;
            }
        }
        public static string SelectedPluginCondo { get; set; }
        public static string ServiceName { get; set; }

        /// <summary>
        /// Replacing the ticket drops the API clients built with the old one; they are built again
        /// on next use.
        /// </summary>
        public static void SetAuthTicket(AuthResultTicket ticket, string password = null)
        {
            AuthenticationTicket = ticket;
            Password = password;
            _apiAccessControl = null;
            _apiGuestTypes = null;
            _apiVehicleTypes = null;
            _apiSearchUsers = null;
            _apiCondoBlocks = null;
        }

        public static Client.ApiAccessControl ApiAccessControl
        {
            get
            {
                // Returns null while not authenticated; once built, the client is cached until
                // the ticket is replaced.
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
                // Not bound to a condominium, so a condominium change keeps this instance and the
                // list cached in its Items until SetAuthTicket runs.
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
                // As with ApiGuestTypes, the cached vehicle type list lives as long as this
                // instance.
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
                // Bound to SelectedCondoId; choosing another condominium builds it again.
                if (_apiSearchUsers == null)
                    if (UserAuthenticated)
                        _apiSearchUsers = new Client.ApiSearchUsers(AuthenticationTicket, SelectedCondoId);
                // While the user is not authenticated, nothing is cached, so the first access
                // after login builds the client with the current condominium id.
                return _apiSearchUsers;
            }
        }

        public static Client.ApiCondoBlocks ApiCondoBlocks
        {
            get
            {
                // Like ApiSearchUsers, bound to the selected condominium.
                if (_apiCondoBlocks == null)
                    if (UserAuthenticated)
                        _apiCondoBlocks = new Client.ApiCondoBlocks(AuthenticationTicket, SelectedCondoId);
                return _apiCondoBlocks;
            }
        }
    }
}
