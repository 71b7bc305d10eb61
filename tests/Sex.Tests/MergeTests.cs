/*
 * Checks that requesting Merge.aspx writes a single sex.aspx combining default.aspx, sex.css and
 * the bodies of the partial class files, and that the merged page then renders. Each test gets its
 * own temporary site from PageHost.Create, so files one test writes never reach the other.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Sex.Tests
{
    public class MergeTests
    {
        [Fact]
        public void MergeWritesSexAspxThatRenders()
        {
            string Root;
            PageHost Host = PageHost.Create(out Root);

            Assert.Contains("<a href='sex.aspx'>Start SEX</a>", Host.Get("Merge.aspx"));

            string Merged = File.ReadAllText(Path.Combine(Root, "sex.aspx"));
            // Splitting on CRLF only means a merged file with bare LF endings would leave the
            // directive and imports on one line and fail here.
            string[] Lines = Merged.Split(new[] { "\r\n" }, System.StringSplitOptions.None);
            Assert.Equal("<%@ Page Language=\"c#\" Debug=\"true\" %>", Lines[0]);
            // Import directives are read from the line after the page directive up to the first
            // non-import line.
            string[] Imports = Lines.Skip(1).TakeWhile(Line => Line.StartsWith("<%@ Import")).ToArray();
            Assert.Contains("<%@ Import Namespace=\"System.Web.UI\" %>", Imports);
            Assert.Contains("<%@ Import Namespace=\"System.Collections.Generic\" %>", Imports);
            // Each namespace must be imported once, even when several source files use it.
            Assert.Equal(Imports.Length, Imports.Distinct().Count());

            // Drops the first line of default.aspx, its own page directive, and restores the CRLF
            // endings and trailing CRLF the merge is expected to produce.
            string Body = string.Join("\r\n", File.ReadAllLines(Path.Combine(Root, "default.aspx")).Skip(1)) + "\r\n";
            string[] Parts = Body.Replace("/*#STYLE#*/", File.ReadAllText(Path.Combine(Root, "sex.css"))).Split(new[] { "/*##*/" }, System.StringSplitOptions.None);
            Assert.Contains(Parts[0] + "\r\n// Start of default.aspx.cs\r\n", Merged);
            Assert.Contains("// Start of StaticTree.cs\r\n\r\n" + Parts[1], Merged);
            Assert.EndsWith(Parts[1], Merged);

            string Page = Host.Get("sex.aspx");
            Assert.Contains("<h1>SEX</h1>", Page);
            Assert.Contains("font-family: sans-serif;", Page);
        }

        [Fact]
        public void GetCodeCollectsUsingsAndCopiesOnlyTheBody()
        {
            string Root;
            PageHost Host = PageHost.Create(out Root);
            // LF endings, doubled and trailing spaces, a using line after the class declaration
            // and comments on the brace lines test what the merge collects and what it drops.
            File.WriteAllText(Path.Combine(Root, "ExeState.cs"),
                "using  System.Text;  \n" +
                "namespace Sex\n" +
                "{\n" +
                "    public partial class Sex\n" +
                "using System.Net.Mail;\n" +
                "    { // brace line\n" +
                "        // body line\n" +
                "    } // class end\n" +
                "} // namespace end\n");

            Host.Get("Merge.aspx");

            string Merged = File.ReadAllText(Path.Combine(Root, "sex.aspx"));
            // System.Text must appear only as the import directive, not as a copied using line.
            Assert.Single(Merged.Split('\n'), Line => Line.Contains("System.Text"));
            Assert.Contains("<%@ Import Namespace=\"System.Text\" %>", Merged);
            Assert.DoesNotContain("System.Net.Mail", Merged);
            Assert.DoesNotContain("brace line", Merged);
            // Only the line between the class braces is copied, followed by a blank line and the
            // next file's header.
            Assert.Contains("// Start of ExeState.cs\r\n\r\n        // body line\r\n\r\n// Start of ExeTreeValue.cs", Merged);
            Assert.DoesNotContain("class end", Merged);
            Assert.DoesNotContain("namespace end", Merged);
        }
    }
}
