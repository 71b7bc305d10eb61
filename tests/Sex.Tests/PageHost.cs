/*
 * Builds a throwaway ASP.NET site from a copy of the src folder and serves pages from it for
 * tests.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Hosting;

namespace Sex.Tests
{
    /// <summary>
    /// Runs requests inside the ASP.NET application domain of a temporary copy of src/.
    /// </summary>
    public class PageHost : MarshalByRefObject
    {
        public static PageHost Create(out string Root)
        {
            // Climbs from the test output directory back to the repository's src folder.
            string Source = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../src"));
            Root = Path.Combine(Path.GetTempPath(), "sex-" + Guid.NewGuid().ToString("N"));
            foreach (string FilePath in Directory.GetFiles(Source, "*", SearchOption.AllDirectories))
            {
                // Keeps each file's path relative to src under the new root.
                string Target = Root + FilePath.Substring(Source.Length);
                if (Target.Contains("/obj/"))
                    continue;
                Directory.CreateDirectory(Path.GetDirectoryName(Target));
                File.Copy(FilePath, Target);
            }
            string Assembly = typeof(PageHost).Assembly.Location;
            // The test assembly goes into bin so the new application domain can load PageHost.
            File.Copy(Assembly, Path.Combine(Root, "bin", Path.GetFileName(Assembly)));
            // Returns a proxy into the hosted domain, so calls to Get run there.
            return (PageHost)ApplicationHost.CreateApplicationHost(typeof(PageHost), "/", Root);
        }

        public string Get(string Page)
        {
            StringWriter Writer = new StringWriter();
            // The response body is written into Writer instead of a network connection.
            HttpRuntime.ProcessRequest(new SimpleWorkerRequest(Page, "", Writer));
            return Writer.ToString();
        }
    }
}
