/*
 * Customer table row: an auto-increment key plus the customer's account and name.
 */
using SQLite;

namespace MimeTor.Database.Models;

[Table("Customer")]
public class Customer
{
    [PrimaryKey, AutoIncrement] public int Id { get; set; }
    public string CustomerAccount { get; set; }
    public string CustomerName { get; set; }
}
