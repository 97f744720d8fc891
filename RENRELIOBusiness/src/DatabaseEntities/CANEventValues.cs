using SQLite;

namespace RENRELIO.Business.DatabaseEntities
{
    /// <summary>
    /// One row per selectable value of a CAN event; EventId links rows of one event, and Value is
    /// the number stored for the Description shown.
    /// </summary>
    public class CANEventValues:BaseEntity
    {
        /// <summary>
        /// Gets or sets the id
        /// </summary>
        [PrimaryKey,AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the event id
        /// </summary>
        public int EventId { get; set; }

        /// <summary>
        /// Gets or sets the Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the value
        /// </summary>
        public int Value { get; set; }
    }
}
