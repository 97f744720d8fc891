/*
 * SQLite row for one relay function, keyed by an auto-incremented PathFinderRelayID, holding its
 * name, a PID and PWM settings, all as strings.
 */
using SQLite;

namespace RENRELIO.Business.DatabaseEntities
{
    public class PathFinderRelays:BaseEntity
    {
        [PrimaryKey,AutoIncrement]
        public int PathFinderRelayID { get; set; }
        public string RelayFunctionName { get; set; }

        public string PID { get; set; }

        public string PWMPID { get; set; }
        public string PWMCruiseValue { get; set; }
        public string PWMLowPowerValue { get; set; }
    }
    
}
