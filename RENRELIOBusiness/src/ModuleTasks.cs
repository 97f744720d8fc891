/*
 * Loads every ModuleType row from the master database through the shared DatabaseService
 * connection and disposes the connection afterward.
 */
using SQLite;
using System;
using System.Linq;
using System.Windows;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;

namespace RENRELIO.Business
{
    /// <summary>
    /// Convergence Data loading and saving related functionality
    /// </summary>
    public class ModuleTasks : LazyInstance<ModuleTasks>
    {
        public List<ModuleType> GetConfigureationCatagoryList()
        {
            try
            {
                using (var conn =LazyInstance<DatabaseService>.Instance.GetConnection(Enums.DBType.MASTERDB))
                {
                    return conn.Table<ModuleType>().ToList();
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                // Any exception is logged and the caller gets an empty list, so a failed read
                // looks the same as an empty table.
                return new List<ModuleType>();
            }
        }
    }
}
