// Stand-in for Telerik UI for WPF, written for this project: the Material palette with a light and a dark variant.
// Its colours go into the application resources as brushes: the WPF system brush keys (window, text, control,
// highlight), which the standard control styles use, and the keys MaterialMainBrush, MaterialMarkerBrush,
// MaterialAlternativeBrush, MaterialPrimaryNormalBrush and MaterialAccentNormalBrush for {DynamicResource ...} in views.
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Colours of the Material theme.
    /// </summary>
    public class MaterialPalette
    {
        /// <summary>
        /// Variants that LoadPreset can load.
        /// </summary>
        public enum ColorVariation
        {
            Light,
            Dark
        }

        /// <summary>
        /// The palette in use; starts with the light variant.
        /// </summary>
        public static MaterialPalette Palette { get; } = new MaterialPalette();

        /// <summary>
        /// Background colour.
        /// </summary>
        public Color MainColor { get; set; } = Colors.White;

        /// <summary>
        /// Text and glyph colour.
        /// </summary>
        public Color MarkerColor { get; set; } = Colors.Black;

        /// <summary>
        /// Background of controls and alternating areas.
        /// </summary>
        public Color AlternativeColor { get; set; } = Color.FromRgb(0xF5, 0xF5, 0xF5);

        /// <summary>
        /// Colour of selected and highlighted elements.
        /// </summary>
        public Color PrimaryNormalColor { get; set; } = Color.FromRgb(0x3F, 0x51, 0xB5);

        /// <summary>
        /// Accent colour.
        /// </summary>
        public Color AccentNormalColor { get; set; } = Color.FromRgb(0xFF, 0x40, 0x81);

        /// <summary>
        /// Loads the colours of a variant into Palette and puts them into the application resources.
        /// </summary>
        public static void LoadPreset(ColorVariation variation)
        {
            bool dark = variation == ColorVariation.Dark;
            Palette.MainColor = dark ? Color.FromRgb(0x21, 0x21, 0x21) : Colors.White;
            Palette.MarkerColor = dark ? Colors.White : Colors.Black;
            Palette.AlternativeColor = dark ? Color.FromRgb(0x42, 0x42, 0x42) : Color.FromRgb(0xF5, 0xF5, 0xF5);
            Palette.PrimaryNormalColor = dark ? Color.FromRgb(0x5C, 0x6B, 0xC0) : Color.FromRgb(0x3F, 0x51, 0xB5);
            Palette.AccentNormalColor = Color.FromRgb(0xFF, 0x40, 0x81);
            ApplyToApplication();
        }

        /// <summary>
        /// Puts the palette's colours into the application resources as brushes.
        /// </summary>
        internal static void ApplyToApplication()
        {
            if (Application.Current == null)
            {
                return;
            }
            var resources = Application.Current.Resources;
            resources[SystemColors.WindowBrushKey] = resources["MaterialMainBrush"] = new SolidColorBrush(Palette.MainColor);
            resources[SystemColors.WindowTextBrushKey] = resources[SystemColors.ControlTextBrushKey] = resources["MaterialMarkerBrush"] = new SolidColorBrush(Palette.MarkerColor);
            resources[SystemColors.ControlBrushKey] = resources["MaterialAlternativeBrush"] = new SolidColorBrush(Palette.AlternativeColor);
            resources[SystemColors.HighlightBrushKey] = resources["MaterialPrimaryNormalBrush"] = new SolidColorBrush(Palette.PrimaryNormalColor);
            resources["MaterialAccentNormalBrush"] = new SolidColorBrush(Palette.AccentNormalColor);
        }
    }

    /// <summary>
    /// The Material theme.
    /// </summary>
    public class MaterialTheme
    {
    }

    /// <summary>
    /// Sets the theme of the whole application.
    /// </summary>
    public static class StyleManager
    {
        private static MaterialTheme applicationTheme;

        /// <summary>
        /// The application's theme; setting it puts the palette's brushes into the application resources.
        /// </summary>
        public static MaterialTheme ApplicationTheme
        {
            get
            {
                return applicationTheme;
            }
            set
            {
                applicationTheme = value;
                MaterialPalette.ApplyToApplication();
            }
        }
    }
}
