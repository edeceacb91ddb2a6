/*
 * Declares two per-database calls: subscribe to events with a command, and fetch the events as a
 * list.
 */
using Supervisor100.Models.Subscriptions;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Supervisor100.Services.DigitalNetwork.FirstVersion
{
    public interface ISubscriptionsService
    {
        Task<SubscribeResponse> SubscribeAsync(string database, SubscribeCommand subscribeCommand);
        Task<List<EventResponse>> GetEventsAsync(string database);
    }
}
