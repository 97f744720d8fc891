/*
 * Static helpers used by the data and output code. TableAttributeName resolves the SQLite table
 * name for an entity type, and DatabaseService relies on it for its generic table check.
 * UpdateDatabaseConnection writes an Entity Framework connection string pointing at
 * SQLITE_CONNECTION_STRING into the exe configuration. OutputValidator checks a generated
 * configuration against expected counts and the size of the written binary file, and returns
 * messages with a pass or fail flag.
 */
using System;
using Newtonsoft.Json;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Configuration;
using System.Windows.Media.Animation;
using System.Windows;
using System.Windows.Controls.Primitives;
using RENRELIO.Business.Entities;
using Newtonsoft.Json.Linq;
using System.Reflection;

namespace RENRELIO.Business
{
    public class Helpers
    {
        /// <summary>
        /// Starts as the application base directory; UpdateDatabaseConnection puts whatever it
        /// holds at call time into the data source.
        /// </summary>
        public static string SQLITE_CONNECTION_STRING = System.AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Gets the datatable name of a particular class which is decorated with 'Table' attribute
        /// </summary>
        /// <typeparam name="T">Entity class which is decorated with 'Table' attribute</typeparam>
        /// <returns>tablename defined in Table attribute</returns>
        public static string TableAttributeName<T>()
        {
            // inherit is false, so a Table attribute on a base class is ignored and the class name
            // is used instead.
            foreach (object attribute in typeof(T).GetCustomAttributes(typeof(SQLite.TableAttribute), false))
            {
                SQLite.TableAttribute dbTableAttribute = attribute as SQLite.TableAttribute;

                if (dbTableAttribute != null)
                {
                    return dbTableAttribute.Name;
                }
            }
            return typeof(T).Name; //default if not found
        }
        /// <summary>
        /// Edits the MainConvergenceEntities entry of the exe's config file; that entry must
        /// already exist, because the indexer returns null for an unknown name.
        /// </summary>
        public static void UpdateDatabaseConnection()
        {
            var _settings = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            ConnectionStringsSection connectionStringSection = (ConnectionStringsSection)_settings.GetSection("connectionStrings");
            connectionStringSection.ConnectionStrings["MainConvergenceEntities"].ConnectionString = @"metadata=res://*/MainConfigModel.csdl|res://*/MainConfigModel.ssdl|res://*/MainConfigModel.msl;provider=System.Data.SQLite.EF6;provider connection string='data source=" + SQLITE_CONNECTION_STRING + "'";
            connectionStringSection.ConnectionStrings["MainConvergenceEntities"].ProviderName = "System.Data.EntityClient";
            _settings.Save();
            // Saving writes the file, but the cached section stays stale until refreshed, so later
            // reads of connectionStrings see the new value only after this call.
            ConfigurationManager.RefreshSection("connectionStrings");
        }

        /// <summary>
        /// Each problem becomes a key with the value false. successMessage is added with true only
        /// if nothing was found, so callers get either all the failures or the single success
        /// entry. Keys never collide, because each per-feature message carries its feature number.
        /// </summary>
        public static Dictionary<string, bool> OutputValidator(List<Siren_t> sirentList, List<VehicleEventCanConfiguration> lstCanProperty, int maxFeatures,
            int maxFunctions, int maxDependencies, int maxCanOutput, string binaryPath, int binaryLength, string successMessage)
        {
            Dictionary<string, bool> outputInfo = new Dictionary<string, bool>();
            //Check CanProperty Length
            if (lstCanProperty == null || lstCanProperty.Count() != maxCanOutput)
            {
                outputInfo.Add($"CAN property count is not valid. Must be {maxCanOutput}", false);
            }
            //Check feature list, function list and dependency list length
            if (sirentList != null)
            {
                if (sirentList.Count() != maxFeatures)
                {
                    outputInfo.Add($"Feature count is not valid. Must be {maxFeatures}, Current feature count is {sirentList.Count()}", false);
                }
                for (int index = 0; index < sirentList.Count(); index++)
                {
                    // A feature is checked for dependencies only when its function count is right,
                    // so each feature adds at most one message. Example: maxFunctions 4 and
                    // feature 2 with 3 functions gives 'Functions for feature(2) ... total
                    // function count is 3'.
                    if (sirentList[index].function == null || sirentList[index].function.Count() != maxFunctions)
                    {
                        var total = sirentList[index].function != null ? sirentList[index].function.Count() : 0;
                        outputInfo.Add($"Functions for feature({index + 1}) count is not valid. Must be {maxFunctions}, total function count is {total}", false);
                    }
                    else if (sirentList[index].dependencyList == null || sirentList[index].dependencyList.Count() != maxDependencies)
                    {
                        var total = sirentList[index].dependencyList != null ? sirentList[index].dependencyList.Count() : 0;
                        outputInfo.Add($"Dependencies for feature({index + 1}) count is not valid. Must be {maxDependencies}, total dependencies count is {total}", false);
                    }
                }
            }
            else
            {
                // With no list at all, the per-feature checks are skipped and only this count
                // message is added.
                outputInfo.Add($"Feature count is not valid. Must be {maxFeatures}, total feature count is 0", false);
            }

            //Check outputfile length
            if (File.Exists(binaryPath))
            {
                FileInfo fileInfo = new FileInfo(binaryPath);
                // Compares the file size in bytes with binaryLength; a missing file is reported
                // instead of measured.
                if (fileInfo.Length != binaryLength)
                {
                    outputInfo.Add($"Binary file length is not valid, must be {binaryLength}, total length is {fileInfo.Length}", false);
                }
            }
            else
            {
                outputInfo.Add($"Binary file not found", false);
            }
            if (!outputInfo.Any())
            {
                outputInfo.Add(successMessage, true);
            }
            return outputInfo;
        }
    }
}
