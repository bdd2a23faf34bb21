/*
 * SignalR client connections that each name the server hub they target. The abstract base passes
 * the URL to HubConnection and requires a HubName. The two concrete classes only return fixed hub
 * names. Utils.StartHubAsync accepts any of them as a type argument.
 */
using Microsoft.AspNet.SignalR.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Win.Common
{
    public abstract class NotificationHubConnection : HubConnection
    {
        public abstract string HubName { get; }

        public NotificationHubConnection(string url) : base(url)
        {

        }

        protected override void OnMessageReceived(JToken message)
        {
            // Forwards every incoming message unchanged to the base handling.
            base.OnMessageReceived(message);
        }
    }

    public class NotificationBiometryHubConnection : NotificationHubConnection
    {
        public NotificationBiometryHubConnection(string url) : base(url)
        {

        }

        public override string HubName => "NotificationNorviLioHub";
    }

    public class NotificationPrinterHubConnection : NotificationHubConnection
    {
        public NotificationPrinterHubConnection(string url) : base(url)
        {

        }

        public override string HubName => "NotificationPrinterHub";
    }
}
