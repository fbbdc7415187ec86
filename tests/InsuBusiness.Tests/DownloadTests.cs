/*
 * Tests the Download entry point and the centre post behind it. Each test builds the HIS input
 * through Param and Host.Input and calls InsuBusiness through Host.Call. It then checks the reply
 * against what the services hold, read through Visits.Row. The catalogue test moves the process's
 * current directory to the DLL folder and puts it back afterwards, because the written file's
 * folder is compared against Dir.
 */
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using Xunit;
using static InsuBusiness.Tests.Host;

namespace InsuBusiness.Tests
{
    public class DownloadTests
    {
        [Fact]
        public void DirectoryDownload_puts_the_catalogue_file_under_Download()
        {
            // Kept so that finally restores it: later tests in the same process depend on the
            // working directory, since Host turns off test parallelization.
            string was = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Dir; // the HIS runs from its own folder
            try
            {
                // Function 1301 with ver "0" must succeed and report in filePath where the
                // catalogue file was written.
                JObject reply = Call("Download", Input("Download", Param("DirectoryDownload", "1301", new JObject { ["ver"] = "0" })));
                Assert.Equal(0, (int)reply["errorCode"]);
                // Backslashes are turned into forward slashes so the folder comparison does not
                // depend on which separator the reply uses.
                string file = ((string)reply["filePath"]).Replace('\\', '/');
                Assert.Equal(Path.Combine(Dir, "Download"), Path.GetDirectoryName(file));
                // The stored row is found by the written file's name, for example 1301_…; its data
                // column is base64 and must match the file on disk byte for byte.
                JObject stored = Visits.Row($"select * from CtrFile where filename = '{Path.GetFileName(file)}'");
                Assert.StartsWith("1301_", (string)stored["filename"]);
                Assert.Equal(Convert.FromBase64String((string)stored["data"]), File.ReadAllBytes(file));
            }
            finally { Environment.CurrentDirectory = was; }
        }

        [Fact]
        public void DictionayDownload_gives_the_centres_dictionary_of_the_type()
        {
            // The business type is spelled DictionayDownload, as the code expects it; function
            // 1901 asks for one dictionary type.
            JObject reply = Call("Download", Input("Download", Param("DictionayDownload", "1901", new JObject { ["type"] = "insutype" })));
            Assert.Equal(0, (int)reply["errorCode"]);
            JArray list = (JArray)reply.SelectToken("result.output.list");
            // Every returned entry must have the requested type, and the list must include the
            // entry whose value is 310, with that label.
            Assert.All(list, d => Assert.Equal("insutype", (string)d["type"]));
            Assert.Contains(list, d => (string)d["value"] == "310" && (string)d["label"] == "职工基本医疗保险");
        }

        // A centre that cannot be reached gives the centre-style refusal that Download reports, not a null reference.
        [Fact]
        public void The_centre_post_reports_a_centre_that_cannot_be_reached()
        {
            // CenterServices is not public, so Activator is told to allow a non-public
            // constructor, and Post is found by reflection.
            object services = Activator.CreateInstance(typeof(SolbeRix.InsuBusiness).Assembly.GetType("SolbeRix.CenterServices"), true);
            string reply = (string)services.GetType().GetMethod("Post").Invoke(services, new object[] { "http://127.0.0.1:1/center", "{}" });
            Assert.Equal("连接服务器失败!", (string)JObject.Parse(reply)["err_msg"]);
        }

        /// <summary>
        /// The JSON shape of a single params entry: businessType, funNO and its data object.
        /// </summary>
        static JObject Param(string type, string funNO, JObject data) => new JObject { ["businessType"] = type, ["funNO"] = funNO, ["data"] = data };
    }
}
