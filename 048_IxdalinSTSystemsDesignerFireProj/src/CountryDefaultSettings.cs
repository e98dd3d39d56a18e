namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Holds properties of Country defaults settings
    /// </summary>
    public class CountryDefaultSettings
    {
        /// <summary>
        /// Holds only values that were actually given; a key that is missing means there is no
        /// default for that property.
        /// </summary>
        private Dictionary<string, object> _countriesValues = new Dictionary<string, object>();

        /// <summary>
        /// Initializes a new instance of the <see cref="CountryDefaultSettings"/> class.
        /// </summary>
        /// <param name="panelLanguage">LSN SW language.</param>
        /// <param name="firstPanelType">First panel type.</param>
        /// <param name="panelType">System controller.</param>
        /// <param name="installationType">Installation Type.</param>
        /// <param name="installationParameters">Installation Parameters.</param>
        /// <param name="standbyTime">Max Standby time.</param>
        /// <param name="alarmTime">Max Alarm time.</param>
        /// <param name="crossSection">Cross section.</param>
        public CountryDefaultSettings(
            string panelLanguage = null,
            string firstPanelType = null,
            string panelType = null,
            string installationType = null,
            string installationParameters = null,
            int standbyTime = -1,
            int alarmTime = -1,
            CrossSectionValue crossSection = null)
        {
            // default values must be in the same type as regular values, otherwise it will cause setting dirty state in Project Wizard
            this.TryAddDefault(FireModelDefinitions.PanelLanguageProperty, panelLanguage);
            this.TryAddDefault(FireModelDefinitions.FirstPanelTypeProperty, firstPanelType);
            this.TryAddDefault(FireModelDefinitions.PanelTypeProperty, panelType);
            this.TryAddDefault(FireModelDefinitions.InstallationTypeProperty, installationType);
            this.TryAddDefault(FireModelDefinitions.InstallationParametersProperty, installationParameters);
            this.TryAddDefault(FireModelDefinitions.StandbyTimeProperty, standbyTime);
            this.TryAddDefault(FireModelDefinitions.AlarmTimeProperty, alarmTime);
            this.TryAddDefault(FireModelDefinitions.CrossSectionProperty, crossSection);
        }

        /// <summary>
        /// Gets default for given property.
        /// </summary>
        /// <param name="property">Property to be obtained.</param>
        public object this[string property]
        {
            get
            {
                // Missing properties give null rather than throwing, which tells a real default
                // apart from none.
                if (!this._countriesValues.ContainsKey(property))
                {
                    return null;
                }

                return this._countriesValues[property];
            }
        }

        private void TryAddDefault(string propertyName, object value)
        {
            if (value == null)
            {
                return;
            }

            if (value is string stringValue)
            {
                // Add throws on a repeated key; each property is added at most once in the
                // constructor, so that cannot happen there.
                this._countriesValues.Add(propertyName, stringValue);
                return;
            }

            if (value is int intValue)
            {
                // Zero and negative times, including the -1 parameter default, count as not set
                // and are left out.
                if (intValue > 0)
                {
                    this._countriesValues.Add(propertyName, value);
                }

                return;
            }

            this._countriesValues.Add(propertyName, value);
        }
    }
}
