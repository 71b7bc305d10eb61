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
            string Path = System.IO.Path.GetTempFileName();
            File.WriteAllText(Path, Xml);
            return Path;
        }

        [Fact]
        public void GetMyDataReturnsTheProperties()
        {
            string Path = WriteFile("<mydata key=\"path\">\n\t<property key=\"Title\" value=\"value\" />\n\t<property key=\"Owner\" value=\"me\" />\n</mydata>");

            Dictionary<string, string> MyData = (Dictionary<string, string>)StaticXml.GetMyData(Path);

            Assert.Equal(new Dictionary<string, string> { { "Title", "value" }, { "Owner", "me" } }, MyData);
        }

        [Fact]
        public void GetMyDataRejectsAnotherRootAndAMissingFile()
        {
            Assert.Throws<XmlException>(() => StaticXml.GetMyData(WriteFile("<other />")));
            Assert.Null(StaticXml.GetMyData(WriteFile("") + ".missing"));
        }
    }
}
