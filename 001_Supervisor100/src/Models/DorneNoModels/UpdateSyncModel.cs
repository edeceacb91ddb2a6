/*
 * Carries a single MatchAction value, OnMatchAction, for a sync update request.
 */
using Supervisor100.Enums;
using Supervisor100.Helpers;

namespace Supervisor100.Models.DorneNoModels
{
    public class UpdateSyncModel
    {
        public MatchAction OnMatchAction { get; set; }

    }

}
