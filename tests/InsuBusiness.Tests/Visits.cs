// What the patient, register, fee and settlement tests share: the card read as the cashier does it before a
// registration, and visits opened straight at the stand-ins where a test starts from one.
using System;
using System.Windows.Forms;
using MedicalInsurance.Forms;
using Newtonsoft.Json.Linq;
using SolbeRix.Forms;
using static InsuBusiness.Tests.Host;

namespace InsuBusiness.Tests
{
    public static class Visits
    {
        public const string Zhang = "11000000000000000001", Li = "11000000000000000002";

        public static Answer Ok<T>() where T : Form => On<T>(f => Click(f, "btOK"));
        public static Answer Cancel<T>() where T : Form => On<T>(f => Click(f, "btCancel"));

        /// <summary>GetPatientInfo (M1 or Z1) with the card in and both dialogs answered OK; gives the whole reply.</summary>
        public static JObject Read(string type, string name = "张三", string certno = "110101199001011234", string admdvs = "110100")
        {
            Card(name, certno, admdvs);
            return Call("GetPatientInfo", Input(type), Ok<ChooseCard>(), Ok<PatientInsuInfo>());
        }

        /// <summary>The HIS's input with insuAdmObj, as it sends it for every type but Z2.</summary>
        public static JObject HisInput(string businessType, JObject param, string admdvs = "110100", string disDateTime = null)
        {
            JObject jo = Input(businessType, param);
            jo["insuAdmObj"] = new JObject { ["insuplc_admdvs"] = admdvs };
            if (disDateTime != null) jo["insuAdmObj"]["disDateTime"] = disDateTime;
            return jo;
        }

        public static JObject Centre(string infno, JObject input) => Post("center", new JObject
        {
            ["infno"] = infno, ["msgid"] = "T" + DateTime.Now.Ticks, ["fixmedins_code"] = "H11010100001", ["input"] = input
        });

        /// <summary>
        /// A visit open at the centre (2401 inpatient, 2201 outpatient, its own ipt no) and, unless centreOnly, in the
        /// platform's Register and the HIS admission, as a registration leaves them; gives its mdtrt_id.
        /// </summary>
        public static string Open(string admID, bool inpatient = true, string psn = Zhang, bool centreOnly = false)
        {
            string no = "T" + Guid.NewGuid().ToString("N").Substring(0, 10);
            var m = new JObject { ["psn_no"] = psn, ["ipt_no"] = no, ["ipt_otp_no"] = no, ["med_type"] = inpatient ? "21" : "11" };
            JObject reply = inpatient ? Centre("2401", new JObject { ["mdtrtinfo"] = m }) : Centre("2201", new JObject { ["data"] = m });
            string id = (string)reply.SelectToken(inpatient ? "output.result.mdtrt_id" : "output.data.mdtrt_id");
            if (centreOnly) return id;
            Post("insu", new JObject { ["code"] = "09010044", ["params"] = new JArray(new JObject
            {
                ["HospitalDr"] = 55, ["InterfaceDr"] = 1, ["AdmID"] = admID, ["PersonalNO"] = psn, ["InsuRegID"] = id,
                ["InsuType"] = psn == Zhang ? "310" : "390", ["MedicalType"] = m["med_type"], ["CertificateType"] = "02",
                ["CertificateNO"] = psn == Zhang ? "110101199001011234" : "110101198502025678",
                ["InsuranceAreaCode"] = psn == Zhang ? "110100" : "120100", ["RegState"] = 1, ["ValidFlag"] = 1, ["Type"] = 1
            }) });
            Post("his", new JObject { ["code"] = "05110002", ["params"] = new JArray(new JObject
            {
                ["admID"] = admID, ["mdtrt_id"] = id, ["interfaceDr"] = 1, ["billID"] = "B" + admID
            }) });
            return id;
        }

        /// <summary>A Settlement params[0] as the HIS sends it for M4/Z4 (no account pay, so balances stay put).</summary>
        public static JObject SettleParam(string admID, string mdtrtID, decimal sumamt, string psn = Zhang) => new JObject
        {
            ["admID"] = admID, ["billID"] = "B" + admID, ["recordID"] = "", ["psn_no"] = psn, ["mdtrt_id"] = mdtrtID,
            ["mdtrt_cert_type"] = "02", ["mdtrt_cert_no"] = psn == Zhang ? "110101199001011234" : "110101198502025678",
            ["med_type"] = admID.StartsWith("2") ? "11" : "21", ["medfee_sumamt"] = sumamt, ["psn_setlway"] = "01",
            ["chrg_bchno"] = "B" + admID, ["insutype"] = psn == Zhang ? "310" : "390", ["acct_used_flag"] = "0"
        };

        /// <summary>The first row a query on the stand-ins gives (null when none).</summary>
        public static JObject Row(string sql) => (JObject)Sql(sql).First;
    }
}
