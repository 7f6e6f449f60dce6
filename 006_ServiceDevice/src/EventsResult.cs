/*
 * Holds an events reply: raw Response text plus a list of UCBEvent entries, each a type with a
 * text parameter.
 */
using System.Collections.Generic;

namespace Service.Device
{
    public class EventsResult : IUcbResponse
    {
        public List<UCBEvent> Events { get; set; }

        public string Response { get; set; }
    }

    public class UCBEvent
    {
        public UCBEventTypes Event { get; set; }

        public string Parameter { get; set; }
    }
}
