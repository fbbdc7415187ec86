/*
 * Drives PlatformDirectConnect with the 1101 trade that Input1101 builds. It then checks three
 * things: the centre's reply, the newest 1101 TradeLog row that LastLog reads, and the day's
 * _YW.Log file. One test switches 1101 on in EncrypInfo.ini and restores the saved text in
 * finally, so later tests read the file unchanged.
 */
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using Xunit;
using static InsuBusiness.Tests.Host;

namespace InsuBusiness.Tests
{
    public class PlatformTests
    {
        [Fact]
        public void PlatformDirectConnect_passes_the_trade_to_the_centre()
        {
            JObject reply = Call("PlatformDirectConnect", Input1101());
            Assert.Equal(0, (int)reply["errorCode"]);
            Assert.Equal("张三", (string)reply.SelectToken("result.output.baseinfo.psn_name"));
            JObject log = LastLog();
            Assert.Equal("0", (string)log["infcode"]);
            // The logged inParam is JSON text; insuplc_admdvs must carry over from the top level
            // of the input.
            Assert.Equal("110100", (string)JObject.Parse((string)log["inParam"])["insuplc_admdvs"]);
        }

        // A trade flagged 1 in [1_FUNNO] goes out signed and encrypted; the centre's encrypted output comes back decrypted.
        [Fact]
        public void A_trade_flagged_in_EncrypInfo_goes_out_encrypted_and_comes_back_decrypted()
        {
            string ini = Path.Combine(Dir, "EncrypInfo.ini"), text = File.ReadAllText(ini);
            // The two replacements cover CRLF and LF line endings. If neither pattern is present,
            // the text is written back as it was.
            File.WriteAllText(ini, text.Replace("[1_FUNNO]\r\n1101=0", "[1_FUNNO]\r\n1101=1").Replace("[1_FUNNO]\n1101=0", "[1_FUNNO]\n1101=1"));
            try
            {
                JObject reply = Call("PlatformDirectConnect", Input1101());
                Assert.Equal(0, (int)reply["errorCode"]);
                Assert.Equal("11000000000000000001", (string)reply.SelectToken("result.output.baseinfo.psn_no"));
                JObject log = LastLog();
                // With encryption on, input and output are logged as strings, not objects. The
                // plain certificate number must not appear in the string that was sent.
                JToken sent = JObject.Parse((string)log["inParam"])["input"], got = JObject.Parse((string)log["outParam"])["output"];
                Assert.Equal(JTokenType.String, sent.Type);
                Assert.DoesNotContain("110101199001011234", (string)sent);
                Assert.Equal(JTokenType.String, got.Type);
                // cainfo must begin with the institution code followed by |104|.
                Assert.StartsWith(JObject.Parse((string)log["inParam"])["fixmedins_code"] + "|104|", (string)JObject.Parse((string)log["inParam"])["cainfo"]);
            }
            finally { File.WriteAllText(ini, text); }
        }

        // A value ending in a backslash (a directory) closes its string: the input log keeps the space in the next value.
        [Fact]
        public void The_input_log_keeps_the_values_after_one_ending_in_a_backslash()
        {
            JObject jo = Input1101();
            // Ticks makes the directory unique, so the Contains check cannot match a line an
            // earlier run wrote to the same day's log.
            string dir = @"D:\cards\" + DateTime.Now.Ticks + @"\";
            jo["params"][0]["data"]["card_sn"] = dir;
            jo["params"][0]["data"]["begntime"] = "2026-01-01 08:00:00";
            Assert.Equal(0, (int)Call("PlatformDirectConnect", jo)["errorCode"]);
            string log = File.ReadAllText(Path.Combine(Dir, "Log", DateTime.Now.ToString("yyyy-MM-dd") + "_YW.Log"));
            // Backslashes are doubled as JSON escapes them. The expected text needs begntime's
            // value and funNO to follow the card_sn value intact.
            Assert.Contains("\"card_sn\":\"" + dir.Replace(@"\", @"\\") + "\",\"begntime\":\"2026-01-01 08:00:00\"}}],\"funNO\":\"1101\"", log);
        }

        static JObject Input1101()
        {
            JObject jo = Input("PlatformDirectConnect", new JObject { ["data"] = new JObject
            {
                ["mdtrt_cert_type"] = "02", ["mdtrt_cert_no"] = "110101199001011234", ["psn_cert_type"] = "01",
                ["certno"] = "110101199001011234", ["psn_name"] = "张三", ["card_sn"] = "", ["begntime"] = ""
            } });
            // funNO and insuplc_admdvs go on the top level of the input, next to params.
            jo["funNO"] = "1101";
            jo["insuplc_admdvs"] = "110100";
            return jo;
        }

        /// <summary>
        /// rowid desc with limit 1 picks the 1101 trade inserted last.
        /// </summary>
        static JObject LastLog() => Visits.Row("select * from MedInsu_Tables.TradeLog where infno = '1101' order by rowid desc limit 1");
    }
}
