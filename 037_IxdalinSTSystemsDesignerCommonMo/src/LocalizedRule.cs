namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents a rule along with its corresponding countries and default rule setting.
    /// </summary>
    public class LocalizedRule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizedRule"/> class.
        /// </summary>
        /// <param name="name">The rule name.</param>
        /// <param name="defaultSetting">The default rule setting.</param>
        /// <param name="countries">The countries where the rule is applicable.</param>
        public LocalizedRule(string name, string defaultSetting, List<string> countries)
        {
            // The countries list is stored as passed, so later changes to it by the caller also
            // change Countries; a null list or an empty list is accepted unchanged.
            DefaultSetting = defaultSetting;
            Name = name;
            Countries = countries;
        }

        /// <summary>
        /// Gets rule name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        ///  Gets countries for the rule.
        /// </summary>
        public List<string> Countries { get; }

        /// <summary>
        ///  Gets default rule setting.
        /// </summary>
        public string DefaultSetting { get; }
    }
}
