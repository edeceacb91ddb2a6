/*
 * Contract that queries invoices for a database, with an optional filter string that defaults to
 * null.
 */
using Supervisor100.Models.DorneNoApiModels;

namespace Supervisor100.Services.DorneNoApi;
public interface ISNApiService
{
    Task<List<InvoiceModel>> QueryInvoices(string database, string filter = null);
}
