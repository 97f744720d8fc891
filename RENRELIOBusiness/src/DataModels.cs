/*
 * Table-mapped records for lightbar and signal master data, read through sqlite-net, plus one view
 * model. Most lookup classes derive from BaseEntity for status and dates, and use an
 * auto-increment Id as primary key. LightbarXOptions and LightbarXPatterns link a lightbar type to
 * its options and patterns by id. LightbarXOptionsAlias is the row shape of the joined option
 * query and adds a tri-state checked flag for binding. sqlite_master mirrors SQLite's schema table
 * so it can be queried like any other table.
 */
using SQLite;
using System.Collections.Generic;
using Newtonsoft.Json;


namespace RENRELIO.Business
{
    public class LightbarOption : BaseEntity
    {
        /// <summary>
        /// sqlite-net fills Id on insert, so new rows leave it at 0.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Name { get; set; }
        public int PID { get; set; }
        public string Description { get; set; }
    }

    public class LightbarType : BaseEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int MID { get; set; }
    }

    public class LightbarTypePatterns : BaseEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
    /// <summary>
    /// Links a lightbar type to an option by their ids and stores IsEnabled and DAT for that
    /// pairing.
    /// </summary>
    public class LightbarXOptions
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int LightbarTypeId { get; set; }
        public int LightbarOptionsId { get; set; }
        public bool IsEnabled { get; set; }
        public int DAT { get; set; }
    }

    /// <summary>
    /// Not a table: its property names match the column aliases of the joined query in
    /// LightbarXOptionsTasks, which is how sqlite-net fills it. It derives from BaseViewModel,
    /// whose NotifyPropertyChanged the IsChecked setter calls.
    /// </summary>
    public class LightbarXOptionsAlias : BaseViewModel
    {
        public int Id { get; set; }
        public int LightbarTypeId { get; set; }
        public int LightbarOptionsId { get; set; }
        public int DAT { get; set; }
        public string OptionName { get; set; }
        public string Description { get; set; }
        public bool IsEnabled { get; set; }
        public int PID { get; set; }

        private bool? _isChecked;
        public bool? IsChecked
        {
            get { return _isChecked; }
            // Assigning the value already held clears it to null instead, so setting true twice
            // gives null; any other value is stored as given, and a change notification for
            // IsChecked is raised in both cases.
            set
            {
                if (_isChecked == value)
                {
                    _isChecked = null;
                    NotifyPropertyChanged("IsChecked");

                }
                else
                {
                    _isChecked = value;
                    NotifyPropertyChanged("IsChecked");
                }

            }
        }
    }

    public class LightbarXPatterns
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int LightbarTypeId { get; set; }   // Reference to LightbarType 'Id' (Id from Primary table)
        public int LightbarTypePatternId { get; set; }  // Reference to LightbarTypePatterns 'Id' (Id from secondary table)
        public string PatternName { get; set; }

        /// <summary>
        /// The parameterless constructor lets sqlite-net create instances when it reads rows.
        /// </summary>
        public LightbarXPatterns() { }
        public LightbarXPatterns(string name)
        {
            PatternName = name;
        }
    }



    public class SignalMasterType : BaseEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int MID { get; set; }
        public List<SignalMasterPatternType> SignalMasterPatternTypeList { get; set; }
    }
    public class SignalMasterPatternType : BaseEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Name { get; set; }
        public int PID { get; set; }
    }

    public class SignalMasterOption
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Name { get; set; }
        public int DAT { get; set; }
        public bool IsSAEDirectional { get; set; }
    }

    public class SMNonSAEEmergencyWarnPatterns : BaseEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }

    public class SMSAEDirectionalWarnPatterns : BaseEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// The lowercase names match SQLite's own schema table and its columns, so
    /// conn.Table&lt;sqlite_master&gt;() reads the schema. type holds kinds such as 'table' or
    /// 'index', and sql holds the CREATE statement.
    /// </summary>
    public class sqlite_master
    {
        public string type { get; set; }
        public string name { get; set; }
        public string tbl_name { get; set; }
        public int rootpage { get; set; }
        public string sql { get; set; }
    }
}
