/*
 * Singleton task classes that load lightbar lookup data. Each database method takes a master
 * database connection from the shared DatabaseService instance, runs one query and disposes the
 * connection; any exception is logged and an empty list is returned instead. The flash and
 * intersection pattern lists are not read from the database but built in memory, 29 fixed entries
 * each. LightbarXOptionsTasks returns every lightbar option joined with its link row for one
 * lightbar type, shaped as LightbarXOptionsAlias.
 */
using SQLite;
using System;
using System.Linq;
using System.Windows;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;

namespace RENRELIO.Business
{
    public class LightbarOptionsTasks : LazyInstance<LightbarOptionsTasks>
    {
        public List<LightbarOption> GetActiveList()
        {
            try
            {
                using (var conn = LazyInstance<DatabaseService>.Instance.GetConnection(Enums.DBType.MASTERDB))
                {
                    // Only rows with Status 1 are kept. The query runs when ToList executes inside
                    // the using block, so it finishes before the connection is disposed.
                    var result = conn.Table<LightbarOption>().Where(x => x.Status == 1);
                    return result.ToList();
                }
            }
            catch (Exception ex)
            {
                // Only the stack trace is logged, and the caller gets an empty list that looks the
                // same as a table with no active rows.
                Logger.Log(ex);
            }
            return new List<LightbarOption>();
        }
    }

