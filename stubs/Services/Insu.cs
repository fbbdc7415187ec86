// Part of the stand-in for the hospital's insurance platform service "insu" (path /insu, codes 0901xxxx), which cannot
// be had here. Request {code, params:[{...}], ...}; reply {errorCode, errorMessage, ...} where each code's data lives
// where the client reads it. State: the MedInsu_Tables.* tables (src/Settings/MedInsu_Tables.sql).
using Newtonsoft.Json.Linq;

/// <summary>
/// Answers insurance-platform requests by their code, reading and writing the MedInsu_Tables tables
/// through Program.Rows, Exec and Insert. Most codes read the first params object, but 09010045 to
/// 09010048 take their rows from the whole params array and their hospital, admission and visit
/// keys from the request itself. S turns the first non-null of several keys into a string, or "" if
/// none is found, so missing fields become empty SQL parameters rather than nulls. Every reply goes
/// through Ok (errorCode 0, with optional data under one key) or Err (errorCode -1 with a message).
/// Registration (09010044) and clearing-record (09010067) cancellations set ValidFlag to -1 only on
/// rows still at 1. Settlement cancellation (09010052) also adds a copied row with BillType -1
/// under the new setl_id. It only finds a row with BillType 1 and ValidFlag 1, such as one written
/// by 09010051, whose SettlementColumns map gives each column the first value written.
/// </summary>
static class Insu
{
    // 09010051: settlement JSON keys (centre S2101 output.result and the client's additions) -> Settlement columns.
    static readonly Dictionary<string, string[]> SettlementColumns = new()
    {
        ["setl_time"] = new[] { "SettlementTime" }, ["cvlserv_pay"] = new[] { "CivilserviceAllowancePay" },
        ["hifp_pay"] = new[] { "HealthInsurancePay" }, ["hifdm_pay"] = new[] { "HealthInsurancePay" },
        ["med_type"] = new[] { "MedicalType" }, ["brdy"] = new[] { "BirthDay" }, ["naty"] = new[] { "Nation" },
        ["psn_cash_pay"] = new[] { "PersonCashPay" }, ["certno"] = new[] { "CertificateNO" },
        ["hifmi_pay"] = new[] { "SeriousIllnessPay" }, ["psn_no"] = new[] { "PersonnelNO" },
        ["act_pay_dedc"] = new[] { "ActualPayDeductible" }, ["mdtrt_cert_type"] = new[] { "MdtrtCertType" },
        ["balc"] = new[] { "Balance" }, ["medins_setl_id"] = new[] { "OrganSettlementID" },
        ["psn_cert_type"] = new[] { "CertificateType" }, ["acct_mulaid_pay"] = new[] { "AccountMutualAidAmount" },
        ["clr_way"] = new[] { "ClearingWay" }, ["hifob_pay"] = new[] { "LargeExpensesSupplementPay" },
        ["oth_pay"] = new[] { "OtherPay" }, ["medfee_sumamt"] = new[] { "Sumamt" },
        ["hifes_pay"] = new[] { "EnterpriseSupplementPay" }, ["gend"] = new[] { "Gender" }, ["mdtrt_id"] = new[] { "MdtrtID" },
        ["acct_pay"] = new[] { "AccountPaySumamt" }, ["fund_pay_sumamt"] = new[] { "FundPaySumamt" },
        ["fulamt_ownpay_amt"] = new[] { "OwnPayAmount" }, ["hosp_part_amt"] = new[] { "HospitalPartAmount" },
        ["setl_id"] = new[] { "SettlementID" }, ["inscp_scp_amt"] = new[] { "InPolicyRangeAmount" },
        ["insutype"] = new[] { "InsuranceType", "insutype" }, ["maf_pay"] = new[] { "MedicalAssistPay" },
        ["psn_name"] = new[] { "PatientName" }, ["psn_part_amt"] = new[] { "PersonPaySumamt" },
        ["clr_optins"] = new[] { "ClearingOrgan" }, ["pool_prop_selfpay"] = new[] { "HealthInsuranceRatio" },
        ["psn_type"] = new[] { "PersonType" }, ["overlmt_selfpay"] = new[] { "OverLimitAmount" },
        ["preselfpay_amt"] = new[] { "PreSelfPayAmount" }, ["age"] = new[] { "Age" },
        ["clr_type"] = new[] { "ClearingType", "clr_type" }, ["admID"] = new[] { "AdmID", "Adm_Dr" },
        ["billID"] = new[] { "BillID" }, ["recordID"] = new[] { "RecordID" },
        ["interfaceDr"] = new[] { "InterfaceDr", "Interface_Dr" }, ["HospitalDr"] = new[] { "Hosp_Dr" },
    };

