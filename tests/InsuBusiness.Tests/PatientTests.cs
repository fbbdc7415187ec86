/*
 * Checks the GetPatientInfo card read for M1 (outpatient) and Z1 (inpatient). A read answered OK
 * in both dialogs returns the result properties in a fixed order, the chosen insurance with its
 * old type code, the person's number and a balance, and it adds one 1101 row to TradeLog. If the
 * insurance-choice dialog is cancelled after OK in the card dialog, the call returns errorCode -1
 * with the cashier-cancel message.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using MedicalInsurance.Forms;
using SolbeRix.Forms;
using static InsuBusiness.Tests.Host;
using static InsuBusiness.Tests.Visits;

namespace InsuBusiness.Tests
{
    public class PatientTests
    {
        [Theory]
        [InlineData("M1")]
        [InlineData("Z1")]
        public void GetPatientInfo_reads_the_card_and_gives_the_chosen_insurance(string type)
        {
            // The count taken before the read lets the last assertion prove that exactly one 1101
            // row was added, whatever earlier tests logged.
            int logged = Sql("select * from MedInsu_Tables.TradeLog where infno = '1101'").Count;
            JObject reply = Read(type, "李四", "110101198502025678", "120100");
            Assert.Equal(0, (int)reply["errorCode"]);
            JObject result = (JObject)reply["result"];
            // Assert.Equal on sequences compares in order, so a reordered or extra property fails
            // the test.
            Assert.Equal(new[] { "infcode", "err_msg", "inf_refmsgid", "selectedInsuInfo", "certInfo", "output" }, result.Properties().Select(p => p.Name));
            Assert.Equal("110101198502025678", (string)result["certInfo"]["certno"]);
            Assert.Equal("城乡居民基本医疗保险", (string)result["selectedInsuInfo"]["insutype"]);
            Assert.Equal("390", (string)result["selectedInsuInfo"]["insutype_old"]);
            Assert.Equal(Li, (string)result["output"]["baseinfo"]["psn_no"]);
            Assert.Equal(200m, (decimal)result["output"]["insuinfo"][0]["balc"]);
            Assert.Equal(logged + 1, Sql("select * from MedInsu_Tables.TradeLog where infno = '1101'").Count);
        }

        [Fact]
        public void GetPatientInfo_cancelled_in_the_insurance_choice_gives_the_cashiers_cancel()
        {
            Card();
            JObject reply = Call("GetPatientInfo", Input("M1"), Ok<ChooseCard>(), Cancel<PatientInsuInfo>());
            Assert.Equal(-1, (int)reply["errorCode"]);
            Assert.Equal("门诊读卡提示：收款员取消读卡", (string)reply["errorMessage"]);
        }
    }
}
