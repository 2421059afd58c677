/*
 * A static palette of mutable fields. The initializers hold the dark values, and
 * SetLightModeColors overwrites them in place; no method here sets the dark values back. Color is
 * a struct, so a control that copied a colour before the switch keeps the old value.
 */
using System.Drawing;

namespace CalvaVo
{
    internal static class Colors
    {
        // Dark mode is the default look; SetLightModeColors switches the prompts to the light palette.
        internal static Color LargePanelColor = Color.FromArgb(27, 28, 33);
        internal static Color WhiteColor = Color.FromArgb(32, 34, 46);
        internal static Color LabelColor = Color.White;
        internal static Color BlueTextColor = Color.FromArgb(75, 145, 255);
        internal static Color RedTextColor = Color.FromArgb(255, 85, 105);
        internal static Color GreyTextColor = Color.FromArgb(119, 121, 138);
        internal static Color AnalyzingColor = Color.FromArgb(57, 255, 222);
        internal static Color ButtonColor = Color.FromArgb(45, 55, 80);
        internal static Color MediumGreyColor = Color.FromArgb(69, 80, 110);

        /// <summary>
        /// Reads after this call see the light values. GreyTextColor keeps the same value in both
        /// palettes.
        /// </summary>
        internal static void SetLightModeColors()
        {
            LargePanelColor = Color.FromArgb(244, 244, 247);
            WhiteColor = Color.White;
            LabelColor = Color.FromArgb(27, 28, 33);
            BlueTextColor = Color.FromArgb(30, 100, 220);
            RedTextColor = Color.FromArgb(220, 40, 60);
            GreyTextColor = Color.FromArgb(119, 121, 138);
            AnalyzingColor = Color.FromArgb(108, 80, 245);
            ButtonColor = Color.FromArgb(220, 222, 230);
            MediumGreyColor = Color.FromArgb(200, 202, 212);
        }
    }
}
