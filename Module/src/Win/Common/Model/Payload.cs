using System;
using System.Collections.Generic;

namespace Win.Common.Model
{
    /// <summary>
    /// Message body received on the hub's broadcastMessage channel.
    /// </summary>
    public class Payload
    {
        public Payload()
        { }

        public string CondoID { get; set; }

        public string UserID { get; set; }

        public string RelatedId { get; set; }

        public string Type { get; set; }

        public string Group { get; set; }

        public string Title { get; set; }

        public string Message { get; set; }

        public string IP { get; set; }

        public override string ToString()
        {
            // Null properties print as empty text.
            return $"CondoID: {CondoID} - UserID: {UserID} - RelatedId: {RelatedId} - Type: {Type} - Group: {Group} - Title: {Title} - Message: {Message} - IP: {IP}";
        }
    }

    /// <summary>
    /// Payload variant that also carries the host that should print and the access ids involved.
    /// </summary>
    public class PayloadPrinter : Payload
    {
        /// <summary>
        /// Nome do client pele plugin (dir. do sistema Condominio) para o 
        /// servidor imprimir o arquivo na impressora máquina da impressora.
        /// </summary>
        public string SendToHostName { get; set; }

        public List<string> AccessID { get; set; }

        /// <summary>
        /// Check-in request for the label printer: the visitor, the device and the ids to check in.
        /// </summary>
        public List<string> ControlledIdList { get; set; }

        public string PersonId { get; set; }

        public string DeviceId { get; set; }

        public override string ToString()
        {
            // A payload without access ids shows an empty list.
            return $"{base.ToString()} - AccessID: {string.Join(",", AccessID ?? new List<string>())} - SendToHostName: {SendToHostName}";
        }
    }
}
