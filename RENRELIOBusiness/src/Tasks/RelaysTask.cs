/*
 * Loads every PathFinderRelays row from the master database and keeps only rows with Status 1,
 * filtered in memory after the full read. An empty table, no matching rows or any exception all
 * yield an empty list, and exceptions are discarded without logging.
 */
using RENRELIO.Business.DatabaseEntities;
using System;
using System.Collections.Generic;
using System.Linq;
namespace RENRELIO.Business.Tasks
{
    public class RelaysTask : LazyInstance<RelaysTask>
    {
        public RelaysTask()
        { }
        public List<PathFinderRelays> GetPathFinderRelays()
        {
            try
            {
                using (var connection = LazyInstance<DatabaseService>.Instance.GetConnection(Enums.DBType.MASTERDB))
                {
                    var result = connection.Table<PathFinderRelays>().ToList();
                    if (result != null && result.Count > 0)
                    {
                        return result.Where(x => x.Status == 1).ToList();
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return new List<PathFinderRelays>();
        }
    }
}
