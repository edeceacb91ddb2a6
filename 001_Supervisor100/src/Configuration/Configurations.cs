namespace Supervisor100.Configuration
{
    /// <summary>
    /// Base addresses of the outside services.
    /// </summary>
    public interface IApisConfiguration
    {
        string DorneNoApiUrl { get; }
        string TalteTixUrl { get; }
        string SolviVanUrl { get; }
    }

    /// <summary>
    /// Settings of the task engine and of the company databases.
    /// </summary>
    public interface IWorkerConfiguration
    {
        /// <summary>
        /// Longest wait, in minutes, for a sync to complete.
        /// </summary>
        int MaxWaitDelaySync { get; }

        /// <summary>
        /// Pause, in seconds, between two passes that found no task.
        /// </summary>
        int PollingDelay { get; }

        /// <summary>
        /// Invariant name of the DbProviderFactory used for the company databases.
        /// </summary>
        string DbProviderName { get; }

        /// <summary>
        /// Connection string template; {0} is replaced by the database name.
        /// </summary>
        string ConnectionString { get; }

        /// <summary>
        /// Database whose catalogue lists the company databases.
        /// </summary>
        string CatalogDatabase { get; }

        /// <summary>
        /// Secret from which the key of the crypted settings is derived.
        /// </summary>
        string SettingsSecret { get; }
    }

    /// <summary>
    /// Settings of the log export.
    /// </summary>
    public interface ILogsConfiguration
    {
        string Endpoint { get; }
        string TenantId { get; }
        string ApiKey { get; }
        string ServiceName { get; }
        string Environment { get; }
    }

    public class ApisConfiguration : IApisConfiguration
    {
        public string DorneNoApiUrl { get; set; } = "";
        public string TalteTixUrl { get; set; } = "";
        public string SolviVanUrl { get; set; } = "";
    }

    public class WorkerConfiguration : IWorkerConfiguration
    {
        public int MaxWaitDelaySync { get; set; } = 10;
        public int PollingDelay { get; set; } = 5;
        public string DbProviderName { get; set; } = "System.Data.SqlClient";
        public string ConnectionString { get; set; } = "";
        public string CatalogDatabase { get; set; } = "master";
        public string SettingsSecret { get; set; } = "";
    }

    public class LogsConfiguration : ILogsConfiguration
    {
        public string Endpoint { get; set; } = "";
        public string TenantId { get; set; } = "";
        public string ApiKey { get; set; } = "";
        public string ServiceName { get; set; } = "Supervisor100";
        public string Environment { get; set; } = "";
    }
}

namespace Supervisor100.Configuration.TaskErrorPolicy
{
    /// <summary>
    /// What a task queue does when one of its tasks fails.
    /// </summary>
    public class TaskErrorPolicy
    {
    }
}
