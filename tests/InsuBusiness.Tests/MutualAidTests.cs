/*
 * Drives the MutualAid form through AgentFun, as the cashier would. Host hands out the answers in
 * the order given: first the MutualAid form's own clicks. Then each btMutualAid click is followed
 * by a MutualAidChooser and then a PatientInsuInfo answer, so the answer list must match the order
 * of the clicks. Card inserts 李四's card first. Results are checked through the message box texts
 * and through rows in CtrSetl (centre side) and MedInsu_Tables.Settlement (platform side).
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using MedicalInsurance.Forms;
using Newtonsoft.Json.Linq;
using Xunit;
using static InsuBusiness.Tests.Host;

namespace InsuBusiness.Tests
{
    // SETL-SEED-0001 (张三, interface 2, cash part 20.00) is the main settlement; 李四 pays towards it from his account.
    // The chooser always picks interface 2: a mutual-aid row of interface 1 (or 5) is cancelled at a fixed address
    // outside this machine (MutualAid.cancleMutualAid), which no test may reach.
    public class MutualAidTests
    {
        /// <summary>
        /// The personnel number used to pick the helper's own rows out of the platform settlements.
        /// </summary>
        const string Helper = "11000000000000000002";

        /// <summary>
        /// Enters the seeded main settlement ID and runs the query that fills the form's tables.
        /// </summary>
        static void Query(MutualAid f)
        {
            Field<TextBox>(f, "tbMainSettlID").Text = "SETL-SEED-0001";
            Click(f, "btQuerySettlInfo");
        }

        /// <summary>
        /// Finds the DataSource row whose ID is "2" and selects that index, so the chosen interface
        /// does not depend on row order. It then enters the amount and confirms.
        /// </summary>
        static Answer Chooser(string pay) => On<MutualAidChooser>(c =>
        {
            var cbx = Field<ComboBox>(c, "cbxInterface");
            cbx.SelectedIndex = ((DataTable)cbx.DataSource).Rows.Cast<DataRow>().ToList().FindIndex(r => r["ID"].ToString() == "2");
            Field<TextBox>(c, "tbMutualAidPay").Text = pay;
            Click(c, "btOK");
        });

        /// <summary>
        /// Accepts the insurance details form as shown.
        /// </summary>
        static Answer ChooseInsurance() => On<PatientInsuInfo>(p => Click(p, "btOK"));

        [Fact]
        public void MutualAid_settles_from_a_helpers_account_towards_a_main_settlement_and_cancels_it()
        {
            // A card from area 120100 for the helper.
            Card("李四", "110101198502025678", "120100");
            // Filled inside the form handler and checked after Call returns.
            object paid = null, paidAfterCancel = null;
            int rows = 0;
            JObject reply = Call("AgentFun", Input("MutualAid"), On<MutualAid>(f =>
            {
                Query(f);
                Assert.Equal("SETL-SEED-0001", f.dtSumumt.Rows[0]["SettlementID"]);
                // Answered by Chooser("5") and then ChooseInsurance, which are the next answers in
                // the list.
                Click(f, "btMutualAid");
                paid = f.dtSumumt.Rows[0]["AccountMutualAidAmount"];
                rows = f.dtSettlInfo.Rows.Count;
                Click(f, "btCancleMutualAid");
                paidAfterCancel = f.dtSumumt.Rows[0]["AccountMutualAidAmount"];
                Click(f, "btNO");
            }), Chooser("5"), ChooseInsurance());

            Assert.Equal(0, (int)reply["errorCode"]);
            Assert.Equal(new[] { "共济结算成功！", "撤销共济成功！" }, Messages);
            Assert.Equal(5m, System.Convert.ToDecimal(paid));
            // Two rows after paying: the main settlement and the helper's payment.
            Assert.Equal(2, rows);
            Assert.Equal(0m, System.Convert.ToDecimal(paidAfterCancel));

            JArray centre = Sql("SELECT infno, billtype, valid, acct_pay FROM CtrSetl WHERE main_setl_id='SETL-SEED-0001' ORDER BY rowid");
            // Centre side, in rowid order: the S2101 payment (billtype 1) is now marked invalid,
            // and an S2102 reversal (billtype -1) is valid; both are for 5. The :0.## format
            // prints 5.00 as 5.
            Assert.Equal("S2101,1,0,5|S2102,-1,1,5", string.Join("|", centre.Select(r => $"{r["infno"]},{r["billtype"]},{r["valid"]},{(decimal)r["acct_pay"]:0.##}")));
            JArray platform = Sql("SELECT BillType, ValidFlag, MutualAidFlag, InterfaceDr, AccountPaySumamt FROM MedInsu_Tables.Settlement"
                + " WHERE MainSettlementIDOfMutualAid='SETL-SEED-0001' AND PersonnelNO='" + Helper + "' ORDER BY rowid");
            // Platform side: the payment and its reversal each carry BillType, ValidFlag -1,
            // MutualAidFlag 2, InterfaceDr 2 and 5.
            Assert.Equal("1,-1,2,2,5|-1,-1,2,2,5", string.Join("|", platform.Select(r =>
                $"{r["BillType"]},{r["ValidFlag"]},{r["MutualAidFlag"]},{r["InterfaceDr"]},{(decimal)r["AccountPaySumamt"]:0.##}")));
        }

        [Fact]
        public void Two_payments_are_numbered_in_turn_and_cancelling_the_first_cancels_it_on_both_sides()
        {
            // a main settlement of its own (a copy of SETL-SEED-0001), so that the other tests' payments stay apart
            var main = (JObject)Sql("SELECT * FROM MedInsu_Tables.Settlement WHERE SettlementID='SETL-SEED-0001'")[0];
            // Both IDs are set to SETL-AID-0009, so the copy is its own main settlement.
            main["SettlementID"] = main["MainSettlementIDOfMutualAid"] = "SETL-AID-0009";
            // Code 09010051 stores the copied row on the platform.
            Post("insu", new JObject { ["code"] = "09010051", ["params"] = new JArray(main) });
            Card("李四", "110101198502025678", "120100");
            string first = null, cancelled = null;
            Call("AgentFun", Input("MutualAid"), On<MutualAid>(f =>
            {
                Field<TextBox>(f, "tbMainSettlID").Text = "SETL-AID-0009";
                Click(f, "btQuerySettlInfo");
                Click(f, "btMutualAid");
                Click(f, "btMutualAid");
                // Row 0 is the main settlement, so row 1 is the first payment.
                first = (string)f.dtSettlInfo.Rows[1]["SettlementID"];
                Field<Sunny.UI.UIDataGridView>(f, "dgvSettlInfo").SelectedIndex = 1;
                Click(f, "btCancleMutualAid");
                // Collected right after the first cancel and before the second. The centre's and
                // the platform's cancelled IDs must both name the first payment.
                cancelled = string.Join(",", Sql("SELECT setl_id FROM CtrSetl WHERE main_setl_id='SETL-AID-0009' AND billtype=1 AND valid=0").Select(r => r["setl_id"])
                    .Concat(Sql("SELECT SettlementID FROM MedInsu_Tables.Settlement WHERE MainSettlementIDOfMutualAid='SETL-AID-0009' AND BillType=1 AND ValidFlag=-1").Select(r => r["SettlementID"])));
                // Selects row 2 for the second cancel.
                Field<Sunny.UI.UIDataGridView>(f, "dgvSettlInfo").SelectedIndex = 2;
                Click(f, "btCancleMutualAid");
                Click(f, "btNO");
            }), Chooser("5"), ChooseInsurance(), Chooser("5"), ChooseInsurance());

            Assert.Equal(new[] { "共济结算成功！", "共济结算成功！", "撤销共济成功！", "撤销共济成功！" }, Messages);
            Assert.Equal(first + "," + first, cancelled);
            JArray paid = Sql("SELECT MutualAidFlag FROM MedInsu_Tables.Settlement WHERE MainSettlementIDOfMutualAid='SETL-AID-0009' AND BillType=1 ORDER BY rowid");
            // The platform rows with BillType 1 for this main settlement, in rowid order, must
            // carry 1, 2, 3.
            Assert.Equal("1,2,3", string.Join(",", paid.Select(r => r["MutualAidFlag"])));
        }

        [Fact]
        public void MutualAid_refuses_cancelling_the_main_settlement_a_cashiers_cancel_and_a_pay_over_the_cash_part()
        {
            Card("李四", "110101198502025678", "120100");
            Call("AgentFun", Input("MutualAid"), On<MutualAid>(f =>
            {
                Query(f);
                // Row 0 is the main settlement, so cancelling it gives the first message and
                // nothing else.
                Field<Sunny.UI.UIDataGridView>(f, "dgvSettlInfo").SelectedIndex = 0;
                Click(f, "btCancleMutualAid");
                // The first click is answered with the chooser's Cancel (second message). The
                // second asks for 50, more than the main settlement's cash part of 20 (third
                // message).
                Click(f, "btMutualAid");
                Click(f, "btMutualAid");
                Click(f, "btNO");
            }), On<MutualAidChooser>(c => Click(c, "btCancel")), Chooser("50"), ChooseInsurance());

            Assert.Equal(3, Messages.Count);
            Assert.Equal("当前结算为主结算，请选择正确的共济支付结算！", Messages[0]);
            Assert.Equal("收款员取消共济结算！", Messages[1]);
            Assert.Contains("超过主结算个人现金支付", Messages[2]);
            // No valid payment may remain at the centre or on the platform after the three
            // refusals.
            Assert.Empty(Sql("SELECT 1 FROM CtrSetl WHERE main_setl_id='SETL-SEED-0001' AND billtype=1 AND valid=1"));
            Assert.Empty(Sql("SELECT 1 FROM MedInsu_Tables.Settlement WHERE MainSettlementIDOfMutualAid='SETL-SEED-0001'"
                + " AND PersonnelNO='" + Helper + "' AND ValidFlag=1"));
        }
    }
}
