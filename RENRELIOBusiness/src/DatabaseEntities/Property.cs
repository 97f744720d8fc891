/*
 * Plain record with no SQLite attributes or BaseEntity base: step counts, beep flags held as
 * integers, on and off timer values, and a text operator with a separate integer value.
 */
using SQLite;
using System;

namespace RENRELIO.Business.DatabaseEntities
{
    public class Property
    { 
        public string SireInputs { get; set; }
        public string Type { get; set; }
        public int NumStep { get; set; }
        public int NumStepOff { get; set; }
        public int BeepEnable { get; set; }
        public int BeepReminder { get; set; }
        public int VariableOnTimerValue { get; set; }
        public int VariableOffTimerValue { get; set; }
        public string PrimeryOper { get; set; }
        public int PrimeryValue { get; set; }
    }
}
