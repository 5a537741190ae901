/*
 * Wraps a value of T so that XmlSerializer stores it under its runtime type rather than the
 * declared T. WriteXml records the assembly-qualified runtime type in a "type" attribute on the
 * enclosing element and serializes the value inside it. ReadXml resolves that attribute back to a
 * Type and deserializes the inner element with a serializer built for that type. Implicit
 * conversions in both directions let a NodeSerializer<T> stand wherever a T is used, and both map
 * null to null.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Reflection;

namespace PluginInterface
{
    public class NodeSerializer<T> : IXmlSerializable
    {
        private T _node;

        public NodeSerializer()
        {
        }

        public NodeSerializer(T node)
        {
            _node = node;
        }

        public T Node
        {
            get { return _node; }
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Tries Type.GetType case-insensitively first. It then compares the exact
        /// assembly-qualified name against every exported type of every assembly loaded in the
        /// AppDomain, and returns null when nothing matches.
        /// </summary>
        private Type GetType(String typeName)
        {

            Type t = Type.GetType(typeName, false, true);
            if (t != null)
                return t;

            // Search for the type in all the loaded assemblies of the current AppDomain.
            Assembly[] loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly a in loadedAssemblies)
            {
                Type[] types = a.GetExportedTypes();
                foreach (Type type in types)
                {
                    if (type.AssemblyQualifiedName == typeName)
                        return type;
                }
            }
            return null;
        }

        /// <summary>
        /// Public lookup by full name, not assembly-qualified name, that loads and scans the entry
        /// assembly's referenced assemblies; ReadXml does not use it.
        /// </summary>
        public Type GetType(String name, Boolean throwOnError, Boolean ignoreCase)
        {
            Type t = Type.GetType(name, false, ignoreCase);
            if (t != null)
                return t;

            // Search for the type in all the referenced assemblies.
            AssemblyName[] referencedAssemblies = Assembly.GetEntryAssembly().GetReferencedAssemblies();
            foreach (AssemblyName an in referencedAssemblies)
            {
                Assembly a = Assembly.Load(an);
                Type[] types = a.GetExportedTypes();
                foreach (Type type in types)
                {
                    if (type.FullName == name)
                        return type;
                }
            }

            // The type still wasn't found, throw an exception if desired.
            if (throwOnError)
                throw new ArgumentException();
            return null;
        }

        /// <summary>
        /// Expects the "type" attribute that WriteXml writes. A type that cannot be resolved, or
        /// that is not a T, throws before anything is read.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            Type nodeType = GetType(reader.GetAttribute("type"));
            if (!typeof(T).IsAssignableFrom(nodeType))
                throw new InvalidOperationException("The type attribute does not name a " + typeof(T).FullName + ".");

            // Steps past the wrapper element so the reader sits on the serialized value; the
            // matching ReadEndElement then consumes the wrapper's end tag.
            reader.ReadStartElement();

            _node = (T)new XmlSerializer(nodeType).Deserialize(reader);

            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("type", _node.GetType().AssemblyQualifiedName);

            new XmlSerializer(_node.GetType()).Serialize(writer, _node);
        }

        public static implicit operator NodeSerializer<T>(T node)
        {
            if (node != null)
                return new NodeSerializer<T>(node);

            return null;
        }

        public static implicit operator T(NodeSerializer<T> serializer)
        {
            if (serializer != null)
                return serializer._node;

            return default(T);
        }
    }
}
