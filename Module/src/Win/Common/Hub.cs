/*
 * Connects to a SignalR hub, invokes Join with one condominium id and hands each broadcastMessage
 * payload to a callback. Failures are logged through Utils.SaveLog. StartHubAsync builds a fresh
 * THubConnection on every run. Once connected, it subscribes to Closed, whose handler retries
 * StartHubAsync until it succeeds. The retry flag and its lock are static, so they are shared
 * across hubs of the same type arguments.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Client;
using Module.Common.NorviLio;

namespace Win.Common
{
    public class Hub<THubConnection, TAction>
        where THubConnection : NotificationHubConnection
        where TAction : class
    {
        /// <summary>
        /// Static fields of a generic class exist once per closed type, so Hub&lt;A,B&gt; and
        /// Hub&lt;C,D&gt; keep separate flags. The flag is true while a retry loop runs.
        /// </summary>
        public static bool _isTryConnecting = false;
        public static Object _objLock = new object();

        private string _endpointUrl;
        private string _conId;
        private string _hubUrl;
        private Action<TAction> _actionReceivedMessage;

        public Hub(string endpointUrl, string conId, string hubUrl, Action<TAction> actionReceivedMessage)
        {
            this._endpointUrl = endpointUrl;
            this._conId = conId;
            this._hubUrl = hubUrl;
            this._actionReceivedMessage = actionReceivedMessage;
        }

        public async Task<bool> StartHubAsync()
        {
            try
            {
                var connectionUrl = $"{_hubUrl}/signalr/hubs";
                // THubConnection needs a public constructor taking the URL string. Otherwise
                // Activator throws, and the catch below logs the error and returns false.
                var hubConnection = (THubConnection)Activator.CreateInstance(typeof(THubConnection), connectionUrl);
                // The proxy name comes from the connection's HubName, so each THubConnection type
                // selects its own hub.
                var hub = hubConnection.CreateHubProxy(hubConnection.HubName);
                hubConnection.Reconnecting += HubConnection_Reconnecting;
                hubConnection.Reconnected += HubConnection_Reconnected;
                hubConnection.ConnectionSlow += HubConnection_ConnectionSlow;
                hubConnection.DeadlockErrorTimeout = TimeSpan.FromSeconds(240);
                hubConnection.TransportConnectTimeout = TimeSpan.FromSeconds(120);
                hubConnection.Error += HubConnection_Error;

                await hubConnection.Start();
                // A start that ends in any state other than Connected returns false, so a running
                // retry loop tries again with a new connection.
                if (hubConnection.State != ConnectionState.Connected)
                    return false;

                // Closed is subscribed only after a successful start, so a connection that never
                // connected does not enter the retry loop.
                hubConnection.Closed += HubConnection_Closed;

                // A callback exception is logged here instead of propagating into the SignalR
                // client.
                hub.On<string, TAction>("broadcastMessage", async (server, payload) =>
                {
                    try
                    {
                        this._actionReceivedMessage(payload);
                    }
                    catch (Exception error)
                    {
                        await Utils.SaveLog(WinAppContext.AuthenticationTicket, WinAppContext.SelectedCondoId, EnumBiometryLog.Error, error);
                    }
                });

                // sending message
                await hub.Invoke("Join", _conId);

                return true;
            }
            catch (Exception ex)
            {
                // Any failure in creating, starting or joining is logged and reported as false.
                await Utils.SaveLog(WinAppContext.AuthenticationTicket, WinAppContext.SelectedCondoId, EnumBiometryLog.Error, ex);
            }
            return false;
        }

        #region ConnectionRelated
        private void HubConnection_ConnectionSlow()
        {
            // The log task is not awaited, so the handler returns before the entry is written. The
            // other handlers below work the same way.
            Utils.SaveLog(WinAppContext.AuthenticationTicket, WinAppContext.SelectedCondoId, EnumBiometryLog.Alert, "Conexão com o hub está lenta").ConfigureAwait(false);
        }

        private void HubConnection_Reconnected()
        {
            Utils.SaveLog(WinAppContext.AuthenticationTicket, WinAppContext.SelectedCondoId, EnumBiometryLog.Alert, "Reconexão com hub realizada").ConfigureAwait(false);
        }

        private void HubConnection_Reconnecting()
        {
            Utils.SaveLog(WinAppContext.AuthenticationTicket, WinAppContext.SelectedCondoId, EnumBiometryLog.Alert, "Reconexão com hub solicitada").ConfigureAwait(false);
        }

        private void HubConnection_Closed()
        {
            // Runs the retry loop on the thread that raised Closed. That thread stays blocked
            // until a new connection succeeds.
            HubReconnecting();
        }

        private void HubConnection_Error(Exception error)
        {
            if (error != null)
                Utils.SaveLog(WinAppContext.AuthenticationTicket, WinAppContext.SelectedCondoId, EnumBiometryLog.Error, error).ConfigureAwait(false);
        }

        private void HubReconnecting()
        {
            // Returns at once when the flag is already set, so a second Closed does not enter the
            // loop while one is running.
            if (_isTryConnecting == true)
                return;

            lock (_objLock)
            {
                _isTryConnecting = true;
            }

            // Each pass sleeps for Utils.TIMEOUT_WAITER, then blocks on a new StartHubAsync. For
            // example, starts that fail twice and succeed on the third try sleep three times
            // before the flag is cleared and the loop ends.
            while (_isTryConnecting == true)
            {
                Thread.Sleep(Utils.TIMEOUT_WAITER);
                bool connected = StartHubAsync().Result;

                // The successful start has already subscribed to Closed on the new connection, so
                // a later drop runs this loop again.
                if (connected == true)
                {
                    lock (_objLock)
                    {
                        _isTryConnecting = false;
                    }
                }
            }
        }
        #endregion
    }
}
