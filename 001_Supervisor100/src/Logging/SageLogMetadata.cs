using Supervisor100.Configuration;

namespace Supervisor100.Logging
{
    /// <summary>
    /// Attributes added to every exported log record: the global ones of the service and the
    /// company database of the task being run.
    /// </summary>
    public class SageLogMetadata
    {
        private static readonly AsyncLocal<string?> _company = new();

        private readonly ILogsConfiguration _logsConfiguration;
        private readonly string _sessionId;
        private readonly string _hostname;

        public SageLogMetadata(ILogsConfiguration logsConfiguration, string sessionId, string hostname)
        {
            _logsConfiguration = logsConfiguration;
            _sessionId = sessionId;
            _hostname = hostname;
        }

        /// <summary>
        /// Company database of the task running in the current flow; null outside a task.
        /// </summary>
        public static string? CurrentCompany
        {
            get => _company.Value;
            set => _company.Value = value;
        }

        public void AppendGlobalAttributes(List<KeyValuePair<string, object>> attributes, string level)
        {
            attributes.Add(new("session.id", _sessionId));
            attributes.Add(new("host.name", _hostname));
            attributes.Add(new("log.level", level));
            attributes.Add(new("service.name", _logsConfiguration.ServiceName));
            attributes.Add(new("deployment.environment", _logsConfiguration.Environment));
            attributes.Add(new("tenant.id", _logsConfiguration.TenantId));
        }

        public void AppendCompanyContextAttributes(List<KeyValuePair<string, object>> attributes)
        {
            string? company = CurrentCompany;
            if (!string.IsNullOrEmpty(company))
                attributes.Add(new("company.database", company));
        }
    }
}
