/*
 * Task ids for a subscription; the list itself is null until assigned.
 */
using System.Collections.Generic;

namespace Supervisor100.Models.Sage100SettingsModels
{
    public class SubscriptionTaskModel
    {
        public List<string>? TaskId { get; set; }
    }
}
