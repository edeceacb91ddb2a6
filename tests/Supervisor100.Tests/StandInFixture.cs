/*
 * Creates two uniquely named PostgreSQL databases from the scripts under stubs/db, starts
 * StandIn.StandInServer on a loopback port, then builds and starts the service host with in-memory
 * settings that point at both. Tests queue rows into TASKQUEUE and poll each row until it is
 * deleted or gets a status, and they inspect the log records collected by fake logging and the
 * StandIn server's /state. InitializeAsync must finish before Host or Url is used. DisposeAsync
 * stops the host before the StandIn server and clears Npgsql pools before dropping both databases.
 */
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Npgsql;
using Xunit;

namespace Supervisor100.Tests;

/// <summary>
/// A company database made from the stand-in scripts, a catalogue that lists only it, the stand-in
/// services on a free port, and the service started through Program.CreateHostBuilder against them.
/// </summary>
public sealed class StandInFixture : IAsyncLifetime
{
    public const string Secret = "test-secret";
    /// <summary>
    /// Holds no Database key; each helper appends ";Database=..." itself, and ExecuteAsync can add
    /// more options after that.
    /// </summary>
    private static readonly string Server = Environment.GetEnvironmentVariable("TEST_PG") ?? "Host=127.0.0.1;Username=postgres;Password=postgres";
    /// <summary>
    /// The first 12 hex digits of a GUID make names such as test_company_ plus 12 characters, so
    /// fixtures that overlap do not share databases.
    /// </summary>
    private readonly string _id = Guid.NewGuid().ToString("N")[..12];
    private WebApplication? _standIn;

    public string Database => "test_company_" + _id;
    public string Catalog => "test_catalog_" + _id;
    public string Url { get; private set; } = "";
    public IHost Host { get; private set; } = null!;

