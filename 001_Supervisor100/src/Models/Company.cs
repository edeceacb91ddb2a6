namespace Supervisor100.Models
{
    /// <summary>
    /// A company database that the service works for.
    /// </summary>
    public class Company
    {
        public string Database { get; set; } = "";
    }

    /// <summary>
    /// Customer information of a company database.
    /// </summary>
    public class CustomerInfo
    {
    }
}
