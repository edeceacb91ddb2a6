/*
 * Runs the portal user tasks, unlinking a user and updating a role, through the shared fixture.
 * Each fact checks three places: the portal state from StandInStateAsync, the PROTECTION rows and
 * the NOTIFICATIONQUEUE entries. The role-failure fact rewrites SETTINGS rows and restores them in
 * a finally block, because the other facts in the collection use the same database.
 */
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Supervisor100.Models.Common;
using Supervisor100.Services;
using Supervisor100Configuration.Extensions;
using Xunit;

namespace Supervisor100.Tests;

[Collection("stand-in")]
public class PortalJobTests(StandInFixture fixture)
{
    /// <summary>
    /// Returns the notification ids whose NQ_PARAMETERS contain the mail anywhere, ordered by
    /// NQ_ORDER so the sequence of notifications can be compared.
    /// </summary>
    private async Task<List<string?>> NotificationsAsync(string mail) =>
        (await fixture.QueryAsync($"SELECT NQ_NOTIFID FROM NOTIFICATIONQUEUE WHERE NQ_PARAMETERS LIKE '%{mail}%' ORDER BY NQ_ORDER")).Select(r => (string?)r[0]).ToList();

    [Fact]
    public async Task UnlinkUserDeletesThePortalUserAndUpdatesTheProtectionRow()
    {
        Assert.Null(await fixture.RunTaskAsync("Sup.Sxp.Sync.UnlinkUser", "{\"mailToUnlink\": \"anne.martin@demo.example\"}"));

        var state = await fixture.StandInStateAsync();
        Assert.DoesNotContain(state["businesses"]![0]!["users"]!.AsArray(), u => (string?)u!["email"] == "anne.martin@demo.example");
        // The two columns come back as an int and a short, so the expected array mixes the two
        // types: 4 for PROT_INVITATIONSXP and 0 for PROT_COPILOT.
        Assert.Equal([4, (short)0], (await fixture.QueryAsync("SELECT PROT_INVITATIONSXP, PROT_COPILOT FROM PROTECTION WHERE PROT_EMAIL = 'anne.martin@demo.example'"))[0]);
        Assert.Equal(["Sup.Sxp.Sync.UnlinkUser.Succeed"], await NotificationsAsync("anne.martin@demo.example"));

        // The rotated refresh token of the sign-in service is the one stored, crypted.
        var sql = fixture.Host.Services.GetRequiredService<ISqlQueryService>();
        string? stored = (await sql.GetSettingsCryptedAsync(fixture.Database, "SysMod.P10")).ToUnsecureString();
        // The crypted setting must equal the first refresh token recorded in the sign-in state,
        // not the initial value it started with.
        Assert.Equal((string?)state["signIn"]!["refreshTokens"]![0], stored);
        Assert.NotEqual("rt-demo-initial", stored);
    }

    [Fact]
    public async Task UnlinkOfAnUnknownMailFailsWithTheFailedNotification()
    {
        // An unlink for a mail with no portal user fails the task but still queues a Failed
        // notification for that mail.
        Assert.Equal((short)CommonTaskStatusEvent.Failed, await fixture.RunTaskAsync("Sup.Sxp.Sync.UnlinkUser", "{\"mailToUnlink\": \"nobody@demo.example\"}"));

        Assert.Equal(["Sup.Sxp.Sync.UnlinkUser.Failed"], await NotificationsAsync("nobody@demo.example"));
    }

