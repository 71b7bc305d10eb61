/*
 * Tests StaticXml.GetMyData, which reads the key and value attributes of property elements from an
 * XML file in a given directory.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Xunit;

namespace Sex.Tests
{
    public class StaticXmlTests
    {
        private static string WriteFile(string Xml)
        {
            // The temp file name plus ".info" gives a fresh directory path for each call.
            string Directory = Path.GetTempFileName() + ".info";
            System.IO.Directory.CreateDirectory(Directory);
            File.WriteAllText(Path.Combine(Directory, "mydata.xml"), Xml);
            return Directory;
        }

        [Fact]
        public void GetMyDataReturnsTheProperties()
        {
            string Directory = WriteFile("<mydata key=\"path\">\n\t<property key=\"Title\" value=\"value\" />\n\t<property key=\"Owner\" value=\"me\" />\n</mydata>");

            // The result is cast, so this test also requires a Dictionary to be returned.
            Dictionary<string, string> MyData = (Dictionary<string, string>)StaticXml.GetMyData(Directory, "mydata.xml");

            Assert.Equal(new Dictionary<string, string> { { "Title", "value" }, { "Owner", "me" } }, MyData);
        }

        [Fact]
        public void GetMyDataRejectsAnotherRootAndAMissingFile()
        {
            // A root element other than mydata raises XmlException.
            Assert.Throws<XmlException>(() => StaticXml.GetMyData(WriteFile("<other />"), "mydata.xml"));
            // A file name absent from the directory yields null rather than an exception.
            Assert.Null(StaticXml.GetMyData(WriteFile(""), "missing.xml"));
        }
    }
}
