/*
 * Single-row counter table for order numbers: the order services read OrderNumber to build order
 * ids and advance it with an SQL update. A new row starts every counter, including the ten
 * numbered fields, at 1.
 */
using SQLite;

namespace MimeTor.Database.Models
{
    [Table("Numbering")]
    public class Numbering
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int OrderNumber { get; set; }=1;
        public int Field1 { get; set; }=1;
        public int Field2 { get; set; }=1;
        public int Field3 { get; set; }=1;
        public int Field4 { get; set; }=1;
        public int Field5 { get; set; }=1;
        public int Field6 { get; set; }=1;
        public int Field7 { get; set; }=1;
        public int Field8 { get; set; }=1;
        public int Field9 { get; set; }=1;
        public int Field10 { get; set; }=1;
    }
}
