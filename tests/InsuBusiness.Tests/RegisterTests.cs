/*
 * Covers the Register business types end to end: M2 and M2C register and cancel an outpatient
 * visit, Z2 and Z2C admit and cancel, Z6 and Z6C discharge and take the discharge back. Each test
 * checks the reply, then the rows left in CtrVisit, MedInsu_Tables.Register and HisAdmission.
 * Visits either come from a real registration through Read or Admit, or are set up directly by
 * Open. A finally block releases a visit left open at the centre (2202 outpatient, 2404
 * inpatient), so the same otp or ipt number can be registered by the next test.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using MedicalInsurance.Forms;
using static InsuBusiness.Tests.Host;
using static InsuBusiness.Tests.Visits;

namespace InsuBusiness.Tests
{
    public class RegisterTests
    {
        [Fact]
        public void M2_registers_the_outpatient_visit_with_its_diagnoses()
        {
            MedicalInsurance.Common.GlobalVariables.psn_no = ""; // as in a fresh HIS session: no admission has left one behind
            JObject card = Read("M1");
            // The card read's result goes in as patientInfo, the way the HIS forwards it; Ok
            // answers the registration dialog.
            JObject reply = Call("Register", HisInput("M2", new JObject { ["admID"] = "2001", ["patientInfo"] = card["result"] }), Ok<OutpatientRegistration>());
            // The visit is found by otp number, kind 1 (outpatient) and state 1 (open). It is null
            // if nothing was registered, which the finally checks before releasing.
            JObject visit = Row("select * from CtrVisit where ipt_otp_no = '2001' and kind = '1' and state = 1");
            try
            {
                Assert.Equal(0, (int)reply["errorCode"]);
                Assert.Equal(Zhang, (string)visit["psn_no"]);
                // mdtrtinfo and diseinfo are stored as JSON text and parsed here to read single
                // fields.
                Assert.Equal("310", (string)JObject.Parse((string)visit["mdtrtinfo"])["insutype"]);
                Assert.Equal("J02.900", (string)JArray.Parse((string)visit["diseinfo"])[0]["diag_code"]);
                JObject reg = Row($"select * from MedInsu_Tables.Register where InsuRegID = '{visit["mdtrt_id"]}'");
                Assert.Equal("2001", (string)reg["AdmID"]);
                // ValidFlag 1 marks a live platform registration; a cancel turns it to -1.
                Assert.Equal(1L, (long)reg["ValidFlag"]);
            }
            finally { if (visit != null) Centre("2202", new JObject { ["data"] = new JObject { ["mdtrt_id"] = visit["mdtrt_id"] } }); }
        }

        [Fact]
        public void M2_registers_the_insurance_type_the_cashier_picks()
        {
            MedicalInsurance.Common.GlobalVariables.psn_no = "";
            JObject card = Read("M1");
            // Picking 390 in the combo before OK replaces the card's 310. Both CtrVisit and the
            // platform Register must then carry 390.
            Answer pick = On<OutpatientRegistration>(f => { Field<System.Windows.Forms.ComboBox>(f, "dblkcbxInsuranceType").SelectedValue = "390"; Click(f, "btOK"); });
            Call("Register", HisInput("M2", new JObject { ["admID"] = "2001", ["patientInfo"] = card["result"] }), pick);
            JObject visit = Row("select * from CtrVisit where ipt_otp_no = '2001' and kind = '1' and state = 1");
            try
            {
                Assert.Equal("390", (string)visit["insutype"]);
                Assert.Equal("390", (string)Row($"select InsuType from MedInsu_Tables.Register where InsuRegID = '{visit["mdtrt_id"]}'")["InsuType"]);
            }
            finally { if (visit != null) Centre("2202", new JObject { ["data"] = new JObject { ["mdtrt_id"] = visit["mdtrt_id"] } }); }
        }

        // M2 and M2C refused by the centre give the centre's code, not the 0 a fresh InsuBusiness starts with.
        [Fact]
        public void M2_and_M2C_refused_by_the_centre_give_its_code()
        {
            MedicalInsurance.Common.GlobalVariables.psn_no = "";
            JObject card = Read("M1");
            // Opening otp number 2001 at the centre first makes the following M2 for 2001 a
            // duplicate, which the centre refuses.
            string open = (string)Centre("2201", new JObject { ["data"] = new JObject { ["psn_no"] = Zhang, ["ipt_otp_no"] = "2001" } }).SelectToken("output.data.mdtrt_id");
            try
            {
                JObject reply = Call("Register", HisInput("M2", new JObject { ["admID"] = "2001", ["patientInfo"] = card["result"] }), Ok<OutpatientRegistration>());
                Assert.Equal(-1, (int)reply["errorCode"]);
                Assert.Equal("该人员已有未撤销的门诊挂号：2001", (string)reply["errorMessage"]);
            }
            finally { Centre("2202", new JObject { ["data"] = new JObject { ["mdtrt_id"] = open } }); }
            // The finally has already released open, so cancelling it again is refused at the
            // centre and must surface as -1.
            JObject cancel = Call("Register", HisInput("M2C", new JObject { ["admID"] = "2001", ["mdtrt_id"] = open, ["psn_no"] = Zhang }));
            Assert.Equal(-1, (int)cancel["errorCode"]);
        }

        [Fact]
        public void M2C_cancels_the_outpatient_visit_at_the_centre_and_the_platform()
        {
            // inpatient false makes Open use 2201 and write the platform and HIS rows an M2 would
            // leave.
            string id = Open("2001", inpatient: false);
            JObject reply = Call("Register", HisInput("M2C", new JObject { ["admID"] = "2001", ["mdtrt_id"] = id, ["psn_no"] = Zhang }));
            Assert.Equal(0, (int)reply["errorCode"]);
            Assert.Equal("取消挂号登记成功", (string)reply["errorMessage"]);
            // CtrVisit state reads 1 open, 2 discharged (see Z6), 0 cancelled. The platform marks
            // a cancelled Register row with ValidFlag -1.
            Assert.Equal(0L, (long)Row($"select state from CtrVisit where mdtrt_id = '{id}'")["state"]);
            Assert.Equal(-1L, (long)Row($"select ValidFlag from MedInsu_Tables.Register where InsuRegID = '{id}'")["ValidFlag"]);
        }

        [Fact]
        public void Z2_admits_at_the_centre_and_tells_the_platform_and_the_HIS()
        {
            JObject reply = Admit("1001", Ok<OutpatientRegistration>());
            // The admission's mdtrt_id is nested under result.output.result in the reply.
            string id = (string)reply.SelectToken("result.output.result.mdtrt_id");
            try
            {
                Assert.Equal(0, (int)reply["errorCode"]);
                JObject visit = Row($"select * from CtrVisit where mdtrt_id = '{id}'");
                // kind 2 with med_type 21 marks an inpatient visit, against kind 1 with 11 for
                // outpatient.
                Assert.Equal(new object[] { Zhang, "2", 1L, "310", "21" }, new object[] { (string)visit["psn_no"], (string)visit["kind"], (long)visit["state"], (string)visit["insutype"], (string)visit["med_type"] });
                JObject reg = Row($"select * from MedInsu_Tables.Register where InsuRegID = '{id}'");
                Assert.Equal(new object[] { "1001", "张三", "310", 1L, 1L }, new object[] { (string)reg["AdmID"], (string)reg["PatientName"], (string)reg["InsuType"], (long)reg["Type"], (long)reg["ValidFlag"] });
                JObject adm = Row("select * from HisAdmission where AdmID = '1001'");
                Assert.Equal(id, (string)adm["InsuMdtrtID"]);
                // InsuRegState is 1 after an admission; Z2C sets it back to 0.
                Assert.Equal(1L, (long)adm["InsuRegState"]);
            }
            finally { Discharge(id); }
        }

        [Fact]
        public void Z2C_cancels_the_admission_at_the_centre_the_platform_and_the_HIS()
        {
            string id = Open("1002", psn: Li);
            // Li's calls pass 120100, his insurance area, where Zhang's use the 110100 default.
            JObject reply = Call("Register", HisInput("Z2C", new JObject { ["admID"] = "1002", ["mdtrt_id"] = id, ["psn_no"] = Li, ["billID"] = "B1002" }, "120100"));
            Assert.Equal(0, (int)reply["errorCode"]);
            Assert.Equal("取消成功", (string)reply["errorMessage"]);
            Assert.Equal(0L, (long)Row($"select state from CtrVisit where mdtrt_id = '{id}'")["state"]);
            Assert.Equal(-1L, (long)Row($"select ValidFlag from MedInsu_Tables.Register where InsuRegID = '{id}'")["ValidFlag"]);
            Assert.Equal(0L, (long)Row("select InsuRegState from HisAdmission where AdmID = '1002'")["InsuRegState"]);
        }

        [Fact]
        public void Z6_discharges_at_the_HIS_discharge_time()
        {
            string id = Open("1001");
            // Z6Input sends the HIS discharge time to the minute; the centre's endtime must be
            // that time with seconds :00 added.
            JObject reply = Call("Register", Z6Input("1001", id, Zhang), Ok<OutpatientRegistration>());
            Assert.Equal(0, (int)reply["errorCode"]);
            JObject visit = Row($"select * from CtrVisit where mdtrt_id = '{id}'");
            Assert.Equal(2L, (long)visit["state"]);
            Assert.Equal("2026-01-02 10:30:00", (string)visit["endtime"]);
        }

        [Fact]
        public void Z6C_takes_the_discharge_back()
        {
            string id = Open("1001");
            // Discharging directly at the centre with 2402 gives Z6C a discharged visit without
            // going through Z6.
            Centre("2402", new JObject { ["dscginfo"] = new JObject { ["mdtrt_id"] = id, ["psn_no"] = Zhang }, ["diseinfo"] = new JArray(new JObject { ["diag_code"] = "J18.000" }) });
            JObject reply = Call("Register", HisInput("Z6C", new JObject { ["admID"] = "1001", ["mdtrt_id"] = id, ["psn_no"] = Zhang }));
            Assert.Equal(0, (int)reply["errorCode"]);
            Assert.Equal("取消成功", (string)reply["errorMessage"]);
            JObject visit = Row($"select * from CtrVisit where mdtrt_id = '{id}'");
            Assert.Equal(1L, (long)visit["state"]);
            // Taking the discharge back must reopen the visit (state 1) and clear endtime to an
            // empty string, not null.
            Assert.Equal("", (string)visit["endtime"]);
        }

        // Admission sends the ADD diagnoses, the OPD ones only when there is none; renumbered, the main one as dscg_maindiag.
        [Theory]
        [InlineData("1001", "J18.900,I10.x00")]
        [InlineData("1003", "K29.700")]
        public void Z2_sends_admission_diagnoses_before_outpatient_ones(string admID, string codes)
        {
            string id = (string)Admit(admID, Ok<OutpatientRegistration>()).SelectToken("result.output.result.mdtrt_id");
            try
            {
                JObject visit = Row($"select * from CtrVisit where mdtrt_id = '{id}'");
                JArray dise = JArray.Parse((string)visit["diseinfo"]);
                Assert.Equal(codes, string.Join(",", dise.Select(d => (string)d["diag_code"])));
                // diag_srt_no must run 1 to n in the order sent: 1 and 2 for admission 1001, only
                // 1 for 1003.
                Assert.Equal(Enumerable.Range(1, dise.Count), dise.Select(d => (int)d["diag_srt_no"]));
                // The first code sent becomes the main diagnosis, for example J18.900 for 1001.
                Assert.Equal(codes.Split(',')[0], (string)JObject.Parse((string)visit["mdtrtinfo"])["dscg_maindiag_code"]);
            }
            finally { Discharge(id); }
        }

        // Discharge sends the DIS diagnoses, the ADD ones only when there is none.
        [Theory]
        [InlineData("1001", Zhang, "J18.000,I10.x00")]
        [InlineData("1002", Li, "I20.000,I25.103")]
        public void Z6_sends_discharge_diagnoses_before_admission_ones(string admID, string psn, string codes)
        {
            string id = Open(admID, psn: psn);
            Call("Register", Z6Input(admID, id, psn), Ok<OutpatientRegistration>());
            JArray dise = JArray.Parse((string)Row($"select diseinfo from CtrVisit where mdtrt_id = '{id}'")["diseinfo"]);
            Assert.Equal(codes, string.Join(",", dise.Select(d => (string)d["diag_code"])));
            // Each diagnosis must carry the visit's mdtrt_id.
            Assert.All(dise, d => Assert.Equal(id, (string)d["mdtrt_id"]));
        }

        [Fact]
        public void Z2_stops_when_the_card_name_is_not_the_HIS_name()
        {
            // Li's card is offered for Zhang's admission 1001. No dialog answers are supplied,
            // since the name check should end the call first.
            JObject reply = Admit("1001", new Answer[0], Read("Z1", "李四", "110101198502025678", "120100"));
            Assert.Equal("入院登记姓名核对提示：患者姓名(张三)与参保人姓名(李四)不一致，请检查！", (string)reply["errorMessage"]);
            Assert.Equal(-1, (int)reply["errorCode"]);
            // Admission 1001 would use ipt number ZY1001; no CtrVisit row for Li under it shows
            // nothing reached the centre.
            Assert.Null(Row($"select * from CtrVisit where psn_no = '{Li}' and ipt_otp_no = 'ZY1001'"));
        }

        [Fact]
        public void Z2_cancelled_in_the_registration_dialog_registers_nothing()
        {
            // The Register count for 1003 taken before the call lets the test show that cancelling
            // added no row.
            int regs = Sql("select * from MedInsu_Tables.Register where AdmID = '1003'").Count;
            JObject reply = Admit("1003", Cancel<OutpatientRegistration>());
            // A cancelled dialog leaves the raw reply empty rather than giving an error code.
            Assert.Equal("", (string)reply["raw"]);
            Assert.Null(Row("select * from CtrVisit where ipt_otp_no = 'ZY1003' and state = 1"));
            Assert.Equal(regs, Sql("select * from MedInsu_Tables.Register where AdmID = '1003'").Count);
        }

        [Fact]
        public void Z2_refused_by_the_centre_gives_its_message_and_saves_nothing()
        {
            // Admitting ZY1003 at the centre first makes Z2 for 1003 a duplicate; the finally
            // discharges that visit.
            string open = (string)Centre("2401", new JObject { ["mdtrtinfo"] = new JObject { ["psn_no"] = Zhang, ["ipt_no"] = "ZY1003" } }).SelectToken("output.result.mdtrt_id");
            int regs = Sql("select * from MedInsu_Tables.Register where AdmID = '1003'").Count;
            try
            {
                JObject reply = Admit("1003", Ok<OutpatientRegistration>());
                Assert.Equal(-1, (int)reply["errorCode"]);
                Assert.Equal("该人员已在院：ZY1003", (string)reply["errorMessage"]);
                Assert.Equal(regs, Sql("select * from MedInsu_Tables.Register where AdmID = '1003'").Count);
            }
            finally { Discharge(open); }
        }

        // The HIS keeps one InsuBusiness: a refusal before must not turn a later admission or discharge into an error.
        [Fact]
        public void Z2_and_Z6_after_a_refused_call_on_the_same_InsuBusiness_give_code_0()
        {
            // One instance serves every call, run directly through Run, so whatever state one
            // Register call leaves carries into the next.
            var his = new SolbeRix.InsuBusiness();
            // Z2C on an unknown mdtrt_id is refused; it is sent before and after the admission to
            // prove the refusal does not persist.
            JObject refused = HisInput("Z2C", new JObject { ["admID"] = "1001", ["mdtrt_id"] = "MD-NONE", ["psn_no"] = Zhang, ["billID"] = "B1001" });
            JObject card = Read("Z1");
            // Card is put in again before Z2, as Admit does after its read.
            Card();
            Assert.Equal(-1, (int)JObject.Parse(Run(() => his.Register(refused.ToString())))["errorCode"]);
            var admit = Input("Z2", new JObject { ["admID"] = "1001", ["billID"] = "B1001", ["patientInfo"] = card["result"] });
            JObject reply = JObject.Parse(Run(() => his.Register(admit.ToString()), Ok<OutpatientRegistration>()));
            string id = (string)reply.SelectToken("result.output.result.mdtrt_id");
            try
            {
                Assert.Equal(0, (int)reply["errorCode"]);
                Assert.Equal(-1, (int)JObject.Parse(Run(() => his.Register(refused.ToString())))["errorCode"]);
                // Discharge on the same instance, after the second refusal, must still give 0.
                Assert.Equal(0, (int)JObject.Parse(Run(() => his.Register(Z6Input("1001", id, Zhang).ToString()), Ok<OutpatientRegistration>()))["errorCode"]);
            }
            finally { Discharge(id); }
        }

        [Fact]
        public void Z2C_the_platform_does_not_hold_is_cancelled_at_the_centre_and_reported()
        {
            // centreOnly opens the visit only at the centre. Z2C then succeeds there but fails on
            // the platform, and the reply reports both while CtrVisit shows state 0.
            string id = Open("1001", centreOnly: true);
            JObject reply = Call("Register", HisInput("Z2C", new JObject { ["admID"] = "1001", ["mdtrt_id"] = id, ["psn_no"] = Zhang, ["billID"] = "B1001" }));
            Assert.Equal(-1, (int)reply["errorCode"]);
            Assert.StartsWith("中心取消登记成功但云HIS平台取消失败，请联系管理员！未找到有效的登记记录", (string)reply["errorMessage"]);
            Assert.Equal(0L, (long)Row($"select state from CtrVisit where mdtrt_id = '{id}'")["state"]);
        }

        /// <summary>Z2 as the HIS sends it after its Z1 card read (张三's unless given).</summary>
        static JObject Admit(string admID, Answer dialog, JObject card = null) => Admit(admID, new[] { dialog }, card);
        /// <summary>
        /// Reads Zhang's Z1 card unless one is given, then puts the card in again before Z2, the
        /// order the HIS uses. billID is B plus the admID, for example B1001.
        /// </summary>
        static JObject Admit(string admID, Answer[] dialogs, JObject card = null)
        {
            card = card ?? Read("Z1");
            Card();
            var input = Input("Z2", new JObject { ["admID"] = admID, ["billID"] = "B" + admID, ["patientInfo"] = card["result"] });
            return Call("Register", input, dialogs);
        }

        /// <summary>
        /// Zhang's area is 110100 and anyone else's 120100. The area goes in both
        /// patientInfo.certInfo and insuAdmObj, and the discharge time in insuAdmObj.disDateTime.
        /// </summary>
        static JObject Z6Input(string admID, string id, string psn) => HisInput("Z6", new JObject
        {
            ["admID"] = admID, ["mdtrt_id"] = id, ["psn_no"] = psn,
            ["patientInfo"] = new JObject { ["certInfo"] = new JObject { ["insuplc_admdvs"] = psn == Zhang ? "110100" : "120100" } }
        }, psn == Zhang ? "110100" : "120100", "2026-01-02 10:30");

        /// <summary>Takes an admission this test made back at the centre, so ipt no ZY100x is free again.</summary>
        static void Discharge(string id)
        {
            // id is null when a registration failed, so there is nothing to release.
            if (id != null) Centre("2404", new JObject { ["data"] = new JObject { ["mdtrt_id"] = id } });
        }
    }
}
