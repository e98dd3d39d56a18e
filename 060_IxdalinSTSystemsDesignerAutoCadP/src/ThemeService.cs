/*
 * Reports whether AutoCAD's COLORTHEME system variable holds 0, which is treated here as dark, and
 * raises ThemeChanged with that result whenever the variable changes. Each instance subscribes to
 * the application-wide SystemVariableChanged event when it is constructed.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using SystemVariableChangedEventHandler = Autodesk.AutoCAD.ApplicationServices.SystemVariableChangedEventHandler;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.CAD
{
    public class ThemeService : IThemeService
    {
        private const int Dark = 0;
        private const string ColorThemeVariable = "COLORTHEME";

        public ThemeService()
        {
            Application.SystemVariableChanged += SystemVariableChanged;
        }

        public event EventHandler<bool> ThemeChanged;

        public bool IsDarkMode()
        {
            if (GetTheme() != Dark)
            {
                return false;
            }
            return true;
        }

        private int GetTheme()
        {
            // Defaults to 0, so a missing value or a value that is not a short counts as dark.
            var theme = 0;
            var themeValue = Application.GetSystemVariable(ColorThemeVariable);

            if (themeValue != null && themeValue is short shortValue)
            {
                theme = Convert.ToInt32(shortValue);
            }

            return theme;
        }

        private void SystemVariableChanged(object sender, SystemVariableChangedEventArgs e)
        {
            // Exact, case-sensitive name match; changes to any other variable are ignored.
            if (e.Name == ColorThemeVariable)
            {
                ThemeChanged?.Invoke(this, IsDarkMode());
            }
        }
    }
}
