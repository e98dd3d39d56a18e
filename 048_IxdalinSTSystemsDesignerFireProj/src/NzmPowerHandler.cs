using System;

using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Power handler for NZM alarm relay module.
    /// </summary>
    internal class NzmPowerHandler : IPowerHandler, IRuntimeChangePropertyObserver
    {
        /// <summary>
        /// The maximum rail current
        /// </summary>
        private static readonly decimal MaxRailCurrent = 500;

        /// <summary>
        /// The data
        /// </summary>
        private readonly PowerSchemeDataService _data;

        /// <summary>
        /// The calculator
        /// </summary>
        private readonly PowerSchemeCalculator _calculator;

        /// <summary>
        /// The helper
        /// </summary>
        private readonly IModelHelper _helper;

        /// <summary>
        /// The model error register
        /// </summary>
        private readonly IModelErrorRegister _modelErrorRegister;

        /// <summary>
        /// The maximum alarm current
        /// </summary>
        private readonly int _maxAlarmCurrent;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">The data service.</param>
        /// <param name="calculator">The calculator.</param>
        /// <param name="helper">The helper.</param>
        /// <param name="changeController">The change controller.</param>
        /// <param name="modelErrorRegister">The model error register.</param>
        public NzmPowerHandler(
            PowerSchemeDataService data,
            PowerSchemeCalculator calculator,
            IModelHelper helper,
            IRuntimeChangeController changeController,
            IModelErrorRegister modelErrorRegister)
        {
            // Only the change controller is checked, because it is used right away for the
            // subscription; the other dependencies are stored unchecked.
            ArgumentChecker.ThrowIfNullFast(changeController);
        
            this._data = data;
            this._calculator = calculator;
            this._helper = helper;
            this._modelErrorRegister = modelErrorRegister;
            this._maxAlarmCurrent = this._helper.GetAttributeId(FireModelDefinitions.MaxAlarmCurrentAttribute);

            changeController.SubscribePropertyChanged(
                FireModelDefinitions.AuxPowerSourceProperty,
                this);
        }

        /// <summary>   
        /// Calculate current and voltage value when AuxLine  added to interface module.   
        /// </summary>   
        /// <param name="node">New added Node object.</param>   
        /// <param name="interfaceInfo">InterfaceInfo information for both parent and child node.</param>   
        /// <param name="upNode">Upper node to current node of property bags.</param>   
        /// <param name="data">Current data value of current node object.</param>   
        /// <returns>The updated PowerSchemeCurrentData value.</returns>

        public PowerSchemeCurrentData Add(Node node, InterfaceInfo interfaceInfo, Node upNode, PowerSchemeCurrent data)
        {
            return this.Calculate(node);
        }

        /// <summary>   
        /// Calculate current and voltage value for the interface module node.   
        /// </summary>   
        /// <param name="node">Node object for which current is to be calculated.</param>   
        /// <returns>The calculated PowerSchemeCurrentData value.</returns>

        public PowerSchemeCurrentData Calculate(Node node)
        {
            _modelErrorRegister.Unregister(node, nameof(NzmPowerHandler));
            var lines = _helper.GetScopedChildren(node);

            decimal maxCurrent = MaxRailCurrent;
          
            // The fixed rail limit of 500 applies only when the aux source is the rail; any other
            // source uses the product's alarm attribute, which defaults to 0 when missing.
            if (node.PropertyBag.GetProperty<string>(FireModelDefinitions.AuxPowerSourceProperty) != FireModelDefinitions.AuxPowerRail)
            {
                maxCurrent = this._helper.GetAttributeWithFallback(node.ProductInfo, this._maxAlarmCurrent, 0m);
            }

            decimal maxCurrentExceeded = 0;
            PowerSchemeCurrent input = PowerSchemeCurrent.Zero;

            lines.ForEach(
                line =>
                    {
                        PowerSchemeCurrent currentForOutput = this._calculator.GetOutputCurrent(line).PrimaryLine;
                        // The running total of the lines is checked against the limit; the last
                        // total that exceeds it is reported.
                        if (input.Alarm + currentForOutput.Alarm > maxCurrent)
                        {
                            maxCurrentExceeded = input.Alarm + currentForOutput.Alarm;
                        }

                        //Add up output currents for each node from line
                        input += currentForOutput;
                    });

            // 0 marks "no excess"; this holds because an alarm above a non-negative limit is
            // always positive.
            if (maxCurrentExceeded != 0)
            {
                //register error if the alarm current exceeds the maximum current
                this._modelErrorRegister.Register(
                    node,
                    null,
                    nameof(NzmPowerHandler),
                    string.Format(Resources.TotalAlarmCurrentExceeded, maxCurrentExceeded, maxCurrent),
                    ErrorTypes.Configuration | ErrorTypes.Error);
            }

            var nodeCurrentData = this._calculator.GetProductCurrent(node);
            // The module's own currents scale with its count, while the line currents are added
            // once.
            return new PowerSchemeCurrentData(nodeCurrentData.PrimaryLine * node.Count, (nodeCurrentData.AuxLine * node.Count) + input);
        }

        /// <summary>  
        /// Calculate changes about current and voltage.  
        /// </summary>  
        /// <param name="change">The property change.</param>  
        /// <param name="context">The property SearchContext of property changed.</param>  
        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);

            // Property changes of nodes served by other handlers are ignored; the identity check
            // requires this exact instance to be registered as the handler.
            if (this._data.GetProductInfo(change.Node.ProductInfo).Handler == this)
            {
                // Refresh related node to refresh power calculation.
                var node = change.Node;
                // The result is pushed to the calculator, because nothing else consumes the return
                // value of a property change.
                this._calculator.CurrentChanged(node, this.Calculate(node));
            }
        }
    }
}
