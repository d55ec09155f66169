/*
 * Header row for an order, keyed by OrderId but looked up and deleted by its OrderNumber string,
 * which its lines share; Archived is left out of the table mapping.
 */
using SQLite;

namespace MimeTor.Database.Models
{
    [Table("OrderSummary")]
    public class OrderSummary
    {
        [PrimaryKey, AutoIncrement]
        public int OrderId { get; set; }
        public string OrderNumber { get; set; }
        public string CustomerAccount { get; set; }
        public string CustomerName { get; set; }
        public string EntryBy { get; set; }
        public DateTime OrderDate { get; set; }
        public decimal OrderValue { get; set; }
        public string SalesRepId { get; set; }
        [Ignore]
        public bool Archived { get; set; }
    }
}
