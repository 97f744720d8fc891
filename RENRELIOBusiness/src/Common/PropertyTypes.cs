/*
 * Plain lookup row pairing a text key and description with an integer type id.
 */
using SQLite;

namespace RENRELIO.Business.Common
{
    public class PropertyTypes
    {
        public string Description { get; set; }
        public string Key { get; set; }
        public int TypeId { get; set; }
    }
}
