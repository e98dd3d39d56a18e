using System.Xml.Serialization;

namespace Ixdalin.OnvifCameraEventDriverTool.Models
{
    /// <summary>
    /// The device part of an EMF (event mapping) file: the manufacturer and the models the mapping
    /// is meant for. ManufacturerDefault marks a mapping for every model of the manufacturer.
    /// </summary>
    [System.Serializable]
    [XmlType(AnonymousType = true)]
    public class OnvifDevice
    {
        [XmlElement("Model")]
        public DeviceModel[] Model { get; set; }

        [XmlAttribute]
        public string Manufacturer { get; set; }

        [XmlAttribute]
        public string ModelsShortName { get; set; }

        [XmlAttribute]
        public bool ManufacturerDefault { get; set; }

        [XmlIgnore]
        public bool ManufacturerDefaultSpecified { get; set; }
    }

    /// <summary>
    /// One device model of an EMF file.
    /// </summary>
    [System.Serializable]
    [XmlType(AnonymousType = true)]
    public class DeviceModel
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Firmware { get; set; }
    }
}
