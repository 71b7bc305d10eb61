using System;
using System.Collections.Generic;
using System.IO;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Sex
{
    public class Merge : Page
    {
        protected HtmlForm form1;

        /// <summary>
        /// States of GetCode's scan: collecting usings until the class declaration, waiting for its
        /// opening brace, then copying lines.
        /// </summary>
        private enum PHASE
        {
            USING = 0,
            HEADER = 1,
            BODY = 2
        }

        /// <summary>
        /// Paths relative to the application root; this order is the order the class bodies appear
        /// in the merged code.
        /// </summary>
        private string[] FileList = new string[]
        {
            "default.aspx.cs",
            "ExeDirectoryListThumbs.cs",
            "ExeFileDirectory.cs",
            "ExeFileDownload.cs",
            "ExeImage.cs",
            "ExeListExif.cs",
            "ExeListFileDirectory.cs",
            "ExeListImage.cs",
            "ExeListPermissions.cs",
            "ExeState.cs",
            "ExeTreeValue.cs",
            "List.cs",
            "ListExplorerAbout.cs",
            "ListExplorerAttributes.cs",
            "ListExplorerExif.cs",
            "ListExplorerExtensions.cs",
            "ListExplorerFileGroups.cs",
            "ListExplorerMimeTypes.cs",
            "ListExplorerTemplates.cs",
            "ListExplorerViewState.cs",
            "ListServer.cs",
            "ListServerApplication.cs",
            "ListServerBrowser.cs",
            "ListServerContext.cs",
            "ListServerCookies.cs",
            "ListServerEnvironment.cs",
            "ListServerMobile.cs",
            "ListServerModules.cs",
            "ListServerRequest.cs",
            "ListServerResponse.cs",
            "ListServerSession.cs",
            "ListServerVariables.cs",
            "ListServerWebSettings.cs",
            "StaticExif.cs",
            "StaticFileGroups.cs",
            "StaticFileTypes.cs",
            "StaticHex.cs",
            "StaticMime.cs",
            "StaticSyntaxHighlighting.cs",
            "StaticTemplates.cs",
            "StaticTree.cs",
            "StaticXml.cs"
        };

        /// <summary>
        /// Distinct, normalized using lines gathered from every file during one Page_Load;
        /// Page_Load turns them into Import directives.
        /// </summary>
        private List<string> Usings = new List<string>();

        protected void Page_Load(object sender, EventArgs e)
        {
            string BasePath = Request.PhysicalApplicationPath;
            string Code = "";
            foreach (string FileName in FileList)
            {
                Response.Write("Merging " + FileName + "<br/>");
                Code += GetCode(BasePath + FileName);
            }

            Response.Write("Reading default.aspx, skiping first line<br/>");
            string[] DefaultLines = File.ReadAllLines(BasePath + "default.aspx");
            string Output = "";

            Response.Write("Adding Body of default.aspx<br/>");
            // Starts at 1 so the first line of default.aspx is left out; the Page directive
            // prepended below takes its place.
            for (int Index = 1; Index < DefaultLines.Length; Index++)
                Output = Output + DefaultLines[Index] + "\r\n";

            Response.Write("Importing Namespaces<br/>");
            // Each directive is prepended, so the sorted order ends up reversed: System.IO lands
            // above System, and "using System;" becomes <%@ Import Namespace="System" %>.
            Usings.Sort();
            foreach (string Using in Usings)
                Output = Using.Replace("using ", "<%@ Import Namespace=\"").Replace(";", "\" %>") + "\r\n" + Output;

            Response.Write("Adding new Page Reference to default.aspx<br/>");
            Output = "<%@ Page Language=\"c#\" Debug=\"true\" %>\r\n" + Output;

            Response.Write("Saving in sex.aspx<br/>");
            Output = Output.Replace("/*##*/", Code);

            Response.Write("Inserting Sex.css<br/>");
            Output = Output.Replace("/*#STYLE#*/", File.ReadAllText(BasePath + "sex.css"));

            File.WriteAllText(BasePath + "sex.aspx", Output);
            Response.Write("<a href='sex.aspx'>Start SEX</a>");
        }

        protected string GetCode(string FilePath)
        {
            string[] Lines = File.ReadAllLines(FilePath);
            string Code = "";
            PHASE Phase = PHASE.USING;

            // Stopping two short leaves out the file's last two lines, normally the class and
            // namespace closing braces; a file of two lines or fewer yields nothing.
            for (int Index = 0; Index < Lines.Length - 2; Index++)
            {
                string Line = Lines[Index];
                switch (Phase)
                {
                    case PHASE.USING:
                        // Checked on the untrimmed line, so only usings starting in the first
                        // column are collected.
                        if (Line.StartsWith("using"))
                        {
                            // Normalizing lets "using  System;" and "using System;" count as one
                            // entry.
                            Line = Line.Trim().Replace("  ", " ");
                            if (!Usings.Contains(Line))
                                Usings.Add(Line);
                        }
                        else if (Line.Contains("public partial class Sex"))
                            Phase = PHASE.HEADER;
                        break;
                    case PHASE.HEADER:
                        // The brace line itself is not copied; a file without the class
                        // declaration never leaves USING and contributes only usings.
                        if (Line.Contains("{"))
                        {
                            Phase = PHASE.BODY;
                            string FileName = Path.GetFileName(FilePath);
                            Code = Code + "\r\n// Start of " + FileName + "\r\n\r\n";
                        }
                        break;
                    case PHASE.BODY:
                        Code = Code + Line + "\r\n";
                        break;
                }
            }
            return Code;
        }
    }
}
