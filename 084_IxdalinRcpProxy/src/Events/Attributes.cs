/*
 * Declares two attributes that each carry one value, a variable name string or an EventType, and
 * compare equal when that value matches.
 */
namespace Ixdalin.RcpProxy.Events
{
    internal class VariableNameAttribute : System.Attribute
    {
        public VariableNameAttribute(string variableName)
        {
            VariableName = variableName;
        }

        public string VariableName { get; }

        /// <summary>
        /// Equality is by value, so two separate instances holding the same name are equal; null or
        /// any other attribute type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as VariableNameAttribute;
            return other != null && VariableName == other.VariableName;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    internal class EventTypeAttribute : System.Attribute
    {
        public EventTypeAttribute(EventType eventType)
        {
            EventType = eventType;
        }

        public EventType EventType { get; }

        public override bool Equals(object obj)
        {
            var other = obj as EventTypeAttribute;
            return other != null && EventType == other.EventType;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