    public static JObject Handle(JObject req)
    {
        string code = (string)req["code"];
        var p = (req["params"] as JArray)?.FirstOrDefault() as JObject ?? new JObject();
        switch (code)
        {
            case "09010059": case "09010061": case "09010063": case "09010068": case "09010069":
                return Ok("result", new JObject { ["data"] = Program.Rows((string)p["sqlStr"]) });
            case "09010003":
                return Ok("result", new JObject
                {
                    ["data"] = Program.Rows("SELECT * FROM MedInsu_Tables.Interface WHERE HospitalDr = @h AND (@dr = '' OR ID = @dr)"
                        + " AND (@id = '' OR InterfaceID = @id) ORDER BY ID",
                        new JObject { ["h"] = S(p, "HospitalDr"), ["dr"] = S(p, "InterfaceDr"), ["id"] = S(p, "InterfaceID") })
                });
            case "09010021":
                {
                    var inParam = p["inParam"] as JObject ?? new JObject(); var outParam = p["outParam"] as JObject ?? new JObject();
                    Program.Insert("MedInsu_Tables.TradeLog", new JObject
                    {
                        ["Hosp_Dr"] = p["HospitalDr"], ["Interface_Dr"] = p["InterfaceDr"], ["infno"] = S(inParam, "infno"),
                        ["msgid"] = S(inParam, "msgid"), ["psn_no"] = p["psn_no"], ["infcode"] = S(outParam, "infcode"),
                        ["inParam"] = inParam.ToString(), ["outParam"] = outParam.ToString(), ["updateUserID"] = p["updateUserID"],
                        ["OccurTime"] = Program.Now()
                    });
                    return Ok();
                }
            case "09010037":
                {
                    var max = Program.Rows("SELECT max(VersionNO) AS v FROM MedInsu_Tables.Directory WHERE Hosp_Dr = @h AND Interface_Dr = @i AND HisType = @t",
                        new JObject { ["h"] = S(p, "HospitalDr", "HospitalID"), ["i"] = S(p, "InterfaceDr", "InterfaceID"), ["t"] = S(p, "HisType") });
                    return Ok("MaxVersionNO", max[0]["v"].Type == JTokenType.Null ? "" : max[0]["v"]);
                }
            case "09010044":
                if (S(p, "ValidFlag") != "-1")
                {
                    Program.Insert("MedInsu_Tables.Register", p);
                    return Ok();
                }
                return Program.Exec("UPDATE MedInsu_Tables.Register SET ValidFlag = -1, CancleRegDate = @d, updateUserID = @u WHERE HospitalDr = @h"
                        + " AND InterfaceDr = @i AND AdmID = @adm AND InsuRegID = @reg AND ValidFlag = 1",
                        new JObject { ["d"] = S(p, "CancleRegDate"), ["u"] = S(p, "updateUserID"), ["h"] = S(p, "HospitalDr"),
                            ["i"] = S(p, "InterfaceDr"), ["adm"] = S(p, "AdmID"), ["reg"] = S(p, "InsuRegID") }) > 0
                    ? Ok() : Err("未找到有效的登记记录：" + S(p, "AdmID") + "/" + S(p, "InsuRegID"));
            case "09010050":
                {
                    var rows = Program.Rows("SELECT * FROM MedInsu_Tables.Register WHERE HospitalDr = @h AND InterfaceDr = @i AND AdmID = @adm"
                        + " AND InsuRegID = @reg AND Type = @t AND ValidFlag = 1 ORDER BY rowid DESC LIMIT 1",
                        new JObject { ["h"] = S(p, "HospitalDr"), ["i"] = S(p, "InterfaceDr"), ["adm"] = S(p, "admID"),
                            ["reg"] = S(p, "mdtrt_id"), ["t"] = S(p, "Type") });
                    return rows.Count > 0 ? Ok("data", rows[0]) : Err("未找到有效的登记记录：" + S(p, "admID") + "/" + S(p, "mdtrt_id"));
                }
            case "09010045":
                return FeeRows(req);
            case "09010046":
                foreach (JObject row in req["params"])
                {
                    var values = (JObject)row.DeepClone();
                    values["Hosp_Dr"] = req["HospitalDr"]; values["AdmID"] = req["admID"]; values["MdtrtID"] = req["mdtrt_id"];
                    values["updateUserID"] = req["updateUserID"]; values["OccurTime"] = Program.Now();
                    Program.Insert("MedInsu_Tables.FeeDetail", values);
                }
                return Ok();
            case "09010047":
                foreach (JObject row in req["params"])
                {
                    var set = new JObject();
                    foreach (var c in new[] { "det_item_fee_sumamt", "cnt", "pric", "pric_uplmt_amt", "selfpay_prop", "fulamt_ownpay_amt",
                                              "overlmt_amt", "preselfpay_amt", "inscp_scp_amt", "chrgitm_lv", "med_chrgitm_type" })
                        if (row[c] != null && row[c].Type != JTokenType.Null && (string)row[c] != "") set[c] = row[c];
                    var ps = new JObject(set.Properties()) { ["h"] = req["HospitalDr"], ["m"] = req["mdtrt_id"], ["sn"] = S(row, "feedetl_sn") };
                    if (set.Count > 0 && Program.Exec("UPDATE MedInsu_Tables.FeeDetail SET " + string.Join(",", set.Properties().Select(x => x.Name + " = @" + x.Name))
                            + " WHERE Hosp_Dr = @h AND MdtrtID = @m AND feedetl_sn = @sn", ps) == 0)
                        return Err("未找到费用明细：" + S(row, "feedetl_sn"));
                }
                return Ok();
            case "09010048":
                Program.Exec("DELETE FROM MedInsu_Tables.FeeDetail WHERE Hosp_Dr = @h AND AdmID = @adm AND MdtrtID = @m",
                    new JObject { ["h"] = S(req, "HospitalDr"), ["adm"] = S(req, "admID"), ["m"] = S(req, "mdtrt_id") });
                return Ok();
            case "09010051":
                {
                    var values = new JObject();
                    foreach (var x in p.Properties())
                        foreach (var col in SettlementColumns.TryGetValue(x.Name, out var cols) ? cols : new[] { x.Name })
                            if (values[col] == null) values[col] = x.Value;
                    Program.Insert("MedInsu_Tables.Settlement", values);
                    return Ok();
                }
            case "09010056":
                foreach (JObject row in p["setldetail"] ?? new JArray())
                {
                    var values = (JObject)row.DeepClone();
                    values["Hosp_Dr"] = p["HospitalDr"]; values["Interface_Dr"] = p["InterfaceDr"]; values["MdtrtID"] = p["MdtrtID"];
                    values["SettlementID"] = p["SettlementID"]; values["AdmID"] = p["AdmID"]; values["updateUserID"] = p["updateUserID"];
                    Program.Insert("MedInsu_Tables.SettlementDetail", values);
                }
                return Ok();
            case "09010052":
                return CancelSettlement(p);
            case "09010054":
                return ConvertPatientInfo(p);
            case "09010067":
                {
                    var values = (JObject)p.DeepClone();
                    values["Hosp_Dr"] = p["HospitalDr"] ?? req["HospitalDr"]; values["Interface_Dr"] = p["InterfaceDr"] ?? req["InterfaceDr"];
                    values["updateUserID"] = p["updateUserID"] ?? req["updateUserID"];
                    var key = new JObject { ["h"] = values["Hosp_Dr"], ["i"] = values["Interface_Dr"], ["a"] = S(p, "ApplyID"), ["u"] = values["updateUserID"] };
                    if (S(p, "ValidFlag") == "-1")
                        return Program.Exec("UPDATE MedInsu_Tables.ClearingRecord SET ValidFlag = -1, updateUserID = @u WHERE Hosp_Dr = @h AND Interface_Dr = @i"
                            + " AND ApplyID = @a AND ValidFlag = 1", key) > 0 ? Ok() : Err("未找到有效的清算记录：" + S(p, "ApplyID"));
                    Program.Exec("DELETE FROM MedInsu_Tables.ClearingRecord WHERE Hosp_Dr = @h AND Interface_Dr = @i AND ApplyID = @a", key);
                    Program.Insert("MedInsu_Tables.ClearingRecord", values);
                    return Ok();
                }
            default:
                return Err("未知的交易编码：" + code);
        }
    }

