using System;

namespace DataModel
{
    /// <summary>
    /// Outbound message or equipment event queued for the back office; ProcessedDate is set once
    /// it is posted.
    /// </summary>
    public class Message
    {
        public int Id { get; set; }
        public int MessageType { get; set; }
        public DateTime MessageTime { get; set; }
        public string Recipient { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string Sale { get; set; }
        public string Attachments { get; set; }
        public DateTime? ProcessedDate { get; set; }
    }
}
