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
            string was = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Dir; // the HIS runs from its own folder
            try
            {
                JObject reply = Call("Download", Input("Download", Param("DirectoryDownload", "1301", new JObject { ["ver"] = "0" })));
                Assert.Equal(0, (int)reply["errorCode"]);
                string file = ((string)reply["filePath"]).Replace('\\', '/');
                Assert.Equal(Path.Combine(Dir, "Download"), Path.GetDirectoryName(file));
                JObject stored = Visits.Row($"select * from CtrFile where filename = '{Path.GetFileName(file)}'");
                Assert.StartsWith("1301_", (string)stored["filename"]);
                Assert.Equal(Convert.FromBase64String((string)stored["data"]), File.ReadAllBytes(file));
            }
            finally { Environment.CurrentDirectory = was; }
        }

        [Fact]
        public void DictionayDownload_gives_the_centres_dictionary_of_the_type()
        {
            JObject reply = Call("Download", Input("Download", Param("DictionayDownload", "1901", new JObject { ["type"] = "insutype" })));
            Assert.Equal(0, (int)reply["errorCode"]);
            JArray list = (JArray)reply.SelectToken("result.output.list");
            Assert.All(list, d => Assert.Equal("insutype", (string)d["type"]));
            Assert.Contains(list, d => (string)d["value"] == "310" && (string)d["label"] == "职工基本医疗保险");
        }

        static JObject Param(string type, string funNO, JObject data) => new JObject { ["businessType"] = type, ["funNO"] = funNO, ["data"] = data };
    }
}
