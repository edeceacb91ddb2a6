/*
 * Models a list of events, each carrying an id, source, spec version, type, subject and content
 * type. Each event also holds a data object with a trace parent, a network id, a resource type,
 * and service attributes that give an external status and a company id.
 */
namespace Supervisor100.Models.Subscriptions
{
    public class EventListResponse
    {
        /// <summary>
        /// The list starts as null through default!, so when nothing assigns it, it stays null
        /// rather than empty.
        /// </summary>
        public List<EventResponse> eventResponse { get; set; } = default!;
    }

    public class EventResponse
    {
        public string id { get; set; } = default!;
        public string source { get; set; } = default!;
        public string specVersion { get; set; } = default!;
        public string type { get; set; } = default!;
        public string subject { get; set; } = default!;
        public string dataContentType { get; set; } = default!;
        public Data data { get; set; } = default!;
    }

    public class Data
    {
        public string traceParent { get; set; } = default!;
        public string networkId { get; set; } = default!;
        public string resourceType { get; set; } = default!;
        public Serviceattributes serviceAttributes { get; set; } = default!;
    }

    public class Serviceattributes
    {
        public string externalStatus { get; set; } = default!;
        public string CompanyId { get; set; } = default!;
    }
}
