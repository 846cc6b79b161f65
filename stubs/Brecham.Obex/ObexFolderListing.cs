using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Brecham.Obex.Objects
{
    /// <summary>
    /// The files of an x-obex/folder-listing document. Folder and parent-folder elements are skipped.
    /// </summary>
    public class ObexFolderListing
    {
        public IList<ObexFileItem> Files { get; private set; }

        internal ObexFolderListing(byte[] xml)
        {
            Files = new List<ObexFileItem>();
            // Some devices pad the object with zero bytes, which the XML reader would reject.
            int length = xml.Length;
            while (length > 0 && xml[length - 1] == 0)
                length--;
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            using (XmlReader reader = XmlReader.Create(new MemoryStream(xml, 0, length), settings))
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "file")
                    {
                        string name = reader.GetAttribute("name");
                        if (name != null)
                            Files.Add(new ObexFileItem(name));
                    }
                }
            }
        }
    }

    public class ObexFileItem
    {
        public string Name { get; private set; }

        internal ObexFileItem(string name)
        {
            Name = name;
        }
    }
}
