using SQLite;

namespace RENRELIO.Business.DatabaseEntities
{
    /// <summary>
    /// Vehicle row. SQLite-net maps each public property to a column of the same name, so renaming
    /// a property changes the stored column. Id is assigned on insert.
    /// </summary>
    public class Vehicle:BaseEntity
    { 
        /// <summary>
        /// Gets or sets the id
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the Make
        /// </summary>
        public string Make { get; set; }

        /// <summary>
        /// Gets or sets the Model
        /// </summary>
        public string Model { get; set; }

        /// <summary>
        /// Gets or sets the Year
        /// </summary>
        public string Year { get; set; }

        /// <summary>
        /// Gets or sets the IsActive
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Gets or sets the Title
        /// </summary>
        public string Title { get; set; }
    }
}
