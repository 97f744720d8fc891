using Telerik.Windows.Controls;

namespace RENRELIO
{
    /// <summary>
    /// Applies the Material theme and its light or dark palette to the application. Each method
    /// works on its own, whichever runs first.
    /// </summary>
    public static class ThemeHelper
    {
        /// <summary>
        /// Makes Material the application theme, with the palette currently loaded.
        /// </summary>
        public static void InitMaterialThme()
        {
            StyleManager.ApplicationTheme = new MaterialTheme();
        }

        /// <summary>
        /// Loads the light Material palette into the application resources.
        /// </summary>
        public static void LightTheme()
        {
            MaterialPalette.LoadPreset(MaterialPalette.ColorVariation.Light);
        }

        /// <summary>
        /// Loads the dark Material palette into the application resources.
        /// </summary>
        public static void DarkTheme()
        {
            MaterialPalette.LoadPreset(MaterialPalette.ColorVariation.Dark);
        }
    }
}
