using RENRELIO.Business.DatabaseEntities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENRELIO.Business.Tasks
{
    /// <summary>
    /// Reads vehicles, their CAN events and the events' values from the master database. On
    /// failure, each method logs the error and returns an empty list.
    /// </summary>
    public class VehicleTask : LazyInstance<VehicleTask>
    {
        public VehicleTask()
        { }

        public List<Vehicle> GetActiveVehicleList()
        {
            try
            {
                using (var connection = LazyInstance<DatabaseService>.Instance.GetConnection(Enums.DBType.MASTERDB))
                {
                    return connection.Table<Vehicle>().Where(x => x.IsActive && x.Status == 1).ToList();
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return new List<Vehicle>();
        }

        /// <summary>
        /// The active events that the vehicle's CAN messages carry.
        /// </summary>
        public List<VehicleEvents> GetActiveVehicleEventList(int vehicleId)
        {
            try
            {
                using (var connection = LazyInstance<DatabaseService>.Instance.GetConnection(Enums.DBType.MASTERDB))
                {
                    var query = "select ve.* from VehicleEvents ve where ve.IsActive = 1 and ve.Status = 1 and ve.Id in "
                        + "(select cc.EventId from CanConfiguration cc inner join CANMessage cm on cm.Id = cc.CANMessageId where cm.VehicleId = ? and cc.Status = 1) order by ve.Id";
                    return connection.Query<VehicleEvents>(query, vehicleId);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return new List<VehicleEvents>();
        }

        /// <summary>
        /// The CAN inputs of the control head (CAN1 to CAN16), one row each, with Id the SirenInputs value.
        /// </summary>
        public List<VehicleEvents> GetVehicleCANConfigList()
        {
            var dataList = new List<VehicleEvents>();
            try
            {
                for (var input = SirenInputs.CAN_1; input <= SirenInputs.CAN_16; input++)
                {
                    dataList.Add(new VehicleEvents { Id = (int)input, Title = Enums.GetDescription(input), IsActive = true, Status = 1 });
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return dataList;
        }

        /// <summary>
        /// The values an event can take on the vehicle, through the event's CAN configuration.
        /// </summary>
        public List<CANEventValues> GetVehicleEventValues(int eventId, int vehicleId)
        {
            try
            {
                using (var connection = LazyInstance<DatabaseService>.Instance.GetConnection(Enums.DBType.MASTERDB))
                {
                    var query = "select ev.* from CANEventValues ev where ev.Status = 1 and ev.EventId in "
                        + "(select cc.Id from CanConfiguration cc inner join CANMessage cm on cm.Id = cc.CANMessageId where cc.EventId = ? and cm.VehicleId = ?) order by ev.Value";
                    return connection.Query<CANEventValues>(query, eventId, vehicleId);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return new List<CANEventValues>();
        }
    }
}
