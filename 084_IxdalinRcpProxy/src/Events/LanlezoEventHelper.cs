/*
 * Reads metadata attached as attributes to individual LanlezoEventId members. It uses reflection
 * to fetch the enum field whose name is the value's ToString and takes the first matching
 * attribute. Missing metadata is handled per kind: the display name falls back to the member name,
 * the variable name to an empty string and edit permission to true. Device type and event type
 * throw instead. The six $-prefixed string constants are the only values IsVariableName accepts.
 */
using System;
using System.Linq;
using System.ComponentModel;

namespace Ixdalin.RcpProxy.Events
{
    /// <summary>
    /// Reads per-event metadata from attributes on the LanlezoEventId members.
    /// </summary>
    public static class LanlezoEventHelper
    {
        public const string VideoSourceToken = "$VIDEOSOURCETOKEN";
        public const string VideoSourceConfigurationToken = "$VIDEOSOURCECONFIGURATIONTOKEN";

        public const string AudioSourceToken = "$AUDIOSOURCETOKEN";
        public const string AudioSourceConfigurationToken = "$AUDIOSOURCECONFIGURATIONTOKEN";

        public const string InputSourceToken = "$INPUTSOURCETOKEN";

        public const string RelaySourceToken = "$RELAYSOURCETOKEN";

        public static string GetEventName(LanlezoEventId lanlezoEventId)
        {
            // The value must be a single named member, because the field is looked up by the text
            // ToString returns.
            var descriptions = ((DescriptionAttribute[])lanlezoEventId
                .GetType()
                .GetField(lanlezoEventId.ToString())
                .GetCustomAttributes(typeof(DescriptionAttribute), false));

            if (descriptions != null && descriptions.Any())
            {
                return descriptions.First().Description;
            }

            return lanlezoEventId.ToString();
        }

        public static string GetVariableName(this LanlezoEventId lanlezoEventId)
        {
            var variableNames = ((VariableNameAttribute[])lanlezoEventId
                .GetType()
                .GetField(lanlezoEventId.ToString())
                .GetCustomAttributes(typeof(VariableNameAttribute), false));

            if (variableNames != null && variableNames.Any())
            {
                return variableNames.First().VariableName;
            }

            return string.Empty;
        }

        public static DeviceType GetDeviceType(this LanlezoEventId lanlezoEventId)
        {
            var deviceTypes = ((DeviceTypeAttribute[])lanlezoEventId
                .GetType()
                .GetField(lanlezoEventId.ToString())
                .GetCustomAttributes(typeof(DeviceTypeAttribute), false));

            if (deviceTypes != null && deviceTypes.Any())
            {
                return deviceTypes.First().DeviceType;
            }

            // Unlike the name lookups there is no fallback, so every member passed here needs a
            // DeviceTypeAttribute.
            throw new InvalidOperationException($"The Device type attribute missing for the enum '{lanlezoEventId}'.");
        }

        public static EventType GetEventType(this LanlezoEventId lanlezoEventId)
        {
            var deviceTypes = ((EventTypeAttribute[])lanlezoEventId
                .GetType()
                .GetField(lanlezoEventId.ToString())
                .GetCustomAttributes(typeof(EventTypeAttribute), false));

            if (deviceTypes != null && deviceTypes.Any())
            {
                return deviceTypes.First().EventType;
            }

            // Same rule for EventTypeAttribute: a member without one makes this throw.
            throw new InvalidOperationException($"The Event type attribute missing for the enum '{lanlezoEventId}'.");
        }

        public static bool IsEditAllowed(LanlezoEventId lanlezoEventId)
        {
            var allowEdits = ((AllowEditAttribute[])lanlezoEventId
                .GetType()
                .GetField(lanlezoEventId.ToString())
                .GetCustomAttributes(typeof(AllowEditAttribute), false));
 
            if (allowEdits != null && allowEdits.Any())
            {
                return allowEdits.First().AllowEdit;
            }

            // Members without an AllowEditAttribute count as editable.
            return true;
 
        }
        /// <summary>
        /// Returns whether the given string is a variable name
        /// </summary>
        public static bool IsVariableName(this string value)
        {
            // Exact, case-sensitive comparison against the six tokens; null or any other text
            // returns false.
            return value == VideoSourceToken || 
                   value == VideoSourceConfigurationToken || 
                   value == AudioSourceToken || 
                   value == AudioSourceConfigurationToken || 
                   value == InputSourceToken || 
                   value == RelaySourceToken;
        }
        
    }
}
