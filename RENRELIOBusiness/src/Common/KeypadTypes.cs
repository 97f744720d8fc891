/*
 * Lookup row tying a text key and description to an integer type id and a single byte.
 */
using SQLite;

namespace RENRELIO.Business.Common
{
    public class KeypadTypes
    {
        public string Description { get; set; }
        public string Key { get; set; }
        public int TypeId { get; set; }

        public byte DAT { get; set; }
    }
}
