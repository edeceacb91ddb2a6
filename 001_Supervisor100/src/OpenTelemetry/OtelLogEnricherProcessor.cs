/*
 * Enriches each OpenTelemetry log record as it ends by building one list. The list takes global
 * attributes (given the log level) first, then company-context attributes, then the record's own
 * attributes. It replaces the record's attributes before the base processor runs.
 */
using System.Collections.Generic;
using System.Linq;
using OpenTelemetry;
using OpenTelemetry.Logs;
using Supervisor100.Configuration;
using Supervisor100.Logging;

namespace Supervisor100.OpenTelemetry
{
    public class OtelLogEnricherProcessor : BaseProcessor<LogRecord>
    {
        /// <summary>
        /// Built once in the constructor, so the session id and hostname stay the same for every
        /// record this processor handles.
        /// </summary>
        private readonly SageLogMetadata _metadata;

        public OtelLogEnricherProcessor(ILogsConfiguration logsConfiguration, string sessionId, string hostname)
        {
            _metadata = new SageLogMetadata(logsConfiguration, sessionId, hostname);
        }

        public override void OnEnd(LogRecord logRecord)
        {
            var extraAttrs = new List<KeyValuePair<string, object>>();
            _metadata.AppendGlobalAttributes(extraAttrs, logRecord.LogLevel.ToString());
            _metadata.AppendCompanyContextAttributes(extraAttrs);

            if (logRecord.Attributes != null)
            {
                // Leaves out the {OriginalFormat} message template entry and keeps every other
                // attribute of the record.
                extraAttrs.AddRange(logRecord.Attributes.Where(a => a.Key != "{OriginalFormat}"));
            }

            if (extraAttrs.Count > 0)
            {
                logRecord.Attributes = extraAttrs;
            }

            base.OnEnd(logRecord);
        }
    }
}
