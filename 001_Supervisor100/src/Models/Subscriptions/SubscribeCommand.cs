/*
 * Pairs a subscription request with its response. The request names the subscription and resource
 * types, a resource context, an endpoint type, the endpoint and a client state, and the response
 * echoes those fields with its own member names.
 */
namespace Supervisor100.Models.Subscriptions
{
    public class SubscribeCommand
    {
        public string SubscriptionType { get; set; } = default!;
        public string ResourceType { get; set; } = default!;
        public string ResourceTypeContext { get; set; } = default!;
        public string EndPointType { get; set; } = default!;
        public string Endpoint { get; set; } = default!;
        public string clientState { get; set; } = default!;
    }

    public class SubscribeResponse
    {
        /// <summary>
        /// Only the response carries subscriptionId and ownerId, which the command has no member
        /// for.
        /// </summary>
        public string subscriptionId { get; set; } = default!;
        public string subscriptionType { get; set; } = default!;
        public string ownerId { get; set; } = default!;
        public string resourceType { get; set; } = default!;
        public string resourceTypeContext { get; set; } = default!;
        public string endpointType { get; set; } = default!;
        public string endpoint { get; set; } = default!;
        public string clientState { get; set; } = default!;
    }
}