    public class LightbarTypeTasks : LazyInstance<LightbarTypeTasks>
    {
        public List<LightbarType> GetActiveList(int DeviceID)
        {
            try
            {
                using (var conn = LazyInstance<DatabaseService>.Instance.GetConnection(Enums.DBType.MASTERDB))
                {
                    // Joins LightbarType with DeviceLightBarType to keep only the types linked to
                    // DeviceID, which goes into the SQL text as its integer value.
                    var result = conn.Query<LightbarType>($"Select LT.* From LightbarType as LT, DeviceLightBarType as DLT where DLT.LightBarTypeId == LT.Id and DLT.DeviceID ={DeviceID}").ToList();
                    if (result == null)
                    {
                        result = new List<LightbarType>();
                    }
                    // A synthetic 'None' entry with Id 0 goes in at the front. Its Status of 1
                    // keeps it through the filter below, and Where keeps order, so it stays first.
                    result.Insert(0, new LightbarType() { Id = 0, Name = "None", Status = 1 });
                    // Status is filtered here in memory rather than in SQL, so inactive linked
                    // types are read and then dropped. Example: two linked types with Status 1 and
                    // 0 give [None, first].
                    return result.Where(x => x.Status == 1).ToList();
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return new List<LightbarType>();
        }

        /// <summary>
        /// Builds 29 entries, Id 0 to 28, without touching the database; entry 0 is named 'Flash
        /// Pattern None' and the rest 'Flash Patterns n'.
        /// </summary>
        public List<RENRELIO.Business.Entities.FlashPatterns> GetFlashPatternsList()
        {
            RENRELIO.Business.Entities.FlashPatterns flashPattern;
            List<RENRELIO.Business.Entities.FlashPatterns> resultantDTO = new List<RENRELIO.Business.Entities.FlashPatterns>();
            try
            {
                for (int i = 0; i <= 28; i++)
                {
                    flashPattern = new RENRELIO.Business.Entities.FlashPatterns();
                    flashPattern.Id = i;
                    if (i == 0)
                    {
                        flashPattern.Name = "Flash Pattern None";
                    }
                    else
                    {
                        flashPattern.Name = "Flash Patterns " + i;
                    }
                    // MID and PID are the same for every entry; PID is the FlashCode enum value
                    // cast to byte.
                    flashPattern.MID = 0x72;
                    flashPattern.PID = (byte)Enums.ILSSystemPID.FlashCode;
                    if (i == 0)
                    {
                        // Each branch below sets Data to the loop index, so Data runs from 0x00 to
                        // 0x1C (28) and always equals Id; exactly one branch matches on each pass.
                        flashPattern.Data = 0x00;
                    }

                    if (i == 1)
                    {
                        flashPattern.Data = 0x01;
                    }

                    if (i == 2)
                    {
                        flashPattern.Data = 0x02;
                    }

                    if (i == 3)
                    {
                        flashPattern.Data = 0x03;
                    }
                    if (i == 4)
                    {
                        flashPattern.Data = 0x04;
                    }
                    if (i == 5)
                    {
                        flashPattern.Data = 0x05;
                    }
                    if (i == 6)
                    {
                        flashPattern.Data = 0x06;
                    }
                    if (i == 7)
                    {
                        flashPattern.Data = 0x07;
                    }
                    if (i == 8)
                    {
                        flashPattern.Data = 0x08;
                    }
                    if (i == 9)
                    {
                        flashPattern.Data = 0x09;
                    }
                    if (i == 10)
                    {
                        flashPattern.Data = 0x0A;
                    }
                    if (i == 11)
                    {
                        flashPattern.Data = 0x0B;
                    }
                    if (i == 12)
                    {
                        flashPattern.Data = 0x0C;
                    }
                    if (i == 13)
                    {
                        flashPattern.Data = 0x0D;
                    }
                    if (i == 14)
                    {
                        flashPattern.Data = 0x0E;
                    }
                    if (i == 15)
                    {
                        flashPattern.Data = 0x0F;
                    }
                    if (i == 16)
                    {
                        flashPattern.Data = 0x10;
                    }
                    if (i == 17)
                    {
                        flashPattern.Data = 0x11;
                    }
                    if (i == 18)
                    {
                        flashPattern.Data = 0x12;
                    }
                    if (i == 19)
                    {
                        flashPattern.Data = 0x13;
                    }
                    if (i == 20)
                    {
                        flashPattern.Data = 0x14;
                    }
                    if (i == 21)
                    {
                        flashPattern.Data = 0x15;
                    }
                    if (i == 22)
                    {
                        flashPattern.Data = 0x16;
                    }
                    if (i == 23)
                    {
                        flashPattern.Data = 0x17;
                    }
                    if (i == 24)
                    {
                        flashPattern.Data = 0x18;
                    }
                    if (i == 25)
                    {
                        flashPattern.Data = 0x19;
                    }
                    if (i == 26)
                    {
                        flashPattern.Data = 0x1A;
                    }
                    if (i == 27)
                    {
                        flashPattern.Data = 0x1B;
                    }
                    if (i == 28)
                    {
                        flashPattern.Data = 0x1C;
                    }
                    resultantDTO.Add(flashPattern);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            // resultantDTO is returned after the catch, so an exception leaves the entries built
            // so far in the result.
            return resultantDTO;
        }

        /// <summary>
        /// Same 29-entry shape as the flash list, but PID is the literal 0x63 and entry 0 is named
        /// 'None'.
        /// </summary>
        public List<RENRELIO.Business.Entities.IntersectionPatterns> GetIntersectionPatternsList()
        {
            RENRELIO.Business.Entities.IntersectionPatterns intersectionPattern;
            List<RENRELIO.Business.Entities.IntersectionPatterns> resultantDTO = new List<RENRELIO.Business.Entities.IntersectionPatterns>();
            try
            {
                for (int i = 0; i <= 28; i++)
                {
                    intersectionPattern = new RENRELIO.Business.Entities.IntersectionPatterns();
                    intersectionPattern.Id = i;
                    if (i == 0)
                    {
                        intersectionPattern.Name = "None";
                    }
                    else
                    {
                        intersectionPattern.Name = "Intersection Patterns " + i;
                    }
                    intersectionPattern.MID = 0x72;
                    intersectionPattern.PID = 0x63;
                    // Data is the decimal text of i read as hexadecimal, so it equals i only for 0
                    // to 9: i = 10 gives '10', which becomes 0x10 (16), and i = 28 gives 0x28
                    // (40). Every value stays within a byte.
                    intersectionPattern.Data = Convert.ToByte(i.ToString(), 16);
                    resultantDTO.Add(intersectionPattern);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return resultantDTO;
        }
    }

    public class LightbarXOptionsTasks : LazyInstance<LightbarXOptionsTasks>
    {
        public List<LightbarXOptionsAlias> GetLightbarTypeWiseList(int lightBarTypeId)
        {
            try
            {
                using (var conn = LazyInstance<DatabaseService>.Instance.GetConnection(Enums.DBType.MASTERDB))
                {
                    // Starts from LightbarOption and left joins the link table on the option id,
                    // with the type filter inside the ON clause, so every option appears even
                    // without a link for this type; such rows carry null link columns. IsEnabled
                    // is 1 when a link exists with a positive type id. Rows come back sorted by
                    // option name.
                    var result = conn.Query<LightbarXOptionsAlias>($@"select LXP.Id, LXP.DAT AS DAT,
                                                            LXP.LightbarTypeId, LO.Id AS LightbarOptionsId, LO.Name AS OptionName, 
                                                            LO.Description AS Description, LO.PID AS PID, LXP.LightbarTypeId > 0 AS IsEnabled 
                                                            from LightbarOption AS LO left join LightbarXOptions AS LXP ON LO.Id = LXP.LightbarOptionsId AND LXP.LightbarTypeId = {lightBarTypeId} order by LO.Name asc");
                    // Query already returns a materialized List, so it can be returned before the
                    // connection is disposed.
                    return result;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return new List<LightbarXOptionsAlias>();
        }
    }
}
