// Part of the stand-in for the HIS service (path /his, codes 0511xxxx), which cannot be had here. Request
// {code, params:[{...}], session}; reply {errorCode, errorMessage, ...}. State: the His* tables of Seed.sql.
using Newtonsoft.Json.Linq;

/// <summary>
/// Answers HIS requests by their code, using the admID from the first params object, with reads and
/// writes on the HisAdmission, HisDiagnosis and HisFee tables. Every code it handles first checks
/// that the admission row exists, so the later [0] lookups find a row. Ok merges each code's data
/// into a zero-error reply, and failures use Insu.Err, so both services reply in the same shape.
/// </summary>
static class His
{
    const string MdtrtInfoColumns = "atddr_no, chfpdr_name, adm_dept_codg, adm_dept_name, adm_bed, coner_name, tel, begntime, ipt_no,"
        + " medrcdno, adm_diag_dscr, main_cond_dscr, fpsc_no, matn_type, birctrl_type, latechb_flag, geso_val, fetts, fetus_cnt,"
        + " pret_flag, birctrl_matn_date, dise_type_code";

    public static JObject Handle(JObject req)
    {
        string code = (string)req["code"];
        var p = (req["params"] as JArray)?.FirstOrDefault() as JObject ?? new JObject();
        var ps = new JObject { ["adm"] = p["admID"]?.ToString() ?? "" };
        if (new[] { "05110001", "05110002", "05110003", "05110004", "05110021" }.Contains(code) && Program.Rows("SELECT 1 FROM HisAdmission WHERE AdmID = @adm", ps).Count == 0)
            return Insu.Err("未找到就诊记录：" + ps["adm"]);
        switch (code)
        {
            case "05110001":
                return Ok(new JObject
                {
                    ["mdtrtinfo"] = Program.Rows("SELECT " + MdtrtInfoColumns + " FROM HisAdmission WHERE AdmID = @adm", ps)[0],
                    ["diseinfo"] = Program.Rows("SELECT diag_type, diaTypeCode, maindiag_flag, diag_code, diag_name, diag_srt_no, diag_dept,"
                        + " dise_dor_no, dise_dor_name, diag_time, vali_flag FROM HisDiagnosis WHERE AdmID = @adm ORDER BY rowid", ps)
                });
            case "05110002":
                ps["m"] = p["mdtrt_id"]?.ToString(); ps["i"] = p["interfaceDr"]?.ToString(); ps["b"] = p["billID"]?.ToString(); ps["t"] = Program.Now();
                Program.Exec("UPDATE HisAdmission SET InsuMdtrtID = @m, InsuInterfaceDr = @i, InsuBillID = @b, InsuRegState = 1, InsuRegTime = @t"
                    + " WHERE AdmID = @adm", ps);
                return Ok(new JObject());
            case "05110004":
                return Program.Exec("UPDATE HisAdmission SET InsuMdtrtID = NULL, InsuInterfaceDr = NULL, InsuBillID = NULL, InsuRegState = 0,"
                    + " InsuRegTime = NULL WHERE AdmID = @adm AND InsuRegState = 1", ps) > 0
                    ? Ok(new JObject()) : Insu.Err("该就诊未做医保登记：" + ps["adm"]);
            case "05110003":
                ps["b"] = p["billID"]?.ToString() ?? ""; ps["r"] = p["recordID"]?.ToString() ?? "";
                return Ok(new JObject
                {
                    ["result"] = Program.Rows("SELECT AdmID AS admID, billID, recordID, hisItemCode, hisItemName, qty, price, amount, deptCode,"
                        + " deptName, drCode, drName, occurTime FROM HisFee WHERE AdmID = @adm AND (@b = '' OR billID = @b)"
                        + " AND (@r = '' OR recordID = @r) ORDER BY recordID", ps)
                });
            case "05110021":
                return Ok(new JObject { ["result"] = Program.Rows("SELECT PatName AS patName FROM HisAdmission WHERE AdmID = @adm", ps)[0] });
            default:
                return Insu.Err("未知的交易编码：" + code);
        }
    }

    static JObject Ok(JObject data)
    {
        var jo = new JObject { ["errorCode"] = 0, ["errorMessage"] = "" };
        jo.Merge(data);
        return jo;
    }
}
