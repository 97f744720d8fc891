namespace RENRELIO
{
    /// <summary>
    /// Record of one button in Session.AllData: the header bytes sent to the control head and the
    /// button's function records.
    /// </summary>
    public class ButtonConfiguration
    {
        /// <summary>
        /// Creates the record with one empty FunctionData per slot. The slots hold the On records
        /// followed by the Off records (Session.TotalOnFunction + Session.TotalOffFunction = 60),
        /// which covers every index the readers use: 0..19 (TCP), ChildArraySize - 1 (59) and
        /// the PA640 On/Off halves.
        /// </summary>
        public ButtonConfiguration()
        {
            StrData = new FunctionData[Session.TotalOnFunction + Session.TotalOffFunction];
            for (int i = 0; i < StrData.Length; i++)
            {
                StrData[i] = new FunctionData();
            }
        }

        /// <summary>
        /// Function records of the button.
        /// </summary>
        public FunctionData[] StrData { get; }

        /// <summary>
        /// Control head module id.
        /// </summary>
        public byte MIDhd { get; set; }

        /// <summary>
        /// Button number.
        /// </summary>
        public byte PIDBtnNum { get; set; }

        /// <summary>
        /// Control mode of the button.
        /// </summary>
        public byte CTRLBtn { get; set; }

        /// <summary>
        /// Timer and option bits of the button.
        /// </summary>
        public byte TMRBtn { get; set; }

        /// <summary>
        /// Checksum over the function record checksums.
        /// </summary>
        public int CHKSum { get; set; }

        /// <summary>
        /// Reserved byte 1 (horn ring options on button 25).
        /// </summary>
        public byte Reserve1 { get; set; }

        /// <summary>
        /// Reserved byte 2.
        /// </summary>
        public byte Reserve2 { get; set; }

        /// <summary>
        /// Reserved byte 3.
        /// </summary>
        public byte Reserve3 { get; set; }
    }
}
