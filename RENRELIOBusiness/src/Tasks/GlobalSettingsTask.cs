/*
 * Stores and reads key/value settings in the user database's GlobalSettings table and turns some
 * of them into device values: a backlight level scaled by a constant ratio, and one byte built
 * from the chosen button state and input color. Each method opens its own connection. Every catch
 * block discards the exception without logging, so a failure shows only as the method's fallback:
 * nothing for the save, an empty list or string, 0, or a byte built from whatever was gathered.
 * Keys are matched exactly, either through GlobalSettingType names or a caller-supplied key.
 */
using RENRELIO.Business.DatabaseEntities;
using System;
using System.Collections.Generic;
using System.Linq;
namespace RENRELIO.Business.Tasks
{
    public class GlobalSettingsTask : LazyInstance<GlobalSettingsTask>
    {
        public GlobalSettingsTask()
        { }
        /// <summary>
        /// When the table holds no rows at all, the whole list is inserted in one call. Otherwise
        /// each item is matched by Key and either updated or inserted, so stored keys absent from
        /// globalSettings keep their rows.
        /// </summary>
        public void SaveGlobalConfiguration(List<GlobalSettings> globalSettings)
        {
            List<GlobalSettings> settings = new List<GlobalSettings>();
            try
            {
                using (var connection = LazyInstance<DatabaseService>.Instance.GetConnection(Enums.DBType.USERDB))
                {
                    settings = connection.Table<GlobalSettings>().ToList();
                    if (settings == null || !settings.Any())
                    {
                        connection.InsertAll(globalSettings);
                    }
                    else
                    {
                        // Items before a failing one have already been written when the loop
                        // stops; later items are not written.
                        foreach (GlobalSettings item in globalSettings)
                        {
                            var query = "SELECT * FROM GlobalSettings AS GS where GS.Key=?";
                            var globalSetting = connection.Query<GlobalSettings>(query, item.Key).FirstOrDefault();
                            if (globalSetting != null)
                            {
                                // Only Value, Description and UpdatedDate are copied onto the
                                // fetched row, so its other stored fields are written back
                                // unchanged by InsertOrReplace.
                                globalSetting.Value = item.Value;
                                globalSetting.Description = item.Description;
                                globalSetting.UpdatedDate = item.UpdatedDate;
                                connection.InsertOrReplace(globalSetting);
                            }
                            else
                            {
                                connection.Insert(item);
                            }
                        }
                    }
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
            }
        }
        public List<GlobalSettings> GetGlobalSettings()
        {
            List<GlobalSettings> settings = new List<GlobalSettings>();
            try
            {
                using (var connection = LazyInstance<DatabaseService>.Instance.GetConnection(Enums.DBType.USERDB))
                {
                    settings = connection.Table<GlobalSettings>().ToList();
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
            }
            return settings;
        }
        /// <summary>
        /// Returns string.Empty when the key is missing, its value is null or empty, or the query
        /// fails, so callers see all those cases alike.
        /// </summary>
        public string GetGlobalSettingItemByKey(string key)
        {
            string value = string.Empty;
            try
            {
                using (var connection = LazyInstance<DatabaseService>.Instance.GetConnection(Enums.DBType.USERDB))
                {
                    var query = "SELECT * FROM GlobalSettings AS GS where GS.Key=?";
                    var globalSetting = connection.Query<GlobalSettings>(query, key).FirstOrDefault();
                    if (globalSetting != null && !string.IsNullOrEmpty(globalSetting.Value))
                    {
                        value = globalSetting.Value;
                    }
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
            }
            return value;
        }
        /// <summary>
        /// Parses the stored BacklightLevel as a double in the current culture and multiplies it by
        /// Constants.BackLightLevelSliderRatio. Convert.ToUInt32 rounds to the nearest integer with
        /// ties to even. A product below -0.5 or above uint.MaxValue, or an unparsable value,
        /// throws and leaves the result at 0.
        /// </summary>
        public uint GetBackLightLevelSetting()
        {
            uint xmitValue = 0;
            try
            {
                using (var connection = LazyInstance<DatabaseService>.Instance.GetConnection(Enums.DBType.USERDB))
                {
                    var query = $"SELECT * FROM GlobalSettings AS GS where GS.Key={"'" + Convert.ToString(Enums.GlobalSettingType.BacklightLevel) + "'"}";
                    var globalSetting = connection.Query<GlobalSettings>(query).FirstOrDefault();
                    if (globalSetting != null && !string.IsNullOrEmpty(globalSetting.Value))
                    {
                        xmitValue = Convert.ToUInt32(Convert.ToDouble(globalSetting.Value) * Constants.BackLightLevelSliderRatio);
                    }
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
            }
            return xmitValue;
        }

        /// <summary>
        /// Any inputColorStateType other than ONInputColorState takes the OFF keys. The DAT bytes
        /// of the matched button state are appended first and those of the matched input color
        /// second, and the combined array goes to CommonHelpers.ConvertByteArraytoByte. A missing
        /// setting or an unmatched Id simply adds no bytes.
        /// </summary>
        public byte GetInputColorState(int inputColorStateType)
        {
            List<byte> datArr = new List<byte>();
            try
            {
                using (var connection = LazyInstance<DatabaseService>.Instance.GetConnection(Enums.DBType.USERDB))
                {
                    if (inputColorStateType == (int)Enums.CombinedGlobalSettingsType.ONInputColorState)
                    {
                        var query = $"SELECT * FROM GlobalSettings AS GS where GS.Key={"'" + Convert.ToString(Enums.GlobalSettingType.ONInputState) + "'"}";
                        // Rows with an empty Value are dropped before the first is picked, so a
                        // blank row under the same key does not hide a filled one.
                        var globalSetting = connection.Query<GlobalSettings>(query).Where(i => !string.IsNullOrEmpty(i.Value)).FirstOrDefault();
                        if (globalSetting != null)
                        {
                            // The stored value must be an integer Id. A non-numeric value makes
                            // Convert.ToInt32 throw, and the method then still returns a byte
                            // built from the bytes gathered so far.
                            var inputState = StaticDataProvider.ButtonStateList().FirstOrDefault(i => i.Id == Convert.ToInt32(globalSetting.Value));
                            if (inputState != null)
                            {
                                datArr.AddRange(inputState.DAT);
                            }
                        }

                        query = $"SELECT * FROM GlobalSettings AS GS where GS.Key={"'" + Convert.ToString(Enums.GlobalSettingType.ONInputColor) + "'"}";
                        globalSetting = connection.Query<GlobalSettings>(query).Where(i => !string.IsNullOrEmpty(i.Value)).FirstOrDefault();
                        if (globalSetting != null)
                        {
                            var inputColor = StaticDataProvider.InputColorList().FirstOrDefault(i => i.Id == Convert.ToInt32(globalSetting.Value));
                            if (inputColor != null)
                            {
                                datArr.AddRange(inputColor.DAT);
                            }
                        }
                    }
                    else
                    {
                        var query = $"SELECT * FROM GlobalSettings AS GS where GS.Key={"'" + Convert.ToString(Enums.GlobalSettingType.OFFInputState) + "'"}";
                        var globalSetting = connection.Query<GlobalSettings>(query).Where(i => !string.IsNullOrEmpty(i.Value)).FirstOrDefault();
                        if (globalSetting != null)
                        {
                            var inputState = StaticDataProvider.ButtonStateList().FirstOrDefault(i => i.Id == Convert.ToInt32(globalSetting.Value));
                            if (inputState != null)
                            {
                                datArr.AddRange(inputState.DAT);
                            }
                        }

                        query = $"SELECT * FROM GlobalSettings AS GS where GS.Key={"'" + Convert.ToString(Enums.GlobalSettingType.OFFInputColor) + "'"}";
                        globalSetting = connection.Query<GlobalSettings>(query).Where(i => !string.IsNullOrEmpty(i.Value)).FirstOrDefault();
                        if (globalSetting != null)
                        {
                            var inputColor = StaticDataProvider.InputColorList().FirstOrDefault(i => i.Id == Convert.ToInt32(globalSetting.Value));
                            if (inputColor != null)
                            {
                                datArr.AddRange(inputColor.DAT);
                            }
                        }
                    }
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
            }
            // Runs after the catch as well, so a partial or empty array is still converted rather
            // than skipped.
            return CommonHelpers.ConvertByteArraytoByte(datArr.ToArray());
        }
    }
}
