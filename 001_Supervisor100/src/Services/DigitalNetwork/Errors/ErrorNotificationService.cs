/*
 * Serializes an error model to JSON and adds it to a company's notification queue through
 * ISqlQueryService, tagged with a fixed notification id.
 */
using Newtonsoft.Json;
using Supervisor100.Models.Sage100NotificationQueueModels;

namespace Supervisor100.Services.DigitalNetwork.Errors
{
    /// <summary>
    /// Queues an error model as a notification for the accounting program.
    /// </summary>
    public class ErrorNotificationService : IErrorNotificationService
    {
        private readonly ISqlQueryService _sqlQueryService;

        public ErrorNotificationService(ISqlQueryService sqlQueryService)
        {
            _sqlQueryService = sqlQueryService;
        }

        public Task SendNotif(string database, ErrorNotificationQueueModel Model)
        {
            // Every entry queued here carries the same id, whatever the model holds; Parameters is
            // the model's JSON from Newtonsoft with default settings, so the model's property
            // names form the payload.
            return _sqlQueryService.AddNotificationQueueAsync(database, new Sage100SqlNotificationQueue
            {
                NotifId = "Sup.SN.Sync.Error",
                Parameters = JsonConvert.SerializeObject(Model)
            });
        }
    }
}
