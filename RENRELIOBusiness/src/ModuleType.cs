namespace RENRELIO.Business
{
    using SQLite;

    /// <summary>
    /// Module type activation
    /// </summary>
    /// 
  
        public class ModuleType
        {
            /// <summary>
            /// Auto increment Id,first column
            /// </summary>
            [AutoIncrement, PrimaryKey]
            public int Id { get; set; }

            /// <summary>
            /// Module type
            /// </summary>
            public string Configuration { get; set; }

            /// <summary>
            /// Is module enable
            /// </summary>
            public bool IsEnable { get; set; }

            /// <summary>
            /// Is module active
            /// </summary>
            public bool IsActive { get; set; }
        }

  
}