    public static string RepoRoot()
    {
        // Climbs parent folders from the test output directory until one holds Supervisor100.slnx;
        // the loop has no other stop condition.
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "Supervisor100.slnx")))
            dir = dir.Parent!;
        return dir.FullName;
    }

    public async Task InitializeAsync()
    {
        string db = Path.Combine(RepoRoot(), "stubs", "db");
        await ExecuteAsync("postgres", $"CREATE DATABASE {Database}; CREATE DATABASE {Catalog}");
        await ExecuteAsync(Database, File.ReadAllText(Path.Combine(db, "schema.sql")));
        // The Options keyword starts this session with the server setting stub.secret equal to
        // Secret while sample.sql runs.
        await ExecuteAsync(Database, File.ReadAllText(Path.Combine(db, "sample.sql")), $";Options=-c stub.secret={Secret}");
        // The sys.databases view is replaced with one that returns a single row, this company
        // database with database_id 5, so the catalog lists only it.
        await ExecuteAsync(Catalog, File.ReadAllText(Path.Combine(db, "catalog.sql")) + $"DROP VIEW sys.databases; CREATE VIEW sys.databases AS SELECT '{Database}'::varchar AS name, 5 AS database_id");

        // Port 0 lets the operating system pick a free port; the listener is stopped once the port
        // is read, so StandInServer can bind that port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Url = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}";
        listener.Stop();
        _standIn = StandIn.StandInServer.Build(Path.Combine(RepoRoot(), "stubs", "StandIn", "seed.json"), Url);
        await _standIn.StartAsync();

        // The in-memory settings are added after the program's own configuration sources, so their
        // keys take precedence; fake logging is what LastError reads.
        Host = Program.CreateHostBuilder([]).ConfigureAppConfiguration(c => c.AddInMemoryCollection(Settings(Url, Catalog))).ConfigureLogging(l => l.AddFakeLogging()).Build();
        await Host.StartAsync();
    }

    public static Dictionary<string, string?> Settings(string url, string catalog) => new()
    {
        ["Apis:DorneNoApiUrl"] = url,
        ["Apis:TalteTixUrl"] = url,
        ["Apis:SolviVanUrl"] = url,
        ["Worker:DbProviderName"] = "Npgsql",
        ["Worker:ConnectionString"] = Server + ";Database={0}",
        ["Worker:CatalogDatabase"] = catalog,
        ["Worker:SettingsSecret"] = Secret,
        ["Worker:PollingDelay"] = "1",
        ["SolviVanToken:RegularRefreshJitterMaximum"] = "00:00:00"
    };

    public async Task DisposeAsync()
    {
        await Host.StopAsync();
        await _standIn!.StopAsync();
        // Drops pooled connections that are still open to the test databases before they are
        // dropped; WITH (FORCE) ends any other sessions.
        NpgsqlConnection.ClearAllPools();
        await ExecuteAsync("postgres", $"DROP DATABASE {Database} WITH (FORCE); DROP DATABASE {Catalog} WITH (FORCE)");
    }

    public async Task ExecuteAsync(string database, string sql, string options = "")
    {
        // options is concatenated as is, so a non-empty value must begin with a semicolon.
        await using var connection = new NpgsqlConnection($"{Server};Database={database}{options}");
        await connection.OpenAsync();
        await new NpgsqlCommand(sql, connection).ExecuteNonQueryAsync();
    }

    public async Task<List<object?[]>> QueryAsync(string sql)
    {
        await using var connection = new NpgsqlConnection($"{Server};Database={Database}");
        await connection.OpenAsync();
        await using var reader = await new NpgsqlCommand(sql, connection).ExecuteReaderAsync();
        var rows = new List<object?[]>();
        while (await reader.ReadAsync())
        {
            var row = new object?[reader.FieldCount];
            reader.GetValues(row!);
            // DBNull becomes null, so callers can test columns against null directly.
            rows.Add(row.Select(v => v is DBNull ? null : v).ToArray());
        }
        return rows;
    }

    public async Task<int> QueueAsync(string taskId, string? parameters)
    {
        await using var connection = new NpgsqlConnection($"{Server};Database={Database}");
        await connection.OpenAsync();
        // RETURNING hands back the row's TQ_ORDER, which WaitAsync then polls by.
        var insert = new NpgsqlCommand("INSERT INTO TASKQUEUE (TQ_TASKID, TQ_PARAMETERS) VALUES (@id, @parameters) RETURNING TQ_ORDER", connection);
        insert.Parameters.AddWithValue("id", taskId);
        // A null parameters value is stored as SQL NULL.
        insert.Parameters.AddWithValue("parameters", (object?)parameters ?? DBNull.Value);
        return (int)(await insert.ExecuteScalarAsync())!;
    }

    /// <summary>
    /// Waits until the engine deletes the task (null) or marks it failed (its status).
    /// </summary>
    public async Task<short?> WaitAsync(int order)
    {
        // The first check runs at once, then one check every 200 ms until 60 seconds have passed.
        for (var until = DateTime.UtcNow.AddSeconds(60); DateTime.UtcNow < until; await Task.Delay(200))
        {
            var rows = await QueryAsync($"SELECT TQ_STATUSEVENT FROM TASKQUEUE WHERE TQ_ORDER = {order}");
            if (rows.Count == 0)
                return null;
            // A row whose status is still NULL does not match this test, so polling goes on.
            if (rows[0][0] is short status)
                return status;
        }
        throw new TimeoutException($"Task {order} not run.");
    }

    public async Task<short?> RunTaskAsync(string taskId, string? parameters) => await WaitAsync(await QueueAsync(taskId, parameters));

    /// <summary>
    /// Takes the newest record that has an exception; Last throws InvalidOperationException if
    /// there is none.
    /// </summary>
    public Exception? LastError() => Host.Services.GetFakeLogCollector().GetSnapshot().Last(r => r.Exception != null).Exception;

    public async Task<JsonNode> StandInStateAsync()
    {
        using var client = new HttpClient();
        return JsonNode.Parse(await client.GetStringAsync(Url + "/state"))!;
    }
}

[CollectionDefinition("stand-in")]
public class StandInCollection : ICollectionFixture<StandInFixture>
{
}
