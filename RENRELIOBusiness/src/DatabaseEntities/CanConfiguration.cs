using SQLite;

namespace RENRELIO.Business.DatabaseEntities
{
    /// <summary>
    /// Where a vehicle event sits in a CAN message: EventId is the VehicleEvents row, CANMessageId
    /// the CANMessage row; ByteOrder 0 is big-endian, any other value little-endian.
    /// </summary>
    public class CanConfiguration : BaseEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int CANMessageId { get; set; }
        public int EventId { get; set; }
        public int StartByteNumber { get; set; }
        public int StartBitNumber { get; set; }
        public int SignalLength { get; set; }
        public int ByteOrder { get; set; }
    }
}
