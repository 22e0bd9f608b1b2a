/*
 * Request wraps one InnerRequest under the "message" key, and Response reads back the message id,
 * which arrives as a JSON string. InnerRequest's scalar fields carry the sender and the delivery
 * options. Its three lists nest TrackingInfo, Recipient and Document objects from the parent
 * Models namespace, so a single Request serializes to one nested JSON object.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WelsaRix.OpenApi.CommonLib.Models.MessageSend
{
    /// <summary>
    /// Body of the FXC server's message send call.
    /// </summary>
    public class Request
    {
        [JsonProperty("message")]
        public InnerRequest Message { get; set; }
    }

    /// <summary>
    /// One fax message; the three lists start empty.
    /// </summary>
    public class InnerRequest
    {
        [JsonProperty("senderName")]
        public string SenderName { get; set; }

        [JsonProperty("senderCompany")]
        public string SenderCompany { get; set; }

        [JsonProperty("subject")]
        public string Subject { get; set; }

        [JsonProperty("note")]
        public string Note { get; set; }

        [JsonProperty("billingCode")]
        public string BillingCode { get; set; }

        /// <summary>
        /// A plain int with no range check here, so any value, including zero or a negative one,
        /// goes into the JSON unchanged.
        /// </summary>
        [JsonProperty("priority")]
        public int Priority { get; set; }

        /// <summary>
        /// Sent as text exactly as set; no date format is imposed or checked here.
        /// </summary>
        [JsonProperty("scheduleDate")]
        public string ScheduleDate { get; set; }

        [JsonProperty("preview")]
        public bool Preview { get; set; }

        [JsonProperty("notifyOnSuccess")]
        public bool NotifyOnSuccess { get; set; }

        [JsonProperty("notifyOnFailure")]
        public bool NotifyOnFailure { get; set; }

        [JsonProperty("trackings")]
        public List<TrackingInfo> Trackings { get; set; } = new List<TrackingInfo>();

        [JsonProperty("recipients")]
        public List<Recipient> Recipients { get; set; } = new List<Recipient>();

        [JsonProperty("documents")]
        public List<Document> Documents { get; set; } = new List<Document>();
    }

    /// <summary>
    /// The server's answer to a message send.
    /// </summary>
    public class Response
    {
        [JsonProperty("messageID")]
        public string MessageID { get; set; }
    }
}
