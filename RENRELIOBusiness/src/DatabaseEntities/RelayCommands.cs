/*
 * SQLite row for a relay command, keyed by an auto-incremented RelayCommandID, with type, name,
 * description and MID all stored as text.
 */
using RENRELIO.Business.Common;
using SQLite;

namespace RENRELIO.Business.DatabaseEntities
{
    public class RelayCommands:BaseEntity
    {
        [PrimaryKey, AutoIncrement]
        public int RelayCommandID { get; set; }
        public string CommandType { get; set; }
        public string CommandName { get; set; }
        public string Description { get; set; }

        public string MID { get; set; }
    }
    
}
