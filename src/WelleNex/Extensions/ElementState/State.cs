/*
 * Root type of the element state that Persistency reads and writes, mapped to a state element with
 * element children.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace WelleNex.Extensions.ElementState
{
    [XmlRoot("state")]
    public class State
    {
        [XmlElement("element")]
        public readonly List<Element> Elements = new List<Element>();
    }
}
