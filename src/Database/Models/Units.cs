/*
 * Unit-of-measure row with a POS multiplier; id_unit is an integer separate from the
 * auto-increment Id key.
 */
using SQLite;

namespace MimeTor.Database.Models
{
    [Table("Units")]
    public class Units
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int id_unit { get; set; }
        public string Uom { get; set; }
        public decimal PosMultiplier { get; set; }
        
    }
}
