/*
 * Reads signal-master lookup tables from the master database, opening one connection per call;
 * failures are logged and turned into an empty list.
 */
using RENRELIO.Business.DatabaseEntities;
using System;
using System.Collections.Generic;
using System.Linq;
namespace RENRELIO.Business.Tasks
{
    public class SignalMasterTask : LazyInstance<SignalMasterTask>
    {
        /// <summary>
        /// Only rows with Status 1 are returned; a row with any other Status, such as 0, is left
        /// out.
        /// </summary>
        public List<SignalMasterType> GetSignalMasterType()
        {
            try
            {
                using (var connection = LazyInstance<DatabaseService>.Instance.GetConnection(Enums.DBType.MASTERDB))
                {
                    return connection.Table<SignalMasterType>().Where(x => x.Status == 1).ToList();
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return new List<SignalMasterType>();
        }

        /// <summary>
        /// Applies the same Status 1 filter as the type list, here to pattern types.
        /// </summary>
        public List<SignalMasterPatternType> GetSignalPatternType()
        {
            try
            {
                using (var connection = LazyInstance<DatabaseService>.Instance.GetConnection(Enums.DBType.MASTERDB))
                {
                    return connection.Table<SignalMasterPatternType>().Where(x => x.Status == 1).ToList();
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return new List<SignalMasterPatternType>();
        }

        /// <summary>
        /// Returns every option row whatever its Status value, unlike the two readers above, so
        /// callers receive rows they may need to filter themselves.
        /// </summary>
        public List<SignalMasterOption> GetSignalMasterOptions()
        {
            try
            {
                using (var connection = LazyInstance<DatabaseService>.Instance.GetConnection(Enums.DBType.MASTERDB))
                {
                    return connection.Table<SignalMasterOption>().ToList();
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return new List<SignalMasterOption>();
        }
    }
}
