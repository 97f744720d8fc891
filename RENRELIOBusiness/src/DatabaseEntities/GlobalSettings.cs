/*
 * SQLite row holding one named setting as text plus a description; Id is auto-incremented on
 * insert.
 */
using SQLite;

namespace RENRELIO.Business.DatabaseEntities
{
    public class GlobalSettings:BaseEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
        public string Description { get; set; }

     }
}
