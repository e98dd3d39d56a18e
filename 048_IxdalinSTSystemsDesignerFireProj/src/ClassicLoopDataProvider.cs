namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using System;
    using System.Linq;
    using Common.Model;
    using Foundation;

    /// <summary>
    /// Provides data from Classic Loop Limitations Attribute
    /// </summary>
    public class ClassicLoopDataProvider
    {
        /// <summary>
        /// -1 marks a limit not yet read; 0 is what a missing field turns into.
        /// </summary>
        private const int InitialValue = -1;
        private const int DefaultValue = 0;

        private readonly int _classicLoopLimitationsAttributeId;

        private int _maxLoopElements;
        private decimal _maxStandbyCurrent;
        private decimal _maxAlarmCurrent;
        private decimal _rFet;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClassicLoopDataProvider"/> class.
        /// </summary>
        /// <param name="modelHelper">The model helper.</param>
        public ClassicLoopDataProvider(IModelHelper modelHelper)
        {
            ArgumentChecker.ThrowIfNullFast(modelHelper);

            _classicLoopLimitationsAttributeId = modelHelper.GetAttributeId(FireModelDefinitions.ClassicLoopLimitationsAttribute);

            _maxLoopElements = InitialValue;
            _maxStandbyCurrent = InitialValue;
            _maxAlarmCurrent = InitialValue;
            _rFet = InitialValue;
        }

        /// <summary>
        /// Gets the MaxLoopElements
        /// </summary>
        /// <param name="loop">The loop node.</param>
        /// <returns>Max amount of loop elements.</returns>
        public int GetMaxLoopElements(Node loop)
        {
            // Limits are read once from the first loop passed in and then kept, so later calls
            // with another loop get the same values.
            if (_maxLoopElements == InitialValue)
            {
                GetClassicLoopLimitations(loop);
            }

            return _maxLoopElements;
        }

        /// <summary>
        /// Gets the MaxStandbyCurrent
        /// </summary>
        /// <param name="loop">The loop node.</param>
        /// <returns>Max stanby current from the limitations attribute.</returns>
        public decimal GetMaxStandbyCurrent(Node loop)
        {
            if (_maxStandbyCurrent == InitialValue)
            {
                GetClassicLoopLimitations(loop);
            }

            return _maxStandbyCurrent;
        }

        /// <summary>
        /// Gets the MaxAlarmCurrent
        /// </summary>
        /// <param name="loop">The loop node.</param>
        /// <returns>Max alarm current from the limitations attribute.</returns>
        public decimal GetMaxAlarmCurrent(Node loop)
        {
            if (_maxAlarmCurrent == InitialValue)
            {
                GetClassicLoopLimitations(loop);
            }

            return _maxAlarmCurrent;
        }

        /// <summary>
        /// Gets the RFet
        /// </summary>
        /// <param name="loop">The loop node.</param>
        /// <returns>r FET from the limitations attribute.</returns>
        public decimal GetrFet(Node loop)
        {
            if (_rFet == InitialValue)
            {
                GetClassicLoopLimitations(loop);
            }

            return _rFet;
        }

        /// <summary>
        /// If the loop product has no limitations attribute nothing is set, and every getter tries
        /// again on the next call.
        /// </summary>
        private void GetClassicLoopLimitations(Node loop)
        {
            int index = DefaultValue;
            if (loop.ProductInfo.Attributes.TryGet(_classicLoopLimitationsAttributeId, out string limitations))
            {
                // Expected field order is max loop elements, max standby current, max alarm
                // current, rFET; missing trailing fields become 0.
                var splitLimits = limitations.Split(';');
                // Convert.ToInt16 throws on text that is not a number or is outside the Int16
                // range.
                _maxLoopElements = splitLimits.Count() <= index ? DefaultValue : Convert.ToInt16(splitLimits[index]);
                _maxStandbyCurrent = GetValue(splitLimits, ++index);
                _maxAlarmCurrent = GetValue(splitLimits, ++index);
                _rFet = GetValue(splitLimits, ++index);
            }
        }

        private decimal GetValue(string[] splitLimits, int index)
        {
            // Invariant culture, so decimals in the attribute must use a dot separator whatever
            // the UI culture.
            return splitLimits.Count() <= index ? decimal.Zero : Convert.ToDecimal(splitLimits[index], System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