    [Fact]
    public async Task UpdateRoleSendsThePermissionDifferenceByBaseName()
    {
        // Permissions is itself a JSON string inside the parameters, which is why its quotes are
        // escaped twice.
        string parameters = "{\"Permissions\": \"[{\\\"Name\\\":\\\"Sales_Write\\\"},{\\\"Name\\\":\\\"Purchases_All\\\"},{\\\"Name\\\":\\\"Banking_Read\\\"}]\", \"UserMail\": \"claire.roux@demo.example\", \"TypeBase\": \"SXP\"}";

        Assert.Null(await fixture.RunTaskAsync("Sup.Sxp.Sync.UpdateRole", parameters));

        var state = await fixture.StandInStateAsync();
        var patch = state["rolePatches"]!.AsArray().Single()!;
        // A worked case: the role already held Sales_Read, Reports_Read and Purchases_All.
        // Purchases_All is kept, Sales_Read and Reports_Read are removed, and Sales_Write and
        // Banking_Read are added. That gives the three names asserted as the role's final
        // permissions.
        Assert.Equal(["Reports_Read", "Sales_Read"], patch["remove"]!.AsArray().Select(p => (string?)p!["name"]).Order());
        Assert.Equal(["Banking_Read", "Sales_Write"], patch["add"]!.AsArray().Select(p => (string?)p!["name"]).Order());
        Assert.Equal(["Banking_Read", "Purchases_All", "Sales_Write"], state["rolePermissions"]!["tn-0001/Comptable"]!.AsArray().Select(p => (string?)p).Order());
        // Once the role is sent, PROT_UPDATEFLAG is reset to 0.
        Assert.Equal((short)0, (await fixture.QueryAsync("SELECT PROT_UPDATEFLAG FROM PROTECTION WHERE PROT_EMAIL = 'claire.roux@demo.example'"))[0][0]);
        Assert.Equal(["Sup.Sxp.Sync.RoleUpdate.Succeed"], await NotificationsAsync("claire.roux@demo.example"));
    }

    [Fact]
    public async Task UpdateRoleFailsClearlyWhenTheRoleOrTheBusinessCannotBeRead()
    {
        string Parameters(string mail) => JsonConvert.SerializeObject(new { Permissions = "[{\"Name\":\"Sales_Write\"}]", UserMail = mail, TypeBase = "SXP" });

        // A role the portal does not know: its permissions are answered 404.
        await fixture.ExecuteAsync(fixture.Database, "INSERT INTO PROTECTION (PROT_EMAIL, PROT_ROLESXP, PROT_INVITATIONSXP, PROT_COPILOT, PROT_UPDATEFLAG) VALUES ('denis.roy@demo.example', 'Inconnu', 3, 1, 1)");
        // The row inserted above names role Inconnu, so the failure must carry this exact
        // InvalidOperationException message.
        Assert.Equal((short)CommonTaskStatusEvent.Failed, await fixture.RunTaskAsync("Sup.Sxp.Sync.UpdateRole", Parameters("denis.roy@demo.example")));
        Assert.Equal("Permissions of SXP role Inconnu could not be read.", Assert.IsType<InvalidOperationException>(fixture.LastError()).Message);

        // A business id the portal does not know (the dataset id): the business lookup fails.
        await fixture.ExecuteAsync(fixture.Database, "UPDATE SETTINGS SET ST_KEY = 'Test.P2' WHERE ST_KEY = 'SysMod.P2'; INSERT INTO SETTINGS (ST_KEY, ST_VALUE) SELECT 'SysMod.P2', ST_VALUE FROM SETTINGS WHERE ST_KEY = 'SysMod.P20'");
        // The statement above renames SysMod.P2 to Test.P2 and inserts a new SysMod.P2 holding the
        // value of SysMod.P20, so the business lookup reads that value.
        try
        {
            Assert.Equal((short)CommonTaskStatusEvent.Failed, await fixture.RunTaskAsync("Sup.Sxp.Sync.UpdateRole", Parameters("claire.roux@demo.example")));
            Assert.IsType<InvalidOperationException>(fixture.LastError());
        }
        finally
        {
            // Deletes the substituted key and renames the saved one back even when an assert
            // failed, so later facts see the original SysMod.P2.
            await fixture.ExecuteAsync(fixture.Database, "DELETE FROM SETTINGS WHERE ST_KEY = 'SysMod.P2'; UPDATE SETTINGS SET ST_KEY = 'SysMod.P2' WHERE ST_KEY = 'Test.P2'");
        }
    }
}
