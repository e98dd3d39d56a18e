using System.Xml.Serialization;
using Ixdalin.RcpProxy.Events;

namespace Ixdalin.OnvifCameraEventDriverTool.Models
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlInclude(typeof(TriggerType))]
    public class ConditionType
    {
        /// <remarks/>
        [XmlElement("Data", typeof(SimpleItemType))]
        [XmlElement("Key", typeof(SimpleItemType))]
        [XmlElement("Source", typeof(SimpleItemType))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public SimpleItemType[] Items { get; set; }

        /// <remarks/>
        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public SimpleItemTypeName[] ItemsElementName { get; set; }

        /// <remarks/>
        [XmlAttribute()]
        public EventMatch Match { get; set; }
    }
}
