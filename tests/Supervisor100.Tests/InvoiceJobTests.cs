/*
 * Runs the invoice send and query tasks through the shared fixture. Results are checked in the
 * state returned by StandInStateAsync, in the ECDOCDN table and through ISNApiService. Document
 * builds one invoice entry, and the SendDocuments parameters wrap a list of these under documents.
 * The 401 fact replaces the cached token and then requests a new one, because later facts share
 * the same fixture and cache.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Text;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Supervisor100.Caches;
using Supervisor100.Models.Common;
using Supervisor100.Services.DorneNoApi;
using Supervisor100.Services.SolviVan;
using Xunit;

namespace Supervisor100.Tests;

[Collection("stand-in")]
public class InvoiceJobTests(StandInFixture fixture)
{
    /// <summary>
    /// The name doubles as the ERP key and feeds the customer key and the file names. With withPdf
    /// false the PDF content is null, which the missing-attachment fact relies on to make the send
    /// fail.
    /// </summary>
    private static object Document(string name, bool withPdf) => new
    {
        document = new { name, invoiceType = "380" },
        companyErpKey = "DEMO",
        customerErpKey = "CLI-" + name,
        iseInvoice = true,
        sendImmediately = true,
        pdf = new { name = name + ".pdf", base64 = withPdf ? Convert.ToBase64String(Encoding.UTF8.GetBytes("%PDF " + name)) : null },
        ubl = new { name = name + ".xml", base64 = Convert.ToBase64String(Encoding.UTF8.GetBytes("<Invoice/>")) }
    };

    [Fact]
    public async Task SendDocumentsStoresTheBatchAndTheQueryReadsItBack()
    {
        string parameters = JsonConvert.SerializeObject(new { documents = new[] { Document("FA0001", true), Document("FA0002", true) } });

        Assert.Null(await fixture.RunTaskAsync("Sup.SN.Sync.SendDocuments", parameters));

        var stored = (await fixture.StandInStateAsync())["invoices"]!.AsArray();
        var first = stored.Single(i => (string?)i!["erpKey"] == "FA0001")!;
        // Attachments are stored UBL first, then PDF. The siren is not part of Document, so the
        // task adds it itself.
        Assert.Equal(["FA0001.xml", "FA0001.pdf"], first["attachments"]!.AsArray().Select(a => (string?)a));
        Assert.Equal("123456789", (string?)first["siren"]);

        var invoices = await fixture.Host.Services.GetRequiredService<ISNApiService>().QueryInvoices(fixture.Database);
        Assert.Equal(["FA0001", "FA0002"], invoices.Select(i => i.ErpKey).Order());
        Assert.All(invoices, i => Assert.Equal("380", i.InvoiceTypeCode));
        // Passing an ERP key narrows the query to that single invoice.
        Assert.Equal(["FA0002"], (await fixture.Host.Services.GetRequiredService<ISNApiService>().QueryInvoices(fixture.Database, "FA0002")).Select(i => i.ErpKey));
    }

    [Fact]
    public async Task MissingAttachmentFailsTheTaskAndMarksTheInvoiceInError()
    {
        string parameters = JsonConvert.SerializeObject(new { documents = new[] { Document("FA0003", false) } });

        // A null PDF content fails the whole task. The document row gets EC_STATUS 0 and a comment
        // naming the missing file, and the invoice never reaches the recorded invoices.
        Assert.Equal((short)CommonTaskStatusEvent.Failed, await fixture.RunTaskAsync("Sup.SN.Sync.SendDocuments", parameters));

        var row = (await fixture.QueryAsync("SELECT EC_STATUS, EC_COMMENT FROM ECDOCDN WHERE DO_PIECE = 'FA0003'"))[0];
        Assert.Equal(0, row[0]);
        Assert.Contains("FA0003.pdf", (string?)row[1]);
        Assert.DoesNotContain((await fixture.StandInStateAsync())["invoices"]!.AsArray(), i => (string?)i!["erpKey"] == "FA0003");
    }

    [Fact]
    public async Task QueryAnsweredWithAnErrorFailsTheTask()
    {
        // A token the network never issued: the query is answered 401.
        string unknown = new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(expires: DateTime.UtcNow.AddHours(1)));
        // The token is placed under the cache key "AuthUserToken_" plus the database name, so the
        // task's query picks it up instead of a token the network issued.
        fixture.Host.Services.GetRequiredService<TokensCache>().Set("AuthUserToken_" + fixture.Database, unknown);

        Assert.Equal((short)CommonTaskStatusEvent.Failed, await fixture.RunTaskAsync("Sup.SN.Sync.QueryInvoices", null));

        // Asks for an access token again with true, so the bad token set above is not what later
        // facts sharing the fixture find in the cache.
        await fixture.Host.Services.GetRequiredService<SolviVanUserService>().GetAccessTokenAsync(fixture.Database, true);
    }
}
