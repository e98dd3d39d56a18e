using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Ixdalin.OnvifCameraEventDriverTool.Models
{
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(IncludeInSchema = false)]
    public enum SimpleItemTypeName
    {

        /// <remarks/>
        Data,

        /// <remarks/>
        Key,

        /// <remarks/>
        Source,
    }
}
