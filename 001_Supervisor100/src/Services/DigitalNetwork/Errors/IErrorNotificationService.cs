/*
 * Declares a single asynchronous call that sends an error notification queue model for the named
 * database.
 */
using System.Threading.Tasks;
using Supervisor100.Models.Sage100NotificationQueueModels;

namespace Supervisor100.Services.DigitalNetwork.Errors
{
    public interface IErrorNotificationService
    {
        Task SendNotif(string database, ErrorNotificationQueueModel Model);
    }
}
