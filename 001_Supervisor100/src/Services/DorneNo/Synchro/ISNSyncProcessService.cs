/*
 * Contract that processes one SyncProcessModel asynchronously and answers with a bool, whose
 * meaning for true or false is set only by the implementing class.
 */
using Newtonsoft.Json;
using Supervisor100.Models.Common;
using Supervisor100.Models.DorneNoModels;
using Supervisor100.Models.SynchroModels;
using Supervisor100.Models.SynchroModels.SyncModels;
using Supervisor100.Services.DorneNoApi;
using Supervisor100.Supervisor;
using Supervisor100.Utils;
using static System.Net.Mime.MediaTypeNames;

namespace Supervisor100.Services.DorneNo.Synchro;

public interface ISNSyncProcessService
{
    Task<bool> Process(SyncProcessModel model);
}
