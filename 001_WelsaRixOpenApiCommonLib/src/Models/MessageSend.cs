using System.Collections.Generic;
using C = Newtonsoft.Json.JsonPropertyAttribute;

namespace WelsaRix.OpenApi.CommonLib.Models.MessageSend
{
    /// <summary>
    /// Body of the FXC server's message send call.
    /// </summary>
    public class Request
    {
        [C("message")]
        public InnerRequest Message { get; set; }
    }

    /// <summary>
    /// One fax message; the three lists start empty.
    /// </summary>
    public class InnerRequest
    {
        [C("senderName")]
        public string SenderName { get; set; }

        [C("senderCompany")]
        public string SenderCompany { get; set; }

        [C("subject")]
        public string Subject { get; set; }

        [C("note")]
        public string Note { get; set; }

        [C("billingCode")]
        public string BillingCode { get; set; }

        [C("priority")]
        public int Priority { get; set; }

        [C("scheduleDate")]
        public string ScheduleDate { get; set; }

        [C("preview")]
        public bool Preview { get; set; }

        [C("notifyOnSuccess")]
        public bool NotifyOnSuccess { get; set; }

        [C("notifyOnFailure")]
        public bool NotifyOnFailure { get; set; }

        [C("trackings")]
        public List<TrackingInfo> Trackings { get; set; } = new List<TrackingInfo>();

        [C("recipients")]
        public List<Recipient> Recipients { get; set; } = new List<Recipient>();

        [C("documents")]
        public List<Document> Documents { get; set; } = new List<Document>();
    }

    /// <summary>
    /// The server's answer to a message send.
    /// </summary>
    public class Response
    {
        [C("messageID")]
        public string MessageID { get; set; }
    }
}