    // 09010045: HIS fee rows (HIS 05110003 result[]) -> 2301 feedetail rows, each HIS item matched to its catalogue code.
    static JObject FeeRows(JObject req)
    {
        var data = new JArray();
        var unmatched = new List<string>();
        foreach (JObject fee in req["params"] ?? new JArray())
        {
            var item = Program.Rows("SELECT Code FROM MedInsu_Tables.Directory WHERE Hosp_Dr = @h AND Interface_Dr = @i AND HisCode = @c",
                new JObject { ["h"] = S(req, "HospitalDr"), ["i"] = S(req, "InterfaceDr"), ["c"] = S(fee, "hisItemCode") });
            if (item.Count == 0) { unmatched.Add(S(fee, "hisItemCode") + " " + S(fee, "hisItemName")); continue; }
            data.Add(new JObject
            {
                ["feedetl_sn"] = S(fee, "recordID"), ["mdtrt_id"] = S(req, "mdtrt_id"), ["psn_no"] = S(req, "psn_no"),
                ["chrg_bchno"] = S(fee, "billID"), ["med_type"] = S(req, "med_type"), ["fee_ocur_time"] = S(fee, "occurTime"),
                ["med_list_codg"] = item[0]["Code"], ["medins_list_codg"] = S(fee, "hisItemCode"),
                ["det_item_fee_sumamt"] = fee["amount"], ["cnt"] = fee["qty"], ["pric"] = fee["price"],
                ["bilg_dept_codg"] = S(fee, "deptCode"), ["bilg_dept_name"] = S(fee, "deptName"),
                ["bilg_dr_codg"] = S(fee, "drCode"), ["bilg_dr_name"] = S(fee, "drName"), ["hosp_appr_flag"] = "1", ["memo"] = ""
            });
        }
        return unmatched.Count > 0 ? Err("以下项目未对照医保目录：" + string.Join("，", unmatched)) : Ok("data", data);
    }

