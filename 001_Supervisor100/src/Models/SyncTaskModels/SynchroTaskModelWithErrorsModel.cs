/*
 * Pairs a sync task with a list of SyncError entries. Each entry holds a key, a message and a
 * SyncTaskErrorType; the Errors list starts null.
 */
using System.Collections.Generic;
using Supervisor100.Enums;
using Supervisor100.Models.SyncTaskModels;

namespace Supervisor100.Models.SyncTaskModels
{
    public class SynchroTaskModelWithErrors
    {
        public SynchroTaskModel SynchroTaskModel { get; set; }
        public List<SyncError> Errors { get; set; }
    
    }

    public class SyncError
    {
        public string Key { get; set; }
        public string Message { get; set; }

        public SyncTaskErrorType ErrorType {get; set;}
    }
}
