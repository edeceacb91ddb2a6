/*
 * Uses the collection fixture's host and database. One fact checks that the task engine keeps
 * running after a failing task. The other checks that crypted settings are stored unreadable and
 * that the settings service's cache is bypassed only when force is passed.
 */
using Microsoft.Extensions.DependencyInjection;
using Supervisor100.Models.Common;
using Supervisor100.Services;
using Supervisor100.Services.Cache;
using Supervisor100Configuration.Extensions;
using Xunit;

namespace Supervisor100.Tests;

[Collection("stand-in")]
public class EngineAndSettingsTests(StandInFixture fixture)
{
    [Fact]
    public async Task TaskThatThrowsIsMarkedFailedAndTheNextTaskStillRuns()
    {
        // The unknown task id is queued first, and the task right behind it must still finish with
        // a null result, so one failure does not stop the queue.
        int unknown = await fixture.QueueAsync("Sup.Unknown.Task", null);
        int next = await fixture.QueueAsync("Sup.SN.Sync.QueryInvoices", null);

        Assert.Equal((short)CommonTaskStatusEvent.Failed, await fixture.WaitAsync(unknown));
        Assert.Null(await fixture.WaitAsync(next));
    }

    [Fact]
    public async Task CryptedSettingsRoundTripAndForceReadsPastTheCache()
    {
        var settings = fixture.Host.Services.GetRequiredService<ISettingsService>();
        var sql = fixture.Host.Services.GetRequiredService<ISqlQueryService>();

        Assert.Equal("supervisor-client", (await settings.GetSettingsCryptedAsync(fixture.Database, "SysMod.P7")).ToUnsecureString());

        await settings.SetSettingsCryptedAsync(fixture.Database, "Test.Crypted", "valeur secrète".ToSecureString());
        // The raw stored value must not contain the plaintext, while the SQL service's crypted
        // read decrypts it back.
        Assert.DoesNotContain("secrète", await sql.GetSettingsAsync(fixture.Database, "Test.Crypted"));
        Assert.Equal("valeur secrète", (await sql.GetSettingsCryptedAsync(fixture.Database, "Test.Crypted")).ToUnsecureString());

        // Writing through the SQL service goes around the settings service, so that service keeps
        // returning its cached old value until force: true reads the database again.
        await sql.SetSettingsCryptedAsync(fixture.Database, "Test.Crypted", "nouvelle valeur".ToSecureString());
        Assert.Equal("valeur secrète", (await settings.GetSettingsCryptedAsync(fixture.Database, "Test.Crypted")).ToUnsecureString());
        Assert.Equal("nouvelle valeur", (await settings.GetSettingsCryptedAsync(fixture.Database, "Test.Crypted", force: true)).ToUnsecureString());
    }
}
