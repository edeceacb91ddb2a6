/*
 * Four nullable last-sync timestamps, one per flow numbered 101 to 104, each null until assigned.
 */
using System;

namespace Supervisor100.Models.Sage100SettingsModels
{
    public class EReportingSyncDataModel
    {
        public DateTime? LastDateSyncFlow101 { get; set; }
        public DateTime? LastDateSyncFlow102 { get; set; }
        public DateTime? LastDateSyncFlow103 { get; set; }
        public DateTime? LastDateSyncFlow104 { get; set; }
    }
}
