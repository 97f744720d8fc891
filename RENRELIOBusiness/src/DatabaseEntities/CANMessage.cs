using SQLite;

namespace RENRELIO.Business.DatabaseEntities
{
    /// <summary>
    /// A CAN message of a vehicle; FrameFormat holds a CanFrameFormat_t value.
    /// </summary>
    public class CANMessage : BaseEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int VehicleId { get; set; }
        public int MessageId { get; set; }
        public int FrameFormat { get; set; }
    }
}
