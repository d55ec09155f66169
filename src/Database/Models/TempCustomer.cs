/*
 * Customer contact records that the customer service searches by name prefix; Id is auto-assigned,
 * and CustomerIdNo is a separate text field.
 */
using SQLite;

namespace MimeTor.Database.Models
{
    [Table("TempCustomer")]
    public class TempCustomer
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string CustomerIdNo { get; set; }
        public string CustomerName { get; set; }
        public string CustomerTel { get; set; }
        public string CustomerLocation { get; set; }
        public string CustomerRoute { get; set; }
    }
}
