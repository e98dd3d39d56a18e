/*
 * View-model for one named, typed item with a match condition, validated as it is edited. Setting
 * Name records an error when it is blank, and setting Value or OnvifDataType re-runs ValidateValue
 * against the current type. The ISimpleItem constructor copies its values into the original fields
 * so that IsDirty can report edits. Clone copies the current values into a fresh item whose
 * original fields stay at their defaults.
 */
using System.Collections.Generic;
using Ixdalin.Frontend.Framework.Wpf;
using Ixdalin.OnvifCameraEventDriverTool.Properties;
using Ixdalin.RcpProxy.Events;

namespace Ixdalin.OnvifCameraEventDriverTool.Models
{
    public class SimpleOnvifItem : NotifyDataErrorInfoBase
    {
        /// <summary>
        /// Snapshot compared by IsDirty; only the ISimpleItem constructor fills it.
        /// </summary>
        private string originalName;
        private string originalValue;
        private OnvifDataType originalType;
        private EventMatch originalMatchCondition;

        private string value;
        private string name;

        private OnvifDataType onvifDataType;
        private bool isSelected;

        public SimpleOnvifItem()
        {
            // Fields are assigned directly, bypassing the setters, so a new empty item starts with
            // no errors even though an empty Text value would fail ValidateValue.
            onvifDataType = OnvifDataType.Text;
            name = string.Empty;
            value = string.Empty;
            MatchCondition = EventMatch.Any;
        }

        public SimpleOnvifItem(ISimpleItem src)
        {
            // Assigning through the properties runs validation, so bad source data shows errors at
            // once.
            originalName = Name = src.Name;
            originalType = OnvifDataType = src.Type;
            originalValue = Value = src.Value;
            originalMatchCondition = MatchCondition = src.MatchCondition;
        }

        public SimpleOnvifItem Clone()
        {
            return new SimpleOnvifItem()
            {
                Name = this.Name,
                Value = this.Value,
                OnvifDataType = this.OnvifDataType,
                MatchCondition = this.MatchCondition
            };
        }

        public string Name
        {
            get => name;
            set
            {
                SetProperty(ref name, value);
                if (string.IsNullOrWhiteSpace(name))
                {
                    this.AddErrors(nameof(Name), new List<string> { Resources.EmptySource });
                }
                else
                {
                    this.RemoveErrors(nameof(Name));
                }
            }
        }

        public string Value
        {
            get => value;
            set
            {
                SetProperty(ref this.value, value);
                ValidateValue();
            }
        }

        public OnvifDataType OnvifDataType
        {
            get => onvifDataType;
            set
            {
                SetProperty(ref onvifDataType, value);
                ValidateValue();
            }
        }

        public EventMatch MatchCondition { get; set; }

        public bool IsSelected
        {
            get => isSelected;
            set => SetProperty(ref isSelected, value);
        }

        public bool IsDirty => Name != originalName || Value != originalValue || OnvifDataType != originalType || MatchCondition != originalMatchCondition;

        private void ValidateValue()
        {
            bool valid = false;
            // A variable name passes for every type. Otherwise the type decides: Boolean accepts
            // "1", "0" or any casing of "true"/"false"; Integer needs a uint, so "-1" or
            // "4294967296" fails; Text only needs a non-whitespace value. Any other OnvifDataType
            // leaves valid false.
            if (value.IsVariableName())
            {
                valid = true; // variable value, cannot be validated. This name is handled while creating the emf xdoc
            }
            else
            {
                switch (OnvifDataType)
                {
                    case OnvifDataType.Boolean:
                        if (value != null && (value.Equals("1", System.StringComparison.OrdinalIgnoreCase) || value.Equals("0", System.StringComparison.OrdinalIgnoreCase)))
                        {
                            valid = true;
                            break;
                        }

                        valid = bool.TryParse(value, out _);
                        break;

                    case OnvifDataType.Integer:
                        valid = uint.TryParse(value, out _);
                        break;

                    case OnvifDataType.Text:
                        valid = !string.IsNullOrWhiteSpace(value);
                        break;
                }
            }

            if (!valid)
            {
                this.AddErrors(nameof(Value), new List<string> { Resources.InvalidTypeValue });
            }
            else
            {
                this.RemoveErrors(nameof(Value));
            }
        }
    }
}
