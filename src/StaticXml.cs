/*
 * Writes and reads a small XML file of property elements, each with key and value attributes,
 * under a mydata root. GetXMLWriter opens the output file, WriteXMLMyData writes a fixed default
 * document through it, and GetMyData reads the properties back into a dictionary.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace Sex
{
    public class StaticXml
    {
        /// <summary>
        /// Returns null when the file exists and Rebuild is false, or when creating the writer
        /// throws, so callers treat null as nothing to write.
        /// </summary>
        static XmlWriter GetXMLWriter(string PathToInfoDirectory, string XMLFileName, bool Rebuild)
        {
            string Path = System.IO.Path.Combine(PathToInfoDirectory, XMLFileName);
            if(!Rebuild)
                if(File.Exists(Path))
                    return null;
            XmlWriterSettings Settings = new XmlWriterSettings();
            Settings.Indent = true;
            Settings.IndentChars = "\t";
            Settings.NewLineChars = "\n";
            Settings.Encoding = Encoding.UTF8;
            try
            {
                return XmlWriter.Create(Path, Settings);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Produces one &lt;property key="..." value="..."/&gt; element, the shape GetMyData reads
        /// back.
        /// </summary>
        static void WriteXMLElement(XmlWriter writer, String Key, String Value)
        {
            writer.WriteStartElement("property");
            writer.WriteAttributeString("key", Key);
            writer.WriteAttributeString("value", Value);
            writer.WriteEndElement();

        }
        /// <summary>
        /// Returns false without writing when GetXMLWriter gives null; otherwise it writes a single
        /// property, Title with value "value". GetMyData does not read the root's key attribute.
        /// </summary>
        static bool WriteXMLMyData(string PathToInfoDirectory, String XMLFileName, Boolean Rebuild)
        {
            XmlWriter Writer = GetXMLWriter(PathToInfoDirectory, XMLFileName, Rebuild);
            if (Writer == null)
                return false;

            Writer.WriteStartElement("mydata");
            Writer.WriteAttributeString("key", "path");
            WriteXMLElement(Writer, "Title", "value");
            Writer.WriteEndElement();
            Writer.Close();
            return true;
        }

        /// <summary>
        /// Returns null if the reader cannot be opened; otherwise returns a
        /// Dictionary&lt;string,string&gt; typed as Object, which callers must cast.
        /// </summary>
        public static Object GetMyData(string PathToInfoDirectory, String XMLFileName)
        {
            XmlReaderSettings Settings = new XmlReaderSettings();
            Settings.IgnoreWhitespace = true;

            XmlReader Reader = null;
            try
            {
                // Joined the way the writer joins them, so the file it wrote is the one read.
                Reader = XmlReader.Create(Path.Combine(PathToInfoDirectory, XMLFileName), Settings);
            }
            catch
            {
                return null;
            }

            using (Reader)
            {
                Reader.MoveToContent();
    
                // Throws XmlException if the root element is not mydata; the file is closed all the same.
                Reader.ReadStartElement("mydata");
                Dictionary<string, string> MyData = new Dictionary<string, string>();
                // Stops at the first element not named property, so a root with none gives an
                // empty dictionary. A repeated key keeps its last value, and a property without a
                // key attribute makes the indexer throw.
                while (Reader.IsStartElement("property"))
                {
                    MyData[Reader.GetAttribute("key")] = Reader.GetAttribute("value");
                    Reader.Skip();
                }
                return MyData;
            }
        }
    }
}
