/*
 * Wraps a sequence of CompanySyncModel entries; Companies is null until a caller assigns it.
 */
using System.Collections.Generic;
using Supervisor100.Models.DorneNoModels;

namespace Supervisor100.Models.SynchroModels.SyncModels
{
    public class SyncDataModel
    {
        public IEnumerable<CompanySyncModel> Companies { get; set; }
    }
}
