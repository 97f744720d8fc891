/*
 * Reads CAN setup rows from the master database. Three getters return every row whose Status is 1.
 * The lookup method joins a vehicle's CAN message to an event's configuration and flattens both,
 * plus the event's default value, into one VehicleEventCanConfiguration. Each call opens its own
 * connection and logs exceptions. On failure it returns an empty list or an unfilled result rather
 * than throwing.
 */
using RENRELIO.Business.DatabaseEntities;
using RENRELIO.Business.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENRELIO.Business.Tasks
{
	public class CanConfigurationTask : LazyInstance<CanConfigurationTask>
	{
		public CanConfigurationTask()
		{
		}

		public List<CanConfiguration> GetCanSignalConfiguration()
		{
			try
			{
				using (var connection = LazyInstance<DatabaseService>.Instance.GetConnection(Enums.DBType.MASTERDB))
				{
					return connection.Table<CanConfiguration>().Where(x => x.Status == 1).ToList();
				}
			}
			catch (Exception e)
			{
				Logger.Log(e);
			}
			return new List<CanConfiguration>();
		}

		public List<CANMessage> GetCanMessageConfiguration()
		{
			try
			{
				using (var connection = LazyInstance<DatabaseService>.Instance.GetConnection(Enums.DBType.MASTERDB))
				{
					return connection.Table<CANMessage>().Where(x => x.Status == 1).ToList();
				}
			}
			catch (Exception e)
			{
				Logger.Log(e);
			}
			return new List<CANMessage>();
		}

		public List<CANEventValues> GetCanEventValuesConfiguration()
		{
			try
			{
				using (var connection = LazyInstance<DatabaseService>.Instance.GetConnection(Enums.DBType.MASTERDB))
				{
					return connection.Table<CANEventValues>().Where(x => x.Status == 1).ToList();
				}
			}
			catch (Exception e)
			{
				Logger.Log(e);
			}
			return new List<CANEventValues>();
		}

		/// <summary>
		/// Returns a fresh, default-filled result when no configuration matches vehicleId and
		/// eventId or when a query fails, so callers cannot tell those two cases apart from the
		/// returned object alone.
		/// </summary>
		public VehicleEventCanConfiguration GetCanConfigurationByVehicleIdAndEventId(int vehicleId, int eventId)
		{
			var result = new VehicleEventCanConfiguration();
			try
			{
				using (var connection = LazyInstance<DatabaseService>.Instance.GetConnection(Enums.DBType.MASTERDB))
				{
					var query = $"select cc.* from CANMessage cm inner join CanConfiguration cc on cm.Id = CANMessageId where cc.EventId = {eventId} AND cm.VehicleId = {vehicleId}";
					// Only the first joined row is used when several configurations share the same
					// event and vehicle.
					var canConfig = connection.Query<CanConfiguration>(query).FirstOrDefault();
					if (canConfig != null)
					{
						query = $"SELECT * FROM CANMessage cm where cm.Id={canConfig.CANMessageId}";
						var canMessage = connection.Query<CANMessage>(query).FirstOrDefault();
						// Event values are looked up by the configuration's own Id, not by
						// eventId.
						query = $"SELECT * FROM CANEventValues cm where cm.EventId={canConfig.Id}";
						var canEventValues = connection.Query<CANEventValues>(query).ToList();
						if (canMessage != null && canConfig != null)
						{
							result.VehicleId = vehicleId;
							result.VehicleEventId = eventId;
							result.Bus = 0;
							result.Frame = canMessage.FrameFormat;
							result.FrameFormat = Convert.ToString((Enums.CanFrameFormat_t)canMessage.FrameFormat);
							result.MessageId = canMessage.MessageId;
							result.DataLength = canConfig.SignalLength;
							result.ByteIndex = canConfig.StartByteNumber;
							result.StartBit = canConfig.StartBitNumber;
							result.MessageMask = 0;
							// Picks the first value whose description contains "_default" in any
							// letter case. For example, descriptions "Low" and "High_DEFAULT"
							// yield the "High_DEFAULT" row's Value, and with no such row
							// DefaultVal is 0. A null Description throws here; the exception is
							// logged and the fields already set above are kept.
							if (canEventValues != null && canEventValues.Any() && canEventValues.Any(x => x.Description.ToLower().Contains("_default")))
								result.DefaultVal = canEventValues.Where(x => x.Description.ToLower().Contains("_default")).Select(x => x.Value).FirstOrDefault();
							else
								result.DefaultVal = 0;
							// Any nonzero ByteOrder means little-endian, so 1 gives true and 0
							// gives false.
							result.LittleEndian = canConfig.ByteOrder != 0;
						}
					}
					connection.Close();
				}
			}
			catch (Exception ex)
			{
				Logger.Log(ex);
			}
			return result;
		}
	}
}
