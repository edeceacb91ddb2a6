/*
 * Builds and runs a generic host. Each settings section is bound to its configuration object and
 * registered as a singleton, the named HTTP clients take their base addresses from the Apis
 * section, the services are registered, and Worker is added as the hosted service that the host
 * starts. Logging is configured separately, so each record passes the enricher and, when an
 * endpoint is set, is exported to an OTLP collector.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using OpenTelemetry.Exporter;
using OpenTelemetry.Logs;
using Supervisor100.Caches;
using Supervisor100.Configuration;
using Supervisor100.Factories;
using Supervisor100.OpenTelemetry;
using Supervisor100.Services;
using Supervisor100.Services.Cache;
using Supervisor100.Services.DigitalNetwork.Errors;
using Supervisor100.Services.DigitalNetwork.FirstVersion;
using Supervisor100.Services.DigitalNetwork.SendingDocuments;
using Supervisor100.Services.DorneNo.Api;
using Supervisor100.Services.DorneNo.Synchro;
using Supervisor100.Services.DorneNoApi;
using Supervisor100.Services.SolviVan;
using Supervisor100.Services.SXP;
using Supervisor100Configuration.Extensions;

namespace Supervisor100;

/// <summary>
/// Start of the service: a generic host (a Windows service on Windows) running the task engine.
/// </summary>
public class Program
{
    public static void Main(string[] args)
    {
        CreateHostBuilder(args).Build().Run();
    }

    public static IHostBuilder CreateHostBuilder(string[] args)
    {
        // UseContentRoot points at the executable's folder so that settings files are found next
        // to it rather than in the working directory, which for a service can differ.
        return Host.CreateDefaultBuilder(args)
            .UseContentRoot(AppContext.BaseDirectory)
            .UseWindowsService()
            .ConfigureLogging((context, logging) => AddLogExport(logging, context.Configuration))
            .ConfigureServices((context, services) => AddServices(services, context.Configuration));
    }

    private static void AddServices(IServiceCollection services, IConfiguration configuration)
    {
        // The Apis section is bound once here, and the client lambdas below capture this object; a
        // missing section gives empty URLs, which leave those clients with no base address.
        var apis = configuration.GetSection("Apis").Get<ApisConfiguration>() ?? new ApisConfiguration();
        services.AddSingleton<IApisConfiguration>(apis);
        services.AddSingleton<IWorkerConfiguration>(configuration.GetSection("Worker").Get<WorkerConfiguration>() ?? new WorkerConfiguration());
        services.AddSingleton<ILogsConfiguration>(configuration.GetSection("Logs").Get<LogsConfiguration>() ?? new LogsConfiguration());
        // Each section falls back to a default-built object when it is absent, so the property
        // defaults apply instead of null, for example PollingDelay 5 and CatalogDatabase master.
        services.AddSingleton(configuration.GetSection("SolviVanToken").Get<SolviVanTokenServiceOptions>() ?? new SolviVanTokenServiceOptions());

        // These client names must match the names that services pass to CreateClient, such as
        // DorneNoApi in SNErpSyncApiService; renaming one here breaks that lookup.
        services.AddHttpClient("DorneNoApi", client => SetBaseAddress(client, apis.DorneNoApiUrl));
        services.AddHttpClient("TalteTix", client => SetBaseAddress(client, apis.TalteTixUrl));
        services.AddHttpClient("SolviVanUserToken", client => SetBaseAddress(client, apis.SolviVanUrl));

        services.AddSingleton<ISqlQueryService, SqlQueryService>();
        services.AddSingleton<ISettingsService, SettingsService>();
        services.AddSingleton<TokensCache>();
        services.AddSingleton<SolviVanUserService>();
        services.AddSingleton<ISolviVanFactory, SolviVanFactory>();
        // Transient services get a new instance on each resolve, while the singletons above, such
        // as SettingsService and TokensCache, keep state shared by all tasks for the life of the
        // process.
        services.AddTransient<IPolicyAuthorizationService, PolicyAuthorizationService>();
        services.AddTransient<ISXP_UnlinkUser, SXP_UnlinkUser>();
        services.AddTransient<ISXP_UpdateUserRole, SXP_UpdateUserRole>();
        services.AddTransient<ISNApiService, SNApiService>();
        services.AddTransient<ISNErpSyncApiService, SNErpSyncApiService>();
        services.AddTransient<ISNSyncProcessService, SNSyncProcessService>();
        services.AddTransient<SNSyncMetadataFilesProcessService>();
        services.AddTransient<IErrorNotificationService, ErrorNotificationService>();
        services.AddTransient<ISNOnboardingService, SNOnboardingService>();
        services.AddTransient<ISNSendingDocumentService, SNSendingDocumentService>();
        services.AddSingleton<IMasterService, MasterService>();
        services.AddHostedService<Worker>();
    }

    private static void SetBaseAddress(HttpClient client, string url)
    {
        if (!string.IsNullOrEmpty(url))
            client.BaseAddress = new Uri(url.EndsWith('/') ? url : url + "/");
    }

    /// <summary>
    /// Log records are enriched by OtelLogEnricherProcessor and, when the log settings give an
    /// endpoint, exported over OTLP/HTTP.
    /// </summary>
    private static void AddLogExport(ILoggingBuilder logging, IConfiguration configuration)
    {
        // The Logs section is bound here into its own object, separate from the ILogsConfiguration
        // singleton, though both are read from the same section.
        var logs = configuration.GetSection("Logs").Get<LogsConfiguration>() ?? new LogsConfiguration();
        logging.AddOpenTelemetry(options =>
        {
            options.IncludeFormattedMessage = true;
            // A new GUID on each process start becomes the session id, so the records of one run
            // can be grouped; the machine name is passed as the host name.
            options.AddProcessor(new OtelLogEnricherProcessor(logs, Guid.NewGuid().ToString(), Environment.MachineName));
            // With no endpoint, records are still enriched, but no exporter is added here.
            if (!string.IsNullOrEmpty(logs.Endpoint))
            {
                options.AddOtlpExporter(exporter =>
                {
                    exporter.Endpoint = new Uri(logs.Endpoint);
                    exporter.Protocol = OtlpExportProtocol.HttpProtobuf;
                    // The exporter's client is built with the tenant id and, when an API key is
                    // set, the key as a SecureString; an empty key passes null.
                    exporter.HttpClientFactory = () => OtlpHttpClientFactory.CreateHttpClient(logs.TenantId, string.IsNullOrEmpty(logs.ApiKey) ? null : logs.ApiKey.ToSecureString());
                });
            }
        });
    }
}
