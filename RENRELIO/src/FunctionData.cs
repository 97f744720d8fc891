using static RENRELIO.Business.Enums;

namespace RENRELIO
{
    /// <summary>
    /// One function record of a button: module id, parameter id, data byte and the record's
    /// checksum (the two's complement of the low byte of MID + PID + Data).
    /// </summary>
    public class FunctionData
    {
        /// <summary>
        /// Module id of the function; 0xFF marks a free slot.
        /// </summary>
        public byte FunctMID { get; set; }

        /// <summary>
        /// Parameter id of the function.
        /// </summary>
        public byte FunctPID { get; set; }

        /// <summary>
        /// Data byte of the function.
        /// </summary>
        public byte FunctData { get; set; }

        /// <summary>
        /// Checksum of the record.
        /// </summary>
        public int FunctckSum { get; set; }

        /// <summary>
        /// Tab the function was chosen on.
        /// </summary>
        public TabTypes TabType { get; set; }
    }
}
