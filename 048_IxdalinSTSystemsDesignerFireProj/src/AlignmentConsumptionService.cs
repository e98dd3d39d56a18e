/*
 * Keeps a node's power scheme current override in line with its alignment mode, using per-product
 * inrush currents that are parsed once from a product attribute at construction. On each change of
 * the alignment mode property, the old mode's inrush share is swapped for the new one, or the
 * override is rebuilt from the product's base current data.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class AlignmentConsumptionService : IRuntimeService, IRuntimeChangePropertyObserver
	{
		private const char AlignmentsSeparator = ';';
		private const char ConsumptionSeparator = '/';

		private readonly PowerSchemeDataService _powerData;
		private readonly Dictionary<int, AlignmentConsumption[]> _AlignmentConsumptionData;
		public AlignmentConsumptionService(IModelHelper modelHelper, IRuntimeChangeController runtimeChange, PowerSchemeDataService powerData)
		{
			this._powerData = powerData;
			int AlignmentConsumptionAttributeId = modelHelper.GetAttributeId(FireModelDefinitions.AlignmentConsumptionAttribute);
			// Attribute values are mode/value pairs split by ';'. For example, "A/1.5;B/-0.25"
			// yields mode A with inrush 1.5 and mode B with -0.25. Products without the attribute
			// get no entry.
			this._AlignmentConsumptionData = modelHelper.AllProducts.Where(p => p.Attributes.ContainsString(AlignmentConsumptionAttributeId)).ToDictionary(
				p => p.Id,
				p => p.Attributes[AlignmentConsumptionAttributeId].Split(AlignmentsSeparator).Select(f => new AlignmentConsumption(f)).OrderBy(f => f.AlignmentMode).ToArray());

			runtimeChange.SubscribePropertyChanged(FireModelDefinitions.AlignmentModeProperty, this);
		}
		public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
		{
			ArgumentChecker.ThrowIfNullFast(change);
			this.RecalculatePowerOverride(change.Node, (string)change.NewValue, change.Initialization, (string)change.OldValue);
		}
		private void RecalculatePowerOverride(Node node, string option, bool isInitialization, string previousOption = null)
		{
			var consumption = node.PropertyBag.GetProperty<PowerSchemeCurrentData>(FireModelDefinitions.PowerSchemeCurrentOverride);
			// The indexer throws KeyNotFoundException for a product without the attribute, and
			// First throws if no entry matches the mode.
			var allConsumptions = this._AlignmentConsumptionData[node.ProductInfo.Id];
			var newConsumption = this._AlignmentConsumptionData[node.ProductInfo.Id].First(f => f.AlignmentMode == option);
			// Removes only the previous mode's share and adds the new one, so the rest of the
			// existing override is kept. On initialization, or when there is no override yet, it
			// starts again from the base data.
			if (consumption != null && !isInitialization)
			{
				var oldConsumption = allConsumptions.First(f => f.AlignmentMode == previousOption);
				consumption = consumption - this.GetAlignmentPowerSchemeData(oldConsumption) + this.GetAlignmentPowerSchemeData(newConsumption);
			}
			else
			{
				consumption = this._powerData.GetProductInfo(node.ProductInfo).CurrentData + this.GetAlignmentPowerSchemeData(newConsumption);
			}
			node.PropertyBag.SetProperty(FireModelDefinitions.PowerSchemeCurrentOverride, consumption);
		}
		private PowerSchemeCurrentData GetAlignmentPowerSchemeData(AlignmentConsumption alignmentConsumption)
		{
			// Only the inrush slot of the second current carries the mode's value; all other parts
			// are zero.
			return new PowerSchemeCurrentData(PowerSchemeCurrent.Zero, new PowerSchemeCurrent(0, 0, alignmentConsumption.InrushCurrent));
		}
		private class AlignmentConsumption
		{
			public AlignmentConsumption(string attributeValue)
			{
				var values = attributeValue.Split(ConsumptionSeparator).ToArray();
				// A value that fails to parse leaves power at 0. Only a decimal point and a
				// leading sign are accepted, read with the invariant culture.
				decimal.TryParse(values[1], NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture.NumberFormat, out decimal power);
				this.AlignmentMode = values[0];
				this.InrushCurrent = power;
			}
			public string AlignmentMode { get; }
			public decimal InrushCurrent { get; }
		}
	}
}
