/*
 * Rebuilds the user database schema on one USERDB connection: it drops the CanConfiguration table,
 * then creates each entity table in turn.
 */
namespace RENRELIO.Business
{
    using RENRELIO.Business.DatabaseEntities;

    /// <summary>
    /// DB setup class
    /// </summary>
    public class DBSetup
    {
        /// <summary>
        /// Executes the database updates.
        /// </summary>
        public void ExecuteDatabaseUpdates()
        {
            using (var conn = LazyInstance<DatabaseService>.Instance.GetConnection(Enums.DBType.USERDB))
            {
                // CanConfiguration is dropped and then created again below, so its saved rows are
                // discarded on every run; the other tables only go through sqlite-net CreateTable,
                // which keeps their existing rows.
                conn.DropTable<CanConfiguration>();
                conn.CreateTable<LightbarOption>();
                conn.CreateTable<LightbarType>();
                conn.CreateTable<LightbarXOptions>();
                conn.CreateTable<Device>();
                conn.CreateTable<ModuleType>();
                conn.CreateTable<Vehicle>();
                conn.CreateTable<VehicleEvents>();
                conn.CreateTable<CanConfiguration>();
                conn.CreateTable<CANMessage>();
                conn.CreateTable<CANEventValues>();
                conn.CreateTable<GlobalSettings>();
            }
        }
    }
}
