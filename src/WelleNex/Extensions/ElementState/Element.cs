using System.Collections.Generic;
using System.Xml.Serialization;

namespace WelleNex.Extensions.ElementState
{
    /// <summary>
    /// Ein Element in der gespeicherten Zustandsdatei.
    /// </summary>
    public class Element
    {
        [XmlAttribute("uid")]
        public string UId { get; set; }

        [XmlElement("property")]
        public List<Property> Properties { get; set; } = new List<Property>();
    }

    /// <summary>
    /// Eine gespeicherte Eigenschaft eines Elements.
    /// </summary>
    public class Property
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("value")]
        public string Value { get; set; }
    }
}
