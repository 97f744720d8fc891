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
        /// The CAN inputs of the control head (CAN1 to CAN16, rows 1 to 16 as the CAN file counts
        /// them), then the vehicle signals a dependency can test (IGNITION, CARBURATED_SPEED to
        /// VEH_AMBER_LIGHTS), one row each, with Id the SirenInputs value. The vehicle event chosen
        /// for a signal's row gives a dependency on that signal its values.
        /// </summary>
        public List<VehicleEvents> GetVehicleCANConfigList()
        {
            var dataList = new List<VehicleEvents>();
            try
            {
                var inputs = Enumerable.Range((int)SirenInputs.CAN_1, SirenInputs.CAN_16 - SirenInputs.CAN_1 + 1)
                    .Concat(new[] { (int)SirenInputs.IGNITION })
                    .Concat(Enumerable.Range((int)SirenInputs.CARBURATED_SPEED, SirenInputs.VEH_AMBER_LIGHTS - SirenInputs.CARBURATED_SPEED + 1));
                foreach (SirenInputs input in inputs)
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
