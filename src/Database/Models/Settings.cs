/*
 * Application settings kept as one row; Id defaults to 1 without auto-increment, and the settings
 * service reads only the first row and updates it under that row's Id.
 */
using SQLite;

namespace MimeTor.Database.Models
{
    [Table("Settings")]
    public class Settings
    {
        [PrimaryKey]
        public int Id { get; set; } = 1;
        public string AppProfile { get; set; }= "Order";
        public string AppTheme { get; set; }= "Light";
        public string AppVersion { get; set; } = "1.0.0.2";
        public string Admin { get; set; } = "demo.user";
        public string Pwd { get; set; } = "YOUR_PASSWORD_HERE";
        public string SalesRep { get; set; }= "demo.user";
        public bool AppStatus { get; set; } = true;
    }
}
