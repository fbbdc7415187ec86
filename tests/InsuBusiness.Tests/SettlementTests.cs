/*
 * Tests Settlement for settling (M4 outpatient, Z4 inpatient), reversing (M4C, Z4C) and refusals
 * by the centre. Each test opens a visit with Open and settles through Call with a SettleParam
 * body. It then compares the centre's CtrSetl row with the platform's Settlement and
 * SettlementDetail rows. The first theory also checks that Print's SettlementChecklist lists the
 * new settlement.
 */
using System.Data;
using System.Windows.Forms;
using MedicalInsurance.Forms;
using Newtonsoft.Json.Linq;
using Xunit;
using static InsuBusiness.Tests.Host;
using static InsuBusiness.Tests.Visits;

namespace InsuBusiness.Tests
{
    public class SettlementTests
    {
        // The centre pays 90% (张三, 310) or 70% (李四, 390) of the amount; the platform keeps the settlement and its fund detail.
        [Theory]
        [InlineData("M4", "2001", Zhang, 90.00)]
        [InlineData("Z4", "1002", Li, 70.00)]
        public void Settlement_settles_at_the_centre_and_saves_on_the_platform(string type, string admID, string psn, double fund)
        {
            // The positional true for Z4 opens an inpatient visit; M4 opens an outpatient one,
            // with psn choosing the person.
            string id = Open(admID, type == "Z4", psn);
            JObject reply = Call("Settlement", HisInput(type, SettleParam(admID, id, 100m, psn), psn == Zhang ? "110100" : "120100"));
            Assert.Equal(0, (int)reply["errorCode"]);
            string setl = (string)reply.SelectToken("result.output.result.setl_id");
            // With 100 sent, Zhang's fund pays 90 and Li's 70. The double from InlineData is cast
            // to decimal for comparison.
            Assert.Equal((decimal)fund, (decimal)reply.SelectToken("result.output.result.fund_pay_sumamt"));
            JObject saved = Row($"select * from MedInsu_Tables.Settlement where SettlementID = '{setl}'");
            // BillType 1 marks a settlement, with -1 used for a reversal. ValidFlag 1 marks it
            // live.
            Assert.Equal(new object[] { id, admID, 100m, (decimal)fund, 1L, 1L }, new object[] { (string)saved["MdtrtID"], (string)saved["AdmID"],
                (decimal)saved["Sumamt"], (decimal)saved["FundPaySumamt"], (long)saved["BillType"], (long)saved["ValidFlag"] });
            // The fund detail row must carry the same fund amount as the settlement.
            Assert.Equal((decimal)fund, (decimal)Row($"select fund_payamt from MedInsu_Tables.SettlementDetail where SettlementID = '{setl}'")["fund_payamt"]);
            Assert.Equal(1L, (long)Row($"select valid from CtrSetl where setl_id = '{setl}'")["valid"]);
            // the saved settlement shows in the SettlementChecklist query that Print opens
            JObject print = Input("Print");
            print["insuAdmObj"] = new JObject { ["setl_id"] = setl };
            DataTable listed = null;
            Call("AgentFun", print, On<SettlementChecklist>(f => { listed = (DataTable)Field<DataGridView>(f, "dgvSettlRecord").DataSource; f.Close(); }));
            Assert.Equal(setl, listed.Rows[0]["SettlementID"]);
        }

        // The centre reverses under a new setl_id; the platform's settlement turns invalid and a reversal row nets it out.
        [Theory]
        [InlineData("M4C", "2001")]
        [InlineData("Z4C", "1001")]
        public void Settlement_cancel_reverses_at_the_centre_and_on_the_platform(string type, string admID)
        {
            string id = Open(admID, type == "Z4C");
            // Substring(0, 2) turns M4C into M4 and Z4C into Z4, so each case first settles 80
            // under the matching type.
            JObject settled = Call("Settlement", HisInput(type.Substring(0, 2), SettleParam(admID, id, 80m)));
            string setl = (string)settled.SelectToken("result.output.result.setl_id");
            JObject reply = Call("Settlement", HisInput(type, new JObject { ["admID"] = admID, ["setl_id"] = setl, ["mdtrt_id"] = id, ["psn_no"] = Zhang }));
            Assert.Equal(0, (int)reply["errorCode"]);
            string back = (string)reply.SelectToken("result.output.result.setl_id");
            // The reversal carries the amount negated: -80 for the 80 settled.
            Assert.Equal(-80m, (decimal)reply.SelectToken("result.output.result.medfee_sumamt"));
            Assert.Equal(0L, (long)Row($"select valid from CtrSetl where setl_id = '{setl}'")["valid"]);
            Assert.Equal(-1L, (long)Row($"select ValidFlag from MedInsu_Tables.Settlement where SettlementID = '{setl}'")["ValidFlag"]);
            // The reversal is saved under its own setl_id, back, with BillType -1.
            Assert.Equal(-1L, (long)Row($"select BillType from MedInsu_Tables.Settlement where SettlementID = '{back}'")["BillType"]);
        }

        [Fact]
        public void Settlement_refused_by_the_centre_gives_its_message_and_saves_nothing()
        {
            string id = Open("2001", inpatient: false);
            // The first M4 succeeds; the second on the same visit is the one the centre refuses.
            Call("Settlement", HisInput("M4", SettleParam("2001", id, 50m)));
            JObject reply = Call("Settlement", HisInput("M4", SettleParam("2001", id, 50m)));
            Assert.Equal(-1, (int)reply["errorCode"]);
            Assert.StartsWith("该就诊已结算", (string)reply["errorMessage"]);
            // Single proves that only the first settlement was saved for the visit.
            Assert.Single(Sql($"select * from MedInsu_Tables.Settlement where MdtrtID = '{id}'"));
        }

        [Fact]
        public void Settlement_cancel_the_platform_does_not_hold_is_reversed_at_the_centre_and_reported()
        {
            string id = Open("2001", inpatient: false);
            // Settling 30 directly at the centre with 2207 leaves no platform row. M4C then
            // succeeds at the centre but fails on the platform, and the message ends with the
            // setl_id.
            string setl = (string)Centre("2207", new JObject { ["data"] = new JObject { ["mdtrt_id"] = id, ["medfee_sumamt"] = 30 } }).SelectToken("output.result.setl_id");
            JObject reply = Call("Settlement", HisInput("M4C", new JObject { ["admID"] = "2001", ["setl_id"] = setl, ["mdtrt_id"] = id, ["psn_no"] = Zhang }));
            Assert.Equal(-1, (int)reply["errorCode"]);
            Assert.Equal("取消结算提示：中心取消结算成功但医保平台取消失败，请联系管理员！未找到有效的结算记录：" + setl, (string)reply["errorMessage"]);
            // valid 0 shows the centre reversed the settlement even though the call returned -1.
            Assert.Equal(0L, (long)Row($"select valid from CtrSetl where setl_id = '{setl}'")["valid"]);
        }
    }
}
