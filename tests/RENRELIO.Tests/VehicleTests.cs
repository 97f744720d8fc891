using RENRELIO.Business;
using RENRELIO.Business.Tasks;
using System.Linq;
using Xunit;

namespace RENRELIO.Tests
{
    /// <summary>
    /// The CAN tab (VehicleViewModel) and the CAN file (XMLControl): vehicles, their events and
    /// values, and the CAN record of a picked event, on the shipped master database. Vehicles 3
    /// and 4, events 5 and 6, and Headlights on vehicle 1 are stored but not offered.
    /// </summary>
    public class VehicleTests
    {
        private readonly VehicleTask task = LazyInstance<VehicleTask>.Instance;

        [Fact]
        public void CanTabOffersTheActiveVehiclesTheirEventsAndTheEventsValues()
        {
            Assert.Equal(new[] { 1, 2 }, task.GetActiveVehicleList().Select(x => x.Id));
            Assert.Equal(new[] { "Brake", "Driver Door", "Gear Position" }, task.GetActiveVehicleEventList(1).Select(x => x.Title));
            Assert.Equal(new[] { "Brake", "Gear Position", "Headlights" }, task.GetActiveVehicleEventList(2).Select(x => x.Title));
            Assert.Equal(new[] { "Park_Default", "Drive" }, task.GetVehicleEventValues(3, 2).Select(x => x.Description));

            // The CAN file writes one record per row, the first 16 rows being CAN1 to CAN16.
            Assert.Equal(Enumerable.Range((int)SirenInputs.CAN_1, 16), task.GetVehicleCANConfigList().Take(16).Select(x => x.Id));
            // Then a row per vehicle signal a dependency can test, found by the signal's value
            // (ButtonConfigViewModel.DisplayCANSelections).
            var signals = new[] { SirenInputs.IGNITION, SirenInputs.CARBURATED_SPEED, SirenInputs.VEH_ENGINE_RUN, SirenInputs.VEH_EMERGENCY_ON, SirenInputs.VEH_PARK_BRAKE,
                SirenInputs.VEH_RIGHT_TURN, SirenInputs.VEH_LEFT_TURN, SirenInputs.VEH_REVERSE, SirenInputs.VEH_TAIL_LIGHTS, SirenInputs.VEH_BRAKE_LIGHTS, SirenInputs.VEH_WORK_LIGHTS,
                SirenInputs.VEH_FOG_LIGHTS, SirenInputs.VEH_STEADY_BURN_LIGHTS, SirenInputs.VEH_MARKER_LIGHTS, SirenInputs.VEH_AMBER_LIGHTS };
            Assert.Equal(signals.Select(x => (int)x), task.GetVehicleCANConfigList().Skip(16).Select(x => x.Id));
        }

        /// <summary>
        /// Gear Position on vehicle 2: a little-endian 4-bit signal at byte 3, bit 4 of the
        /// extended frame 0x18F00503, whose "_default" value is Park (1).
        /// </summary>
        [Fact]
        public void CanRecordOfAnEventIsTheFrameAndPlaceOfItsSignal()
        {
            var record = LazyInstance<CanConfigurationTask>.Instance.GetCanConfigurationByVehicleIdAndEventId(2, 3);

            Assert.Equal(2, record.VehicleId);
            Assert.Equal(3, record.VehicleEventId);
            Assert.Equal(0x18F00503, record.MessageId);
            Assert.Equal((int)Enums.CanFrameFormat_t.CAN_EXTENDED_FRAME, record.Frame);
            Assert.Equal(nameof(Enums.CanFrameFormat_t.CAN_EXTENDED_FRAME), record.FrameFormat);
            Assert.Equal(3, record.ByteIndex);
            Assert.Equal(4, record.StartBit);
            Assert.Equal(4, record.DataLength);
            Assert.Equal(1, record.DefaultVal);
            Assert.True(record.LittleEndian);
        }

        /// <summary>
        /// An unknown vehicle, an unknown event, and an event the vehicle does not carry give no
        /// events, no values and an empty CAN record.
        /// </summary>
        [Theory]
        [InlineData(99, 3)]
        [InlineData(2, 99)]
        [InlineData(2, 2)]
        public void UnknownVehicleOrEventGivesNothing(int vehicleId, int eventId)
        {
            Assert.DoesNotContain(task.GetActiveVehicleEventList(vehicleId), x => x.Id == eventId);
            Assert.Empty(task.GetVehicleEventValues(eventId, vehicleId));

            var record = LazyInstance<CanConfigurationTask>.Instance.GetCanConfigurationByVehicleIdAndEventId(vehicleId, eventId);
            Assert.Equal(0, record.VehicleId);
            Assert.Equal(0, record.MessageId);
        }
    }
}
