using SQLite;
namespace RENRELIO.Business.DatabaseEntities
{
    /// <summary>
    /// Event row whose Id is assigned by SQLite-net on insert. IsActive maps to an integer column
    /// (0 or 1).
    /// </summary>
    public class VehicleEvents:BaseEntity
    {
        /// <summary>
        /// Gets or sets the id
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the Title
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the IsActive
        /// </summary>
        public bool IsActive { get; set; }
    }
}
