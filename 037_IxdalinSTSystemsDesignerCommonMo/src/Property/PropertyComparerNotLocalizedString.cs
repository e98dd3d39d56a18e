namespace Ixdalin.ST.SystemsDesigner.Common.Model.Property
{
    #region Using directives.

    using System;

    #endregion

    /// <summary>
    /// This is a Localization friendly string comparer. It is culture sensitive.
    /// </summary>
    public class PropertyComparerNotLocalizedString : PropertyComparerBase<string>
    {
        #region Methods

        /// <summary>
        /// Ordering follows the current culture, so the same pair may sort differently on machines
        /// with other culture settings.
        /// </summary>
        protected override int Compare(string value1, string value2)
        {
            // Null sorts before any string, and two nulls compare equal.
            return String.Compare(value1, value2);
        }
        #endregion
    }
}
