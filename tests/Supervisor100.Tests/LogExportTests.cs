/*
 * Builds the program's own host with in-memory log settings and adds one more OpenTelemetry
 * processor, whose exporter copies each record's attributes into a list. The fact then logs two
 * messages and checks their attributes. SageLogMetadata.CurrentCompany is static state: it is set
 * before the first message and cleared before the second, so only the first record carries a
 * company.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using OpenTelemetry;
using OpenTelemetry.Logs;
using Supervisor100.Logging;
using Xunit;

namespace Supervisor100.Tests;

/// <summary>
/// The records of the program's logging set-up, as an exporter placed after it receives them.
/// </summary>
public class LogExportTests
{
    [Fact]
    public void RecordsCarryTheGlobalAttributesAndTheCompanyOfTheRunningTask()
    {
        var exported = new List<Dictionary<string, object?>>();
        using var host = Program.CreateHostBuilder([])
            .ConfigureAppConfiguration(c => c.AddInMemoryCollection(new Dictionary<string, string?> { ["Logs:TenantId"] = "tenant-1", ["Logs:Environment"] = "Test" }))
            .ConfigureLogging(l => l.AddOpenTelemetry(o => o.AddProcessor(new SimpleLogRecordExportProcessor(new Collector(exported)))))
            .Build();
        var logger = host.Services.GetRequiredService<ILogger<LogExportTests>>();

        SageLogMetadata.CurrentCompany = "company_a";
        logger.LogInformation("Task {TaskId} started", "Sup.SN.Sync.QueryInvoices");
        SageLogMetadata.CurrentCompany = null;
        logger.LogWarning("Plain message");

        var inTask = exported[0];
        Assert.Equal("company_a", inTask["company.database"]);
        Assert.Equal("Sup.SN.Sync.QueryInvoices", inTask["TaskId"]);
        Assert.Equal("Information", inTask["log.level"]);
        Assert.Equal("tenant-1", inTask["tenant.id"]);
        Assert.Equal(Environment.MachineName, inTask["host.name"]);
        // The template's {OriginalFormat} attribute is dropped, while the value of the TaskId
        // placeholder stays as its own attribute.
        Assert.False(inTask.ContainsKey("{OriginalFormat}"));

        var plain = exported[1];
        // With no current company and no template arguments, only the six global attributes
        // remain. session.id is the same on both records of one host.
        Assert.Equal(["deployment.environment", "host.name", "log.level", "service.name", "session.id", "tenant.id"], plain.Keys.Order());
        Assert.Equal(inTask["session.id"], plain["session.id"]);
    }

    private sealed class Collector(List<Dictionary<string, object?>> exported) : BaseExporter<LogRecord>
    {
        /// <summary>
        /// SimpleLogRecordExportProcessor exports each record synchronously as it ends, so the list
        /// is already filled when the Log calls return and the asserts can read it at once.
        /// </summary>
        public override ExportResult Export(in Batch<LogRecord> batch)
        {
            foreach (var record in batch)
                exported.Add(record.Attributes!.ToDictionary(a => a.Key, a => a.Value));
            return ExportResult.Success;
        }
    }
}
