/*
 * Wraps an array of XML elements so documents can be read and built with dynamic member, index and
 * method syntax. The first element is the target of most operations, while the array length
 * supplies Count and the range for integer indexing. Load strips namespaces from every element so
 * that member names match plain local names. It then nests the root under a new "Document"
 * element, so the root itself is reached as a member. Each member lookup returns a fresh wrapper
 * over all matching child elements.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
namespace LearningMahesh.DynamicIOStream.Xml
{
    public class DynamicXmlStream : DynamicObject
    {
        private readonly XElement[] elements;

        private DynamicXmlStream(params XElement[] elements)
        {
            this.elements = elements;
        }

        public static dynamic Load(Stream stream, LoadOptions options)
        {
            var root = XElement.Load(stream, options);
            foreach (var element in root.DescendantsAndSelf())
            {
                // Dropping the namespace and its xmlns attributes lets a member such as Books
                // match the element whatever namespace it was declared in.
                element.Name = element.Name.LocalName;
                element.Attributes().Where(attribute => attribute.IsNamespaceDeclaration).Remove();
            }
            // For a root element <Books>, callers reach it as doc.Books.
            return new DynamicXmlStream(new XElement("Document", root));
        }

        public static dynamic Create(string name) => new DynamicXmlStream(new XElement(name));

        public IEnumerable<dynamic> AsDynamicEnumerable() => elements.Select(element => new DynamicXmlStream(element));

        public void Save(string fileName) => elements[0].Save(fileName);

        public override string ToString() => elements[0].ToString();

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            // "Value" and "Count" are caught first, so child elements with those names can't be
            // reached as members. A name with no matching children gives an empty wrapper, whose
            // Count is 0 and whose first-element operations throw.
            result = binder.Name switch
            {
                "Value" => elements[0].Value,
                "Count" => elements.Length,
                _ => new DynamicXmlStream(elements[0].Elements(binder.Name).ToArray())
            };
            return true;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            // SetElementValue adds or replaces the named child, and a null value removes it.
            elements[0].SetElementValue(binder.Name, value);
            return true;
        }

        public override bool TryGetIndex(GetIndexBinder binder, object[] indexes, out object result)
        {
            // An int picks one matched element, and a string reads an attribute of the first one;
            // the string cast yields null when the attribute is missing.
            result = indexes[0] is int index ? new DynamicXmlStream(elements[index]) : (string)elements[0].Attribute((string)indexes[0]);
            return true;
        }

        public override bool TrySetIndex(SetIndexBinder binder, object[] indexes, object value)
        {
            // A null value removes the attribute.
            elements[0].SetAttributeValue((string)indexes[0], value);
            return true;
        }

        public override bool TryConvert(ConvertBinder binder, out object result)
        {
            result = elements[0];
            return binder.Type == typeof(XElement);
        }

        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            // Any other method call is sent by reflection to the first XElement, so
            // doc.Books.Add(x) runs XElement.Add.
            result = typeof(XElement).InvokeMember(binder.Name, BindingFlags.InvokeMethod, null, elements[0], args);
            return true;
        }
    }
}
