using SQLite;
using System.IO;
using System.Linq;
using System;

namespace RENRELIO.Business
{
    public class DatabaseService : LazyInstance<DatabaseService>
    {
        public DatabaseService() { }
        /// <summary>
        /// Every DBType other than USERDB opens the master file. The false argument makes
        /// sqlite-net store DateTime values as text rather than ticks. Each call returns a new
        /// connection that the caller must dispose.
        /// </summary>
        public SQLiteConnection GetConnection(Enums.DBType dbType)
        {
            if (dbType == Enums.DBType.USERDB)
                return new SQLiteConnection(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Constants.DATABASE_NAME), false);
            else
                return new SQLiteConnection(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", Constants.MASTER_DATABASE_NAME), false);
        }

        /// <summary>
        /// The check searches the stored CREATE statement text of TableName for ColumnName.
        /// </summary>
        public bool IsColumnExists(string TableName, string ColumnName, Enums.DBType dbType)
        {
            using (var conn = GetConnection(dbType))
            {
                var result = conn.Table<sqlite_master>().Where(x => x.tbl_name == TableName && x.sql.Contains(ColumnName)).FirstOrDefault();
                conn.Close();
                return result != null;
            }
        }

        public bool IsTableExists(string TableName, Enums.DBType dbType)
        {
            using (var conn = GetConnection(dbType))
            {
                var result = conn.Table<sqlite_master>().Where(x => x.type == "table" && x.tbl_name == TableName).FirstOrDefault();
                conn.Close();
                return result != null;
            }
        }

        public bool IsTableExists<T>(Enums.DBType dbType)
        {
            using (var conn = GetConnection(dbType))
            {
                // The table name comes from T's Table attribute, falling back to the class name.
                var TableName = Helpers.TableAttributeName<T>();
                var result = conn.Table<sqlite_master>().Where(x => x.type == "table" && x.tbl_name == TableName).FirstOrDefault();
                conn.Close();
                return result != null;
            }
        }

        public int GetDataBaseVersion(Enums.DBType dbType)
        {
            using (var conn = GetConnection(dbType))
            {
                // SQLite reports 0 for a database whose version was never set, and FirstOrDefault
                // also yields 0 if no row comes back.
                var ver = conn.Query<int>("Pragma user_version").FirstOrDefault();
                conn.Close();
                return ver;
            }
        }

        public void UpdateDataBaseVersion(int ver, Enums.DBType dbType)
        {
            using (var conn = GetConnection(dbType))
            {
                conn.Query<int>($"Pragma user_version = {ver}");
                conn.Close();
            }
        }
    }
}
