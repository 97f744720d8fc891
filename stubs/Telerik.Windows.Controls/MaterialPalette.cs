// Stand-in for Telerik UI for WPF, written for this project: the Material palette with a light and a dark variant.
// Its colours go into the application resources under the WPF system brush keys (window, text, control, highlight),
// which the standard control styles use; buttons, combo-box faces, list boxes and tab controls, whose system styles
// draw fixed light backgrounds, take the control and window brushes when they load.
using System.Linq;
using System.Windows;
using System.Windows.Controls;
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
        /// Hooks the loading of buttons, combo boxes, list boxes and tab controls to OnControlLoaded.
        /// </summary>
        static MaterialPalette()
        {
            EventManager.RegisterClassHandler(typeof(Button), FrameworkElement.LoadedEvent, new RoutedEventHandler(OnControlLoaded));
            EventManager.RegisterClassHandler(typeof(ComboBox), FrameworkElement.LoadedEvent, new RoutedEventHandler(OnControlLoaded));
            EventManager.RegisterClassHandler(typeof(TabControl), FrameworkElement.LoadedEvent, new RoutedEventHandler(OnControlLoaded));
            EventManager.RegisterClassHandler(typeof(ListBox), FrameworkElement.LoadedEvent, new RoutedEventHandler(OnControlLoaded));
        }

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
        /// Loads the colours of a variant into Palette and puts them into the application resources.
        /// </summary>
        public static void LoadPreset(ColorVariation variation)
        {
            bool dark = variation == ColorVariation.Dark;
            Palette.MainColor = dark ? Color.FromRgb(0x21, 0x21, 0x21) : Colors.White;
            Palette.MarkerColor = dark ? Colors.White : Colors.Black;
            Palette.AlternativeColor = dark ? Color.FromRgb(0x42, 0x42, 0x42) : Color.FromRgb(0xF5, 0xF5, 0xF5);
            Palette.PrimaryNormalColor = dark ? Color.FromRgb(0x5C, 0x6B, 0xC0) : Color.FromRgb(0x3F, 0x51, 0xB5);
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
            resources[SystemColors.WindowBrushKey] = new SolidColorBrush(Palette.MainColor);
            resources[SystemColors.WindowTextBrushKey] = resources[SystemColors.ControlTextBrushKey] = new SolidColorBrush(Palette.MarkerColor);
            resources[SystemColors.ControlBrushKey] = new SolidColorBrush(Palette.AlternativeColor);
            resources[SystemColors.HighlightBrushKey] = new SolidColorBrush(Palette.PrimaryNormalColor);
        }

        /// <summary>
        /// Points the background of a loaded button, list box or tab control at the palette's control or window
        /// brush, so it follows the loaded variant: through a style based on the control's own, so a
        /// background its style sets or its triggers light stays, as does one set on the control
        /// itself. The system ComboBox template draws its face in the Border "templateRoot" of its
        /// ToggleButton "toggleButton", which takes the control brush; the templates are applied
        /// first, as a combo box still collapsed has none yet.
        /// </summary>
        private static void OnControlLoaded(object sender, RoutedEventArgs e)
        {
            var comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                comboBox.ApplyTemplate();
                var toggle = comboBox.Template.FindName("toggleButton", comboBox) as Control;
                if (toggle != null)
                {
                    toggle.ApplyTemplate();
                    var face = toggle.Template.FindName("templateRoot", toggle) as Border;
                    if (face != null)
                    {
                        face.SetResourceReference(Border.BackgroundProperty, SystemColors.ControlBrushKey);
                    }
                }
                return;
            }
            var control = (Control)sender;
            if (control.ReadLocalValue(Control.BackgroundProperty) == DependencyProperty.UnsetValue
                && (control.Style == null || !control.Style.Setters.OfType<Setter>().Any(x => x.Property == Control.BackgroundProperty)))
            {
                var style = new Style(control.GetType(), control.Style);
                style.Setters.Add(new Setter(Control.BackgroundProperty, new DynamicResourceExtension(control is TabControl ? SystemColors.WindowBrushKey : SystemColors.ControlBrushKey)));
                control.Style = style;
            }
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