    // 09010052: the settlement turns invalid and a reversal row (BillType -1, the centre's new setl_id) nets it out.
    static JObject CancelSettlement(JObject p)
    {
        var ps = new JObject { ["h"] = S(p, "HospitalDr"), ["s"] = S(p, "setl_id"), ["m"] = S(p, "mdtrt_id"), ["n"] = S(p, "newSetlId"),
            ["t"] = Program.Now(), ["msgid"] = S(p, "msgid"), ["u"] = S(p, "updateUserID") };
        var row = Program.Rows("SELECT rowid AS r FROM MedInsu_Tables.Settlement WHERE Hosp_Dr = @h AND SettlementID = @s AND MdtrtID = @m"
            + " AND BillType = 1 AND ValidFlag = 1", ps);
        if (row.Count == 0) return Err("未找到有效的结算记录：" + S(p, "setl_id"));
        if (S(p, "newSetlId") == "") return Err("撤销结算ID为空");
        ps["r"] = row[0]["r"];
        Program.Exec("UPDATE MedInsu_Tables.Settlement SET ValidFlag = -1, updateUserID = @u WHERE rowid = @r;"
            + " INSERT INTO MedInsu_Tables.Settlement SELECT * FROM MedInsu_Tables.Settlement WHERE rowid = @r;"
            + " UPDATE MedInsu_Tables.Settlement SET SettlementID = @n, BillType = -1, OccurTime = @t, SettlementTime = @t, msgid = @msgid"
            + " WHERE rowid = last_insert_rowid()", ps);
        return Ok();
    }

    // 09010054: the centre's 1101 output with each insutype code turned into its dictionary name (code kept as insutype_old).
    static JObject ConvertPatientInfo(JObject p)
    {
        var output = p["output"] as JObject ?? new JObject();
        var insuinfo = new JArray();
        foreach (JObject x in output["insuinfo"] ?? new JArray())
        {
            var row = (JObject)x.DeepClone();
            var name = Program.Rows("SELECT Name FROM MedInsu_Tables.Dictionary WHERE Hosp_Dr = @h AND Interface_Dr = @i AND Type = 'insutype' AND Code = @c",
                new JObject { ["h"] = S(p, "hospitalDr"), ["i"] = S(p, "interfaceDr"), ["c"] = S(x, "insutype") });
            row["insutype_old"] = S(x, "insutype");
            row["insutype"] = name.Count > 0 ? name[0]["Name"] : S(x, "insutype");
            insuinfo.Add(row);
        }
        return Ok("result", new JObject { ["baseinfo"] = output["baseinfo"] ?? new JObject(), ["insuinfo"] = insuinfo, ["idetinfo"] = output["idetinfo"] ?? new JArray() });
    }

    static string S(JObject o, params string[] keys) =>
        keys.Select(k => o[k]).FirstOrDefault(t => t != null && t.Type != JTokenType.Null)?.ToString() ?? "";

    static JObject Ok(string key = null, JToken value = null)
    {
        var jo = new JObject { ["errorCode"] = 0, ["errorMessage"] = "" };
        if (key != null) jo[key] = value;
        return jo;
    }

    public static JObject Err(string message) => new JObject { ["errorCode"] = -1, ["errorMessage"] = message };
}
