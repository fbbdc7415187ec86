/*
 * Tests FeeUpload for the Z3 upload and for the Z3C and M3C reversals. Each test opens a visit
 * through Open and uses the returned id as mdtrt_id. It then checks the centre's CtrFee rows, the
 * platform's FeeDetail rows and the 2301 entries in TradeLog through Sql. Z3 reads the visit's
 * fees from HisFee. The reversal tests first seed two fees on both sides with Fees, so there is
 * something to take back.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using static InsuBusiness.Tests.Host;
using static InsuBusiness.Tests.Visits;

namespace InsuBusiness.Tests
{
    public class FeeUploadTests
    {
        // Admission 1001 has 56 HIS fee rows: they go to the centre in batches of 50 and 6, each then kept and priced on the platform.
        [Fact]
        public void Z3_uploads_the_HIS_fees_in_batches_of_50()
        {
            string id = Open("1001");
            JObject reply = Call("FeeUpload", HisInput("Z3", Param("1001", id)));
            Assert.Equal(0, (int)reply["errorCode"]);
            // The reply's result list has 6 entries, the size of the last batch, not all 56 rows.
            Assert.Equal(6, ((JArray)reply.SelectToken("result.output.result")).Count);
            // Each 2301 log entry for this visit, in rowid order, gives the size of its feedetail
            // array: 50 then 6, which makes 56.
            Assert.Equal(new[] { 50, 6 }, Sql($"select inParam from MedInsu_Tables.TradeLog where infno = '2301' and inParam like '%{id}%' order by rowid")
                .Select(r => JObject.Parse((string)r["inParam"])["input"]["feedetail"].Count()));
            Assert.Equal(56L, Count($"CtrFee where mdtrt_id = '{id}'"));
            // A non-null chrgitm_lv shows that each of the 56 kept rows was priced.
            Assert.Equal(56L, Count($"MedInsu_Tables.FeeDetail where MdtrtID = '{id}' and chrgitm_lv is not null"));
            Assert.Equal("03", (string)Row($"select chrgitm_lv from MedInsu_Tables.FeeDetail where MdtrtID = '{id}' and medins_list_codg = 'C0001'")["chrgitm_lv"]);
        }

        // A HIS fee row with no record ID makes the centre refuse the first batch; the second one it takes.
        [Fact]
        public void Z3_with_a_refused_batch_reports_the_refusal_though_a_later_batch_is_taken()
        {
            string id = Open("1001");
            // Copies one of admission 1001's HisFee rows with an empty third column (its record
            // ID). This makes 57 rows, sent as batches of 50 and 7.
            Sql("insert into HisFee select AdmID, billID, '', hisItemCode, hisItemName, qty, price, amount, deptCode, deptName, drCode, drName, occurTime from HisFee where AdmID = '1001' limit 1");
            try
            {
                // The first batch holds the copied row and is refused; the batch of 7 is still
                // sent and kept.
                JObject reply = Call("FeeUpload", HisInput("Z3", Param("1001", id)));
                Assert.Equal(-100, (int)reply["errorCode"]);
                Assert.Equal("费用明细流水号不能为空", (string)reply["errorMessage"]);
                // Only the second batch reached the centre: 7 rows, not 57.
                Assert.Equal(7L, Count($"CtrFee where mdtrt_id = '{id}'"));
            }
            finally { Sql("delete from HisFee where AdmID = '1001' and recordID = ''"); }
        }

        [Fact]
        public void Z3C_takes_the_uploaded_fees_back()
        {
            // Li's visit: the Param, the seeded fees and the call all use Li's personnel number.
            string id = Open("1002", psn: Li);
            Fees("1002", id, Li);
            JObject reply = Call("FeeUpload", HisInput("Z3C", Param("1002", id, Li), "120100"));
            Assert.Equal(0, (int)reply["errorCode"]);
            // Both counts at 0 show the fees were removed at the centre and on the platform.
            Assert.Equal(0L, Count($"CtrFee where mdtrt_id = '{id}'"));
            Assert.Equal(0L, Count($"MedInsu_Tables.FeeDetail where MdtrtID = '{id}'"));
        }

        [Fact]
        public void M3C_takes_the_outpatient_fees_back()
        {
            // An outpatient visit, opened with inpatient set to false, for M3C.
            string id = Open("2001", inpatient: false);
            Fees("2001", id, Zhang);
            JObject reply = Call("FeeUpload", HisInput("M3C", Param("2001", id)));
            Assert.Equal(0, (int)reply["errorCode"]);
            Assert.Equal(0L, Count($"CtrFee where mdtrt_id = '{id}'"));
            Assert.Equal(0L, Count($"MedInsu_Tables.FeeDetail where MdtrtID = '{id}'"));
        }

        /// <summary>
        /// billID is "B" plus admID, matching the chrg_bchno that Fees gives the seeded rows.
        /// </summary>
        static JObject Param(string admID, string id, string psn = Zhang) =>
            new JObject { ["admID"] = admID, ["mdtrt_id"] = id, ["psn_no"] = psn, ["billID"] = "B" + admID };

        /// <summary>Two fee rows uploaded for the visit at the centre and kept on the platform, as an earlier upload leaves them.</summary>
        static void Fees(string admID, string id, string psn)
        {
            // Gives two rows with feedetl_sn built from admID, for example 1002-F1 and 1002-F2.
            var rows = new JArray(new[] { "1", "2" }.Select(sn => new JObject
            {
                ["feedetl_sn"] = admID + "-F" + sn, ["mdtrt_id"] = id, ["psn_no"] = psn, ["chrg_bchno"] = "B" + admID,
                ["med_list_codg"] = "001102000010000", ["medins_list_codg"] = "F0003", ["cnt"] = 1, ["pric"] = 10, ["det_item_fee_sumamt"] = 10
            }));
            // Sent to the centre under 2301 first, then kept on the platform through code 09010046
            // for the same visit.
            Centre("2301", new JObject { ["feedetail"] = rows });
            Post("insu", new JObject { ["code"] = "09010046", ["HospitalDr"] = 55, ["admID"] = admID, ["mdtrt_id"] = id, ["params"] = rows });
            Assert.Equal(2L, Count($"CtrFee where mdtrt_id = '{id}'"));
        }

        /// <summary>
        /// Wraps the given from-clause in a count aliased n and reads it back as a long.
        /// </summary>
        static long Count(string from) => (long)Row("select count(*) n from " + from)["n"];
    }
}
