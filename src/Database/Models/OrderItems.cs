/*
 * One order line, kept once per ItemId within an order and linked to its summary by the
 * OrderNumber string, not by OrderId. Ignore-marked members hold display state and are never
 * written to the table.
 */
using SQLite;

namespace MimeTor.Database.Models
{
    [Table("OrderItems")]
    public class OrderItems
    {
        [PrimaryKey, AutoIncrement]
        public int OrderItemId { get; set; }
        public string OrderNumber { get; set; }
        public string StockCode { get; set; }
        public int ItemId { get; set; }
        public string ItemName { get; set; }
        public decimal Qty { get; set; }
        public string Unit { get; set; }
        public decimal SalePrice { get; set; }
        public decimal LineTotal { get; set; }
        [Ignore]
        public bool IsBeingDraggedOver { get; set; }
        [Ignore]
        public bool Archived { get; set; }
        
        /// <summary>
        /// Computed display text, e.g. SalePrice 3 with Unit "box" gives "Price:  3 (box)".
        /// </summary>
        [Ignore] public string Price => $"Price:  {SalePrice} ({Unit})";
        [Ignore] public string PriceLine { get; set; }
        
    }
}
