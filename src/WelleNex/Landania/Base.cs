/*
 * Maps objects to and from XML by reflection, using XMLNameAttribute on a class and on its public
 * properties. FromXML creates a T, finds elements named by each property's attribute and converts
 * their text to the property type. For properties marked complex, it calls a static FromXML on the
 * property type, or on the element type for arrays. ToXML builds a document whose root is named by
 * the class attribute. It adds one element per simple property, and for complex properties it adds
 * the first node of each array element's own ToXML document.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace WelleNex.Landania
{
    public class Base<T>
        where T : new ()
    {
        /// <summary>
        /// These flags let InvokeMember call a public static FromXML or ToXML that is declared on
        /// the named type or inherited from a base class such as Base&lt;T&gt;.
        /// </summary>
        private const BindingFlags invokeFlags = BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;

        public static T FromXML(XElement node)
        {
            T obj = new T();

            PropertyInfo[] PropertyInfos = obj.GetType().GetProperties();
            foreach (PropertyInfo pinfo in PropertyInfos)
            {
                // First throws when a property has no XMLNameAttribute, so every public property
                // of T must carry one.
                XMLNameAttribute atr = (pinfo.GetCustomAttributes(typeof(XMLNameAttribute), false).OfType<XMLNameAttribute>()).First();
                Console.WriteLine(atr.Name);
                // Descendants searches the whole subtree, not only the direct children, so a
                // matching element nested deeper also counts. Non-array properties use the first
                // match in document order.
                var arrayBuild = node.Descendants(atr.Name);
                if (arrayBuild.Any())
                {
                    var targetNode = arrayBuild.First();

                    object val = null;

                    if (atr.IsComplex)
                    {

                        if (pinfo.PropertyType.IsArray)
                        {
                            var elementType = pinfo.PropertyType.GetElementType();

                            // The array length equals the number of matching descendants. For
                            // example, three matching elements give a three-element array, and
                            // each slot is filled by the element type's FromXML.
                            var array = Array.CreateInstance(elementType, arrayBuild.Count());
                            int i = 0;
                            foreach (XElement searchNode in arrayBuild)
                            {
                                array.SetValue(elementType.InvokeMember("FromXML", invokeFlags, null, null, new object[] { searchNode }), i);
                                i++;
                            }
                            val = array;
                        }
                        else
                        {
                            val = pinfo.PropertyType.InvokeMember("FromXML", invokeFlags, null, null, new object[] { targetNode });

                        }
                    }
                    else
                    {
                        val = targetNode.Value;
                        if (pinfo.PropertyType.IsEnum)
                        {
                            // An empty enum element is skipped, which leaves the property at the
                            // value it had after new T().
                            if (val.ToString().Length == 0)
                                continue;
                            val = Enum.Parse(pinfo.PropertyType, val.ToString());
                            
                        }
                        else
                        {
                            // Convert.ChangeType parses the element text into the property type,
                            // for example "42" into an int. It throws when the text is not a valid
                            // value for that type.
                            val = Convert.ChangeType(val, pinfo.PropertyType);
                        }
                    }
                    pinfo.SetValue(obj, val, null);
                }
            }
            return obj;
        }

        public static XDocument ToXML(Base<T> obj)
        {
            PropertyInfo[] PropertyInfos = obj.GetType().GetProperties();
            // The root element name comes from the attribute on the object's runtime class, and
            // First throws if that class has no attribute.
            string rootName = ((obj.GetType().GetCustomAttributes(typeof(XMLNameAttribute), false).OfType<XMLNameAttribute>()).First()).Name;

            XDocument doc = new XDocument();
            XElement root = new XElement(rootName);
            doc.Add(root);

            foreach (PropertyInfo pinfo in PropertyInfos)
            {
                XMLNameAttribute atr = (pinfo.GetCustomAttributes(typeof(XMLNameAttribute), false).OfType<XMLNameAttribute>()).First();
                // A complex property is read as an array, and the element type's static ToXML is
                // called for each item. The first node of each returned document is then added
                // under the root.
                if (atr.IsComplex)
                {
                    Array array = pinfo.GetValue(obj, null) as Array;
                    Type elementType = pinfo.PropertyType.GetElementType();

                    foreach (object element in array)
                    {
                        object axVal = elementType.InvokeMember("ToXML", invokeFlags, null, obj, new object[] { element });
                        root.Add((axVal as XDocument).FirstNode);
                    }

                }
                else
                {
                    // A simple property becomes an element whose content is the property value's
                    // text form.
                    root.Add(new XElement(atr.Name, pinfo.GetValue(obj, null)));
                }


            }
            return doc;
        }

        public XDocument ToXML()
        {
            // Passes this instance to the static serializer.
            return ToXML(this);
        }
    }
    
    /// <summary>
    /// Custom attribute to mark an object property or class as XML serializible
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public class XMLNameAttribute : Attribute
    {
        public XMLNameAttribute(string name, bool isComplex = false)
        {
            Name = name;
            IsComplex = isComplex;
        }
        /// <summary>
        /// XML Name of the object or property
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// True if this is a class with properties marked by this attribute
        /// </summary>
        public bool IsComplex { get; private set; }
    }
}
