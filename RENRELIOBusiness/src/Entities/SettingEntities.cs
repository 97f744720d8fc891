namespace RENRELIO.Business.Entities
{
    /// <summary>
    /// A button state (on, off, ...) with the two bits it sends.
    /// </summary>
    public class InputState
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public byte[] DAT { get; set; }
    }

    /// <summary>
    /// A button colour: ColorText is a WPF colour name, ForeColor the text colour shown on it, DAT the six bits it sends.
    /// </summary>
    public class InputColor
    {
        public int Id { get; set; }
        public string ColorText { get; set; }
        public string ForeColor { get; set; }
        public byte[] DAT { get; set; }
    }

    /// <summary>
    /// An entry of the default colour picker.
    /// </summary>
    public class DefaultButtonColor
    {
        public string Title { get; set; }
        public InputColor InputColor { get; set; }
    }

    /// <summary>
    /// An entry of the default state picker.
    /// </summary>
    public class DefaultButtonState
    {
        public string Title { get; set; }
        public InputState InputState { get; set; }
    }

    /// <summary>
    /// A font size of the application settings.
    /// </summary>
    public class FontFamilyModel
    {
        public double FontSize { get; set; }
    }
}
