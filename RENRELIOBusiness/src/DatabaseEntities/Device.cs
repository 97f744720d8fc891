/*
 * Plain device record of id, name, description and integer status; unlike other entities here, it
 * neither extends BaseEntity nor marks a SQLite key.
 */
using RENRELIO.Business.Common;
using RENRELIO.Business.DatabaseEntities;

namespace RENRELIO.Business.DatabaseEntities
{
    public class Device
    { 
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int Status { get; set; }
    }

    
}
