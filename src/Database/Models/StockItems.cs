/*
 * Local copy of stock items; Id is the table's own key, while StockId and StockCode are copied
 * from StockItem fields by the inventory service.
 */
using SQLite;

namespace MimeTor.Database.Models
{
    [Table("StockItems")]
    public class StockItems
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int StockId { get; set; }
        public string StockCode { get; set; }
        public string ItemName { get; set; }
        public string Uom { get; set; }
        public decimal Price { get; set; }
    }
}
