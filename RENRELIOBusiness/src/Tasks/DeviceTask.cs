/*
 * Projects every Device row in the master database into a SystemOption carrying its Id, Name,
 * Description and Status, logging failures and returning an empty list.
 */
using RENRELIO.Business.DatabaseEntities;
using System;
using System.Collections.Generic;
using System.Linq;
namespace RENRELIO.Business.Tasks
{
    public class DeviceTask : LazyInstance<DeviceTask>
    {
        public List<SystemOption> SystemOptions()
        {
            try
            {
                using (var connection = LazyInstance<DatabaseService>.Instance.GetConnection(Enums.DBType.MASTERDB))
                {
                    // Status is copied rather than filtered, unlike the Status == 1 reads in the
                    // other task classes, so rows of every Status value are returned.
                    return connection.Table<Device>().Select(x => new SystemOption
                    {
                        Id = x.Id,
                        Name = x.Name,
                        Description = x.Description,
                        Status = x.Status,
                    }).ToList();
                }
            }
            catch (Exception e)
            {
                Logger.Log(e);
                return new List<SystemOption>();
            }
        }
    }
}
