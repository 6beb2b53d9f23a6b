using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Valnoria.Utils.XMLUtils
{
    /// <summary>
    /// Reads and writes the option, configuration and mapping files: an object of the given type
    /// is stored as the XML that XmlSerializer makes of it.
    /// </summary>
    public class SGTXmlSerializer
    {
        public SGTXmlSerializer()
        {
        }

        /// <summary>
        /// Reads the file into an object of the given type. A missing or unreadable file gives
        /// null, so the callers can fall back to their defaults.
        /// </summary>
        public static object DeserializeXML(string fileName, Type type)
        {
            string path = LocalPath(fileName);
            if (!File.Exists(path))
                return null;
            try
            {
                XmlSerializer serializer = new XmlSerializer(type);
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    return serializer.Deserialize(stream);
                }
            }
            catch (InvalidOperationException)
            {
                return null;
            }
            catch (IOException)
            {
                return null;
            }
        }

        /// <summary>
        /// Writes the object to the file as XML, replacing the file.
        /// </summary>
        public static void SerializeAsXML(string fileName, Type type, object obj)
        {
            SerializeAsXML(fileName, type, obj, true);
        }

        /// <summary>
        /// Writes the object to the file as XML, replacing the file; without namespaces the root
        /// element carries no xsi and xsd declarations.
        /// </summary>
        public static void SerializeAsXML(string fileName, Type type, object obj, bool withNamespaces)
        {
            XmlSerializer serializer = new XmlSerializer(type);
            using (StreamWriter writer = new StreamWriter(LocalPath(fileName), false))
            {
                if (withNamespaces)
                {
                    serializer.Serialize(writer, obj);
                }
                else
                {
                    XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                    ns.Add("", "");
                    serializer.Serialize(writer, obj, ns);
                }
            }
        }

        /// <summary>
        /// The callers build their paths with backslashes; elsewhere than on Windows these become
        /// the local separator.
        /// </summary>
        private static string LocalPath(string fileName)
        {
            if (Path.DirectorySeparatorChar != '\\')
                return fileName.Replace('\\', Path.DirectorySeparatorChar);
            return fileName;
        }
    }
}
