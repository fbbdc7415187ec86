// Stand-in for the medical-insurance centre (path /center), which cannot be had here. It keeps its own insured
// persons, visits, fees, settlements, files and clearing applications in the CtrXxx tables of the main db and answers
// the trades the client calls. Every reply carries infcode (0 success, -1 refusal), err_msg and output.
// Settlement rule of the stand-in: the fund pays 90% (insutype 310) or 70% (others) of the policy-range amount
// (fees less full self-pay 丙类, over-limit and 乙类 self-pay parts); the account pays up to its balance when
// acct_used_flag is 1; cash pays the rest. An encrypted trade (input is a string) is read with the keys of
// EncrypInfo.ini [WelriRenEncrypt] (SM4/ECB/PKCS7 of UTF-8, base64; cainfo checked as SM3withSM2 over
// infno|msgid|mdtrtarea_admvs|insuplc_admdvs|infver|inf_time|fixmedins_code|sign_no|input) and its output encrypted.
using System.Globalization;
using System.IO.Compression;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Org.BouncyCastle.Asn1.GM;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Encoders;

static class Center
{
    class Refusal : Exception { public Refusal(string m) : base(m) { } }
    static Refusal No(string m) => new Refusal(m);
    static long seq;

    public static void Init()
    {
        Program.Exec(@"
CREATE TABLE IF NOT EXISTS CtrPerson(psn_no TEXT PRIMARY KEY, psn_name TEXT, psn_cert_type TEXT, certno TEXT, gend TEXT,
  naty TEXT, brdy TEXT, insutype TEXT, psn_type TEXT, insuplc_admdvs TEXT, emp_name TEXT, cvlserv_flag TEXT, balc REAL NOT NULL);
CREATE TABLE IF NOT EXISTS CtrSign(sign_no TEXT PRIMARY KEY, opter_no TEXT, mac TEXT, ip TEXT, sign_time TEXT);
CREATE TABLE IF NOT EXISTS CtrVisit(mdtrt_id TEXT PRIMARY KEY, psn_no TEXT, ipt_otp_no TEXT, kind TEXT, insutype TEXT,
  med_type TEXT, begntime TEXT, endtime TEXT, state INTEGER, mdtrtinfo TEXT, diseinfo TEXT, fixmedins_code TEXT);
CREATE TABLE IF NOT EXISTS CtrFee(mdtrt_id TEXT, feedetl_sn TEXT, row TEXT, det_item_fee_sumamt REAL NOT NULL,
  fulamt_ownpay_amt REAL NOT NULL, overlmt_amt REAL NOT NULL, preselfpay_amt REAL NOT NULL, inscp_scp_amt REAL NOT NULL,
  PRIMARY KEY(mdtrt_id, feedetl_sn));
CREATE TABLE IF NOT EXISTS CtrSetl(setl_id TEXT PRIMARY KEY, infno TEXT, mdtrt_id TEXT, psn_no TEXT, insutype TEXT,
  clr_type TEXT, clr_optins TEXT, setl_time TEXT, medfee_sumamt REAL NOT NULL, fund_pay_sumamt REAL NOT NULL,
  acct_pay REAL NOT NULL, psn_cash_pay REAL NOT NULL, billtype INTEGER, valid INTEGER, orig_setl_id TEXT,
  main_setl_id TEXT, msgid TEXT, fixmedins_code TEXT, result TEXT, detail TEXT);
CREATE TABLE IF NOT EXISTS CtrFile(file_qury_no TEXT PRIMARY KEY, filename TEXT, data BLOB, upload_time TEXT);
CREATE TABLE IF NOT EXISTS CtrClr(clr_appy_evt_id TEXT PRIMARY KEY, infno TEXT, clr_type TEXT, data_ym TEXT, data TEXT,
  valid INTEGER, appy_time TEXT);
CREATE TABLE IF NOT EXISTS CtrCatalogue(med_list_codg TEXT PRIMARY KEY, med_list_name TEXT, chrgitm_lv TEXT,
  med_chrgitm_type TEXT, pric_uplmt_amt REAL NOT NULL, selfpay_prop REAL NOT NULL);
INSERT OR IGNORE INTO CtrPerson VALUES
 ('11000000000000000001','张三','01','110101199001011234','1','01','1990-01-01','310','1101','110100','测试单位','0',1000.00),
 ('11000000000000000002','李四','01','110101198502025678','1','01','1985-02-02','390','1501','120100','','0',200.00);
INSERT OR IGNORE INTO CtrCatalogue VALUES
 ('XJ01CAA040A001010100001','阿莫西林胶囊','01','09',0,0), ('ZA01BAF0101010100002','复方甘草片','02','11',0,0.1),
 ('XB05BBA224B002010100003','氯化钠注射液','01','09',0,0), ('001103000010000','普通病房床位费','01','01',25,0),
 ('250101001000000','血细胞分析','01','04',0,0), ('001102000010000','门诊诊查费','01','02',0,0),
 ('C14010101000000000001','一次性使用输液器','03','08',0,1);
-- the centre's record of the platform seed's earlier settlements (Seed.sql, SETL-SEED-0001..0007); 0008 is the centre's
-- alone, a settlement the hospital's records lack
WITH s(infno, setl, mdtrt, psn, insu, clr, admdvs, t, bill, valid, orig, sumamt, fund, acct, cash) AS (VALUES
 ('2207','SETL-SEED-0001','MDTRT-SEED-0001','11000000000000000001','310','11','110100',
  strftime('%Y-%m-%d 09:30:00','now','localtime'),1,1,NULL,300.00,180.00,100.00,20.00),
 ('2304','SETL-SEED-0002','MDTRT-SEED-0002','11000000000000000001','310','21','110100',
  strftime('%Y-%m-%d 10:00:00','now','localtime','start of month','-1 month','+9 days'),1,1,NULL,1200.00,840.00,300.00,60.00),
 ('2304','SETL-SEED-0003','MDTRT-SEED-0003','11000000000000000002','390','21','120100',
  strftime('%Y-%m-%d 15:20:00','now','localtime','start of month','-1 month','+11 days'),1,1,NULL,800.00,480.00,200.00,120.00),
 ('2207','SETL-SEED-0004','MDTRT-SEED-0004','11000000000000000002','390','11','120100',
  strftime('%Y-%m-%d 11:00:00','now','localtime','start of month','-1 month','+14 days'),1,0,NULL,150.00,90.00,0.00,60.00),
 ('2208','SETL-SEED-0005','MDTRT-SEED-0004','11000000000000000002','390','11','120100',
  strftime('%Y-%m-%d 11:30:00','now','localtime','start of month','-1 month','+14 days'),-1,1,'SETL-SEED-0004',150.00,90.00,0.00,60.00),
 ('2304','SETL-SEED-0006','MDTRT-SEED-0006','11000000000000000003','310','21','519900',
  strftime('%Y-%m-%d 14:00:00','now','localtime','start of month','-1 month','+4 days'),1,1,NULL,1800.00,1350.00,360.00,90.00),
 ('2207','SETL-SEED-0007','MDTRT-SEED-0007','11000000000000000003','310','11','510000',
  strftime('%Y-%m-%d 09:15:00','now','localtime','start of month','-1 month','+19 days'),1,1,NULL,260.00,180.00,60.00,20.00),
 ('2207','SETL-SEED-0008','MDTRT-SEED-0008','11000000000000000003','310','11','510000',
  strftime('%Y-%m-%d 16:40:00','now','localtime','start of month','-1 month','+21 days'),1,1,NULL,88.00,60.00,20.00,8.00))
INSERT OR IGNORE INTO CtrSetl SELECT setl, infno, mdtrt, psn, insu, clr, admdvs, t, sumamt, fund, acct, cash, bill, valid, orig,
 NULL, 'H11010100001' || strftime('%Y%m%d%H%M%S0000', t), 'H11010100001',
 json_object('setl_id',setl,'mdtrt_id',mdtrt,'psn_no',psn,'insutype',insu,'setl_time',t,'medfee_sumamt',bill*sumamt,
  'fund_pay_sumamt',bill*fund,'acct_pay',bill*acct,'psn_cash_pay',bill*cash,'clr_optins',admdvs,'clr_way','1','clr_type',clr), '[]'
FROM s;");
    }

    public static JObject Handle(JObject req)
    {
        string infno = S(req["infno"]);
        bool enc = req["input"]?.Type == JTokenType.String;
        Program.Exec("BEGIN");
        try
        {
            JObject inp = enc ? Decrypt(req) : req["input"] as JObject ?? new JObject();
            JObject o = infno == "9102" ? Download(inp["fsDownloadIn"]) : Trade(infno, req, inp);
            Program.Exec("COMMIT");
            if (o["$raw"] != null) return o;
            return new JObject { ["infcode"] = 0, ["err_msg"] = "", ["inf_refmsgid"] = NewId("R"),
                ["output"] = enc ? Sm4(true, o.ToString(Formatting.None)) : o };
        }
        catch (Exception ex)
        {
            Program.Exec("ROLLBACK");
            if (ex is not Refusal) Console.WriteLine(ex);
            return new JObject { ["infcode"] = -1, ["err_msg"] = ex.Message, ["output"] = new JObject() };
        }
    }

    static JObject Trade(string infno, JObject req, JObject inp)
    {
        JToken d = inp["data"];
        switch (infno)
        {
            case "9001": return SignIn(inp["signin"]);
            case "1101": return PersonInfo(d);
            case "2201": return new JObject { ["data"] = Admit(req, d, "1", null) };
            case "2401": return new JObject { ["result"] = Admit(req, inp["mdtrtinfo"], "2", inp["diseinfo"]) };
            case "2202": case "2404": return Unadmit(d, infno == "2202" ? "1" : "2");
            case "2203A": case "2402": return Diagnose(inp, infno == "2402");
            case "2405": return Undischarge(d);
            case "2301": return Fees(inp["feedetail"] as JArray);
            case "2302": case "2205": return DeleteFees(infno, d is JArray a ? a : new JArray(d ?? new JObject()));
            case "2207": case "2304": return Settle(req, infno, d);
            case "2208": case "2305": case "S2102": return Reverse(req, infno, d);
            case "S2101": return MutualAid(req, d);
            case "3201": return Check(req, d);
            case "3202": return CheckDetail(req, d);
            case "9101": return Upload(inp["fsUploadIn"]);
            case "3203": case "S3203": return Apply(infno, d);
            case "3204": case "S3204": return Unapply(infno, d);
            case "S3501": return OthPlcCheck(d as JArray);
            case "1301": return Catalogue();
            case "1901": return Dictionary(d);
            default: throw No("中心不支持该交易：" + infno);
        }
    }

    // 9001 签到
    static JObject SignIn(JToken s)
    {
        if (S(s?["opter_no"]) == "") throw No("签到失败：操作员编号不能为空");
        string no = NewId(""), time = Program.Now();
        Exec("INSERT INTO CtrSign VALUES(@0,@1,@2,@3,@4)", no, S(s?["opter_no"]), S(s?["mac"]), S(s?["ip"]), time);
        return new JObject { ["signinoutb"] = new JObject { ["sign_time"] = time, ["sign_no"] = no } };
    }

    // 1101 人员信息获取: by mdtrt_cert_no, certno or psn_no, each matched against certno and psn_no
    static JObject PersonInfo(JToken d)
    {
        var p = new[] { "mdtrt_cert_no", "certno", "psn_no" }.Select(k => S(d?[k])).Where(k => k != "")
            .Select(k => Row("SELECT * FROM CtrPerson WHERE certno=@0 OR psn_no=@0", k)).FirstOrDefault(r => r != null)
            ?? throw No("未查询到该人员的参保信息");
        var b = Base(p);
        b["exp_content"] = "";
        var i = new JObject();
        foreach (var k in new[] { "balc", "insutype", "psn_type", "cvlserv_flag", "insuplc_admdvs", "emp_name" }) i[k] = p[k];
        i["balc"] = M(p["balc"]);
        // Here every person gets the same insured status and start date and no pause date. The
        // centre's own 1101 answer gives each insured person's own values.
        i["psn_insu_stas"] = "1";
        i["psn_insu_date"] = "2010-01-01";
        i["paus_insu_date"] = "";
        return new JObject { ["baseinfo"] = b, ["insuinfo"] = new JArray(i), ["idetinfo"] = new JArray() };
    }

    // 2201 门诊挂号 (kind 1) / 2401 入院办理 (kind 2)
    static JObject Admit(JObject req, JToken m, string kind, JToken dise)
    {
        var p = Person(S(m?["psn_no"]));
        string no = S(m[kind == "1" ? "ipt_otp_no" : "ipt_no"]), psn = S(p["psn_no"]);
        if (Row("SELECT 1 FROM CtrVisit WHERE psn_no=@0 AND ipt_otp_no=@1 AND kind=@2 AND state=1", psn, no, kind) != null)
            throw No((kind == "1" ? "该人员已有未撤销的门诊挂号：" : "该人员已在院：") + no);
        string id = NewId("MD"), insutype = S(m["insutype"]) == "" ? S(p["insutype"]) : S(m["insutype"]);
        string medType = S(m["med_type"]) == "" ? (kind == "1" ? "11" : "21") : S(m["med_type"]);
        string begn = S(m["begntime"]) == "" ? Program.Now() : S(m["begntime"]);
        Exec("INSERT INTO CtrVisit VALUES(@0,@1,@2,@3,@4,@5,@6,'',1,@7,@8,@9)", id, psn, no, kind, insutype, medType, begn,
            m.ToString(Formatting.None), (dise ?? new JArray()).ToString(Formatting.None), S(req["fixmedins_code"]));
        return new JObject { ["mdtrt_id"] = id, ["psn_no"] = psn, ["ipt_otp_no"] = no };
    }

    // 2202 取消门诊挂号 / 2404 撤销入院
    static JObject Unadmit(JToken d, string kind)
    {
        var v = Visit(d, 1);
        if (S(v["kind"]) != kind) throw No(kind == "1" ? "该就诊不是门诊挂号" : "该就诊不是住院登记");
        NotSettled(S(v["mdtrt_id"]));
        Exec("UPDATE CtrVisit SET state=0 WHERE mdtrt_id=@0", v["mdtrt_id"]);
        Exec("DELETE FROM CtrFee WHERE mdtrt_id=@0", v["mdtrt_id"]);
        return new JObject();
    }

    // 2203A 门诊就诊信息上传 / 2402 出院办理: the visit's diagnoses (and for 2402 its end)
    static JObject Diagnose(JObject inp, bool discharge)
    {
        var info = inp["dscginfo"];
        var v = Visit(info, 1);
        if (S(v["kind"]) != (discharge ? "2" : "1")) throw No(discharge ? "门诊就诊不能办理出院" : "住院就诊不能上传门诊就诊信息");
        var dise = inp["diseinfo"] as JArray ?? new JArray();
        if (discharge && dise.Count == 0) throw No("出院诊断信息不能为空");
        Exec("UPDATE CtrVisit SET diseinfo=@1, endtime=@2, state=@3 WHERE mdtrt_id=@0", v["mdtrt_id"], dise.ToString(Formatting.None),
            discharge ? (S(info["endtime"]) == "" ? Program.Now() : S(info["endtime"])) : "", discharge ? 2 : 1);
        return new JObject();
    }

    // 2405 撤销出院
    static JObject Undischarge(JToken d)
    {
        var v = Visit(d, 2);
        NotSettled(S(v["mdtrt_id"]));
        Exec("UPDATE CtrVisit SET state=1, endtime='' WHERE mdtrt_id=@0", v["mdtrt_id"]);
        return new JObject();
    }

    // 2301 住院费用明细上传: stores each row and prices it by the catalogue (unknown codes count as 甲类)
    static JObject Fees(JArray rows)
    {
        if (rows == null || rows.Count == 0) throw No("费用明细不能为空");
        var result = new JArray();
        foreach (var r in rows)
        {
            var v = Visit(r, 1, 2);
            string id = S(v["mdtrt_id"]), sn = S(r["feedetl_sn"]);
            if (sn == "") throw No("费用明细流水号不能为空");
            NotSettled(id);
            var c = Row("SELECT * FROM CtrCatalogue WHERE med_list_codg=@0", S(r["med_list_codg"]));
            decimal cnt = D(r["cnt"]), pric = D(r["pric"]), sum = S(r["det_item_fee_sumamt"]) == "" ? Math.Round(cnt * pric, 2) : M(r["det_item_fee_sumamt"]);
            string lv = c == null ? "01" : S(c["chrgitm_lv"]);
            decimal upl = c == null ? 0 : D(c["pric_uplmt_amt"]), prop = c == null ? 0 : D(c["selfpay_prop"]);
            decimal ful = lv == "03" ? sum : 0, over = lv != "03" && upl > 0 && pric > upl ? Math.Round((pric - upl) * cnt, 2) : 0;
            decimal pre = lv == "02" ? Math.Round((sum - over) * prop, 2) : 0, inscp = sum - ful - over - pre;
            Exec("INSERT OR REPLACE INTO CtrFee VALUES(@0,@1,@2,@3,@4,@5,@6,@7)", id, sn, r.ToString(Formatting.None), sum, ful, over, pre, inscp);
            result.Add(new JObject
            {
                ["feedetl_sn"] = sn, ["det_item_fee_sumamt"] = sum, ["cnt"] = cnt, ["pric"] = pric, ["pric_uplmt_amt"] = upl,
                ["selfpay_prop"] = prop, ["fulamt_ownpay_amt"] = ful, ["overlmt_amt"] = over, ["preselfpay_amt"] = pre,
                ["inscp_scp_amt"] = inscp, ["chrgitm_lv"] = lv, ["med_chrgitm_type"] = c == null ? S(r["med_chrgitm_type"]) : S(c["med_chrgitm_type"]),
                ["bas_medn_flag"] = "0", ["hi_nego_drug_flag"] = "0", ["chld_medc_flag"] = "0", ["list_sp_item_flag"] = "0",
                ["lmt_used_flag"] = "0", ["drt_reim_flag"] = "0", ["memo"] = c == null ? "目录外项目按甲类计" : ""
            });
        }
        return new JObject { ["result"] = result };
    }

    // 2302 住院费用明细撤销 (feedetl_sn "0000" = all) / 2205 门诊费用明细撤销 (chrg_bchno "0000" = all)
    static JObject DeleteFees(string infno, JArray rows)
    {
        foreach (var r in rows)
        {
            var v = Visit(r, 1, 2);
            NotSettled(S(v["mdtrt_id"]));
            string sn = S(r[infno == "2302" ? "feedetl_sn" : "chrg_bchno"]);
            Exec("DELETE FROM CtrFee WHERE mdtrt_id=@0 AND (@1 IN ('','0000') OR " + (infno == "2302" ? "feedetl_sn=@1)" : "json_extract(row,'$.chrg_bchno')=@1)"),
                v["mdtrt_id"], sn);
        }
        return new JObject();
    }

    // 2207 门诊结算 / 2304 住院结算
    static JObject Settle(JObject req, string infno, JToken d)
    {
        var v = Visit(d, 1, 2);
        string id = S(v["mdtrt_id"]);
        if (S(v["kind"]) != (infno == "2207" ? "1" : "2")) throw No(infno == "2207" ? "住院就诊不能办理门诊结算" : "门诊就诊不能办理住院结算");
        NotSettled(id);
        var p = Person(S(v["psn_no"]));
        var f = Row("SELECT COUNT(*) n, TOTAL(det_item_fee_sumamt) s, TOTAL(fulamt_ownpay_amt) ful, TOTAL(overlmt_amt) ovr, " +
            "TOTAL(preselfpay_amt) pre, TOTAL(inscp_scp_amt) inscp FROM CtrFee WHERE mdtrt_id=@0", id);
        decimal sum = M(d["medfee_sumamt"]), ful = 0, ovr = 0, pre = 0, inscp = sum;
        if ((long)f["n"] > 0)
        {
            if (sum != 0 && sum != M(f["s"])) throw No($"医疗费总额{sum}与已上传费用明细合计{M(f["s"])}不符");
            (sum, ful, ovr, pre, inscp) = (M(f["s"]), M(f["ful"]), M(f["ovr"]), M(f["pre"]), M(f["inscp"]));
        }
        if (sum <= 0) throw No("医疗费总额必须大于0");
        string insutype = S(p["insutype"]);
        decimal ratio = insutype == "310" ? 0.9m : 0.7m, fund = Math.Round(inscp * ratio, 2), part = sum - fund;
        decimal acct = S(d["acct_used_flag"]) == "1" ? Math.Min(part, M(p["balc"])) : 0, balc = M(p["balc"]) - acct;
        Exec("UPDATE CtrPerson SET balc=@1 WHERE psn_no=@0", p["psn_no"], balc);
        var r = Base(p);
        r.AddFirst(new JProperty("mdtrt_id", id));
        r.AddFirst(new JProperty("setl_id", NewId("ST")));
        r["insutype"] = insutype; r["psn_type"] = p["psn_type"]; r["cvlserv_flag"] = p["cvlserv_flag"]; r["setl_time"] = Program.Now();
        r["mdtrt_cert_type"] = S(d["mdtrt_cert_type"]); r["med_type"] = S(d["med_type"]) == "" ? S(v["med_type"]) : S(d["med_type"]);
        r["medfee_sumamt"] = sum; r["fulamt_ownpay_amt"] = ful; r["overlmt_selfpay"] = ovr; r["preselfpay_amt"] = pre;
        r["inscp_scp_amt"] = inscp; r["act_pay_dedc"] = 0m; r["hifp_pay"] = fund; r["pool_prop_selfpay"] = ratio;
        foreach (var k in new[] { "cvlserv_pay", "hifes_pay", "hifmi_pay", "hifob_pay", "maf_pay", "oth_pay" }) r[k] = 0m;
        r["fund_pay_sumamt"] = fund; r["psn_part_amt"] = part; r["acct_pay"] = acct; r["psn_cash_pay"] = part - acct;
        r["hosp_part_amt"] = 0m; r["balc"] = balc; r["acct_mulaid_pay"] = 0m; r["medins_setl_id"] = S(req["msgid"]);
        r["clr_optins"] = p["insuplc_admdvs"]; r["clr_way"] = "1"; r["clr_type"] = infno == "2207" ? "11" : "21";
        var det = new JArray(new JObject
        {
            ["fund_pay_type"] = insutype == "310" ? "310100" : "390100", ["inscp_scp_amt"] = inscp, ["crt_payb_lmt_amt"] = 0m,
            ["fund_payamt"] = fund, ["fund_pay_type_name"] = insutype == "310" ? "职工基本医疗保险统筹基金" : "城乡居民基本医疗保险基金",
            ["setl_proc_info"] = $"政策范围内金额{inscp}×{ratio:0%}"
        });
        Save(req, infno, r, det, 1, null, null);
        return new JObject { ["result"] = r, ["setldetail"] = det };
    }

    // S2101 共济结算: the helper (psn_no) pays acct_mulaid_pay from his account towards the main settlement's cash part
    static JObject MutualAid(JObject req, JToken d)
    {
        var p = Person(S(d?["psn_no"]));
        decimal pay = M(d["acct_mulaid_pay"]), balc = M(p["balc"]);
        string main = S(d["ima_setl_id"]);
        if (main == "") throw No("共济全程结算标识不能为空");
        if (pay <= 0) throw No("共济支付金额必须大于0");
        if (pay > balc) throw No($"共济人个人账户余额不足：余额{balc}，共济支付{pay}");
        decimal paid = M(Row("SELECT TOTAL(acct_pay) a FROM CtrSetl WHERE main_setl_id=@0 AND billtype=1 AND valid=1", main)["a"]);
        if (pay + paid > M(d["ima_psn_cash_pay"])) throw No($"共济支付{pay}超过主结算个人现金支付{M(d["ima_psn_cash_pay"])}（已共济{paid}）");
        Exec("UPDATE CtrPerson SET balc=@1 WHERE psn_no=@0", p["psn_no"], balc - pay);
        var r = Base(p);
        r.AddFirst(new JProperty("mdtrt_id", NewId("MD")));
        r.AddFirst(new JProperty("setl_id", NewId("ST")));
        r["insutype"] = p["insutype"]; r["psn_type"] = p["psn_type"]; r["setl_time"] = Program.Now();
        r["mdtrt_cert_type"] = S(d["mdtrt_cert_type"]); r["med_type"] = S(d["ima_med_type"]); r["medfee_sumamt"] = pay;
        r["acct_pay"] = pay; r["psn_cash_pay"] = 0m; r["balc"] = balc - pay; r["clr_optins"] = p["insuplc_admdvs"];
        r["clr_way"] = "1"; r["clr_type"] = S(d["ima_med_type"]).StartsWith("2") ? "21" : "11"; r["medins_setl_id"] = S(req["msgid"]);
        Save(req, "S2101", r, new JArray(), 1, null, main);
        return new JObject { ["result"] = r, ["setldetail"] = new JArray() };
    }

    // 2208 / 2305 / S2102: reverse a settlement of 2207 / 2304 / S2101 under a new setl_id, giving back the account pay
    static JObject Reverse(JObject req, string infno, JToken d)
    {
        string of = infno == "2208" ? "2207" : infno == "2305" ? "2304" : "S2101", id = S(d?["setl_id"]);
        var s = Row("SELECT * FROM CtrSetl WHERE setl_id=@0 AND billtype=1", id) ?? throw No("结算信息不存在：" + id);
        if (S(s["infno"]) != of) throw No($"该结算不是{of}结算，不能用{infno}撤销");
        if (S(d["mdtrt_id"]) != "" && S(d["mdtrt_id"]) != S(s["mdtrt_id"]) || S(d["psn_no"]) != "" && S(d["psn_no"]) != S(s["psn_no"]))
            throw No("就诊信息或人员编号与结算信息不符");
        if ((long)s["valid"] == 0) throw No("该结算已撤销：" + id);
        if (Row("SELECT 1 FROM CtrSetl WHERE main_setl_id=@0 AND billtype=1 AND valid=1", id) != null) throw No("该结算有未撤销的共济支付，请先撤销共济支付");
        var p = Person(S(s["psn_no"]));
        decimal balc = M(p["balc"]) + M(s["acct_pay"]);
        Exec("UPDATE CtrPerson SET balc=@1 WHERE psn_no=@0", p["psn_no"], balc);
        Exec("UPDATE CtrSetl SET valid=0 WHERE setl_id=@0", id);
        var r = JObject.Parse(S(s["result"]));
        var det = JArray.Parse(S(s["detail"]));
        foreach (var o in det.Children<JObject>().Prepend(r))
            foreach (var pr in o.Properties().Where(x => (x.Value.Type == JTokenType.Float || x.Value.Type == JTokenType.Integer)
                && x.Name != "balc" && x.Name != "age" && x.Name != "pool_prop_selfpay").ToList())
                pr.Value = -M(pr.Value);
        r["setl_id"] = NewId("ST"); r["setl_time"] = Program.Now(); r["balc"] = balc;
        Save(req, infno, r, det, -1, id, S(s["main_setl_id"]) == "" ? null : S(s["main_setl_id"]));
        return new JObject { ["result"] = r, ["setldetail"] = det };
    }

    // 3201 对总账: re-sums the centre's settlements of the hospital for the period and compares
    static JObject Check(JObject req, JToken d)
    {
        var c = Row("SELECT TOTAL(billtype*medfee_sumamt) medfee_sumamt, TOTAL(billtype*fund_pay_sumamt) fund_pay_sumamt, " +
            "TOTAL(billtype*acct_pay) acct_pay, COUNT(*) fixmedins_setl_cnt FROM CtrSetl WHERE " + Period, PeriodArgs(req, d, true));
        var diff = new List<string>();
        foreach (var (k, n) in new[] { ("medfee_sumamt", "医疗费总额"), ("fund_pay_sumamt", "基金支付总额"), ("acct_pay", "个人账户支付金额"), ("fixmedins_setl_cnt", "结算笔数") })
            if (M(d[k]) != M(c[k])) diff.Add($"{n}不符（医药机构{M(d[k])}，中心{M(c[k])}）");
        return new JObject { ["stmtinfo"] = new JObject { ["setl_optins"] = S(d["setl_optins"]), ["stmt_rslt"] = diff.Count == 0 ? "0" : "1",
            ["stmt_rslt_dscr"] = diff.Count == 0 ? "对账一致" : string.Join("；", diff) } };
    }

    const string Period = "fixmedins_code=@0 AND setl_time>=@1 AND setl_time<=@2 AND (@3='' OR insutype=@3) AND (@4='' OR clr_type=@4) AND (@5='' OR clr_optins=@5)";
    static object[] PeriodArgs(JObject req, JToken d, bool insutype)
    {
        string b = S(d["stmt_begndate"]), e = S(d["stmt_enddate"]);
        return new object[] { S(req["fixmedins_code"]), b, e.Length == 10 ? e + " 23:59:59" : e, insutype ? S(d["insutype"]) : "", S(d["clr_type"]), S(d["setl_optins"]) };
    }

    // 3202 明细对账: compares each row of the uploaded zip's text with the centre's settlements, stores result.txt in a new zip
    static JObject CheckDetail(JObject req, JToken d)
    {
        var f = Row("SELECT data FROM CtrFile WHERE file_qury_no=@0", S(d?["file_qury_no"])) ?? throw No("文件查询号不存在：" + S(d?["file_qury_no"]));
        string text;
        try
        {
            using var z = new ZipArchive(new MemoryStream((byte[])f["data"]));
            var e = z.Entries.FirstOrDefault(x => x.Name.EndsWith(".txt", StringComparison.OrdinalIgnoreCase)) ?? throw No("上传的压缩包中没有对账明细txt文件");
            using var rd = new StreamReader(e.Open(), Encoding.UTF8);
            text = rd.ReadToEnd();
        }
        catch (InvalidDataException) { throw No("上传的文件不是有效的zip压缩包"); }
        var sb = new StringBuilder();
        var seen = new HashSet<string>();
        foreach (var line in text.Split('\n').Select(x => x.TrimEnd('\r')).Where(x => x.Trim() != ""))
        {
            var c = (line + "\t\t\t\t\t\t").Split('\t');
            seen.Add(c[0]);
            var s = Row("SELECT * FROM CtrSetl WHERE setl_id=@0 AND fixmedins_code=@1", c[0], S(req["fixmedins_code"]));
            string memo = s == null ? "中心无此结算"
                : Math.Abs(M(c[3])) != M(s["medfee_sumamt"]) ? $"医疗费总额不符（中心{M(s["medfee_sumamt"])}）"
                : Math.Abs(M(c[4])) != M(s["fund_pay_sumamt"]) ? $"基金支付总额不符（中心{M(s["fund_pay_sumamt"])}）"
                : Math.Abs(M(c[5])) != M(s["acct_pay"]) ? $"个人账户支付不符（中心{M(s["acct_pay"])}）" : "";
            ResultLine(sb, s, c[2], c[1], c[0], memo);
        }
        foreach (var s in Rows("SELECT * FROM CtrSetl WHERE " + Period, PeriodArgs(req, d, false)).Where(x => !seen.Contains(S(x["setl_id"]))))
            ResultLine(sb, s, "", "", "", "医药机构无此结算");
        var ms = new MemoryStream();
        using (var z = new ZipArchive(ms, ZipArchiveMode.Create, true))
        using (var w = new StreamWriter(z.CreateEntry("result.txt").Open(), new UTF8Encoding(false)))
            w.Write(sb.ToString());
        // the result is named by its statement (hospital, first day, clearing type and organ): checking it again gives the same name
        string no = NewId("F"), name = "R" + S(req["fixmedins_code"]) + new string(S(d["stmt_begndate"]).Where(char.IsDigit).Take(8).ToArray())
            + S(d["clr_type"]) + S(d["setl_optins"]) + ".zip";
        Exec("INSERT INTO CtrFile VALUES(@0,@1,@2,@3)", no, name, ms.ToArray(), Program.Now());
        return new JObject { ["fileinfo"] = new JObject { ["file_qury_no"] = no, ["filename"] = name } };
    }

    // result.txt: psn_no mdtrt_id setl_id msgid stmt_rslt refd_setl_flag memo medfee_sumamt fund_pay_sumamt acct_pay
    static void ResultLine(StringBuilder sb, JObject s, string psn, string mdtrt, string setl, string memo)
    {
        long t = s == null ? 1 : (long)s["billtype"];
        sb.Append(string.Join("\t", s == null ? psn : S(s["psn_no"]), s == null ? mdtrt : S(s["mdtrt_id"]), s == null ? setl : S(s["setl_id"]),
            s == null ? "" : S(s["msgid"]), memo == "" ? "0" : "1", t == -1 ? "1" : "0", memo == "" ? "一致" : memo,
            s == null ? 0 : t * M(s["medfee_sumamt"]), s == null ? 0 : t * M(s["fund_pay_sumamt"]), s == null ? 0 : t * M(s["acct_pay"]))).Append("\r\n");
    }

    // 9101 文件上传: "in" holds the file's bytes as signed values
    static JObject Upload(JToken u)
    {
        var a = u?["in"] as JArray ?? throw No("上传文件内容不能为空");
        string no = NewId("F"), name = S(u["filename"]);
        Exec("INSERT INTO CtrFile VALUES(@0,@1,@2,@3)", no, name, a.Select(x => unchecked((byte)(int)x)).ToArray(), Program.Now());
        return new JObject { ["file_qury_no"] = no, ["filename"] = name };
    }

    // 9102 文件下载: the stored bytes as the raw reply body
    static JObject Download(JToken i)
    {
        var f = Row("SELECT data FROM CtrFile WHERE file_qury_no=@0", S(i?["file_qury_no"])) ?? throw No("文件不存在：" + S(i?["file_qury_no"]));
        return new JObject { ["$raw"] = Convert.ToBase64String((byte[])f["data"]) };
    }

    // 3203 清算申请 / S3203 异地清算申请
    static JObject Apply(string infno, JToken d)
    {
        string id = NewId(infno == "3203" ? "CA" : "YD"), ym = infno == "3203" ? S(d?["setlym"]) : S(d?["begndate"]).Replace("-", "");
        ym = ym.Length >= 6 ? ym.Substring(0, 6) : throw No("清算年月不正确");
        Exec("INSERT INTO CtrClr VALUES(@0,@1,@2,@3,@4,1,@5)", id, infno, S(d["clr_type"]), ym, d.ToString(Formatting.None), Program.Now());
        return new JObject { ["result"] = infno == "3203" ? new JObject { ["clr_appy_evt_id"] = id } : new JObject { ["mon_setl_eid"] = id, ["data_ym"] = ym } };
    }

    // 3204 / S3204 撤销清算申请
    static JObject Unapply(string infno, JToken d)
    {
        string id = S(d?["clr_appy_evt_id"]);
        if (Exec("UPDATE CtrClr SET valid=0 WHERE clr_appy_evt_id=@0 AND infno=@1 AND valid=1", id, infno.Replace("3204", "3203")) == 0)
            throw No("清算申请不存在或已撤销：" + id);
        return new JObject();
    }

    // S3501 异地结算对账: each row against the centre's settlement (amounts signed by trns_type)
    static JObject OthPlcCheck(JArray rows)
    {
        var res = new JArray();
        foreach (var r in rows ?? new JArray())
        {
            var s = Row("SELECT * FROM CtrSetl WHERE setl_id=@0", S(r["setl_id"]));
            long t = s == null ? 1 : (long)s["billtype"];
            string msg = s == null ? "中心无此结算"
                : S(r["trns_type"]) != t.ToString() ? "交易类型不符"
                : M(r["medfee_sumamt"]) != t * M(s["medfee_sumamt"]) ? $"医疗费总额不符（中心{t * M(s["medfee_sumamt"])}）"
                : M(r["optins_pay_sumamt"]) != t * (M(s["fund_pay_sumamt"]) + M(s["acct_pay"])) ? $"经办机构支付总额不符（中心{t * (M(s["fund_pay_sumamt"]) + M(s["acct_pay"]))}）" : "";
            res.Add(new JObject { ["setl_id"] = S(r["setl_id"]), ["mdtrt_id"] = S(r["mdtrt_id"]), ["psn_no"] = S(r["psn_no"]),
                ["succ_flag"] = msg == "" ? "0" : "1", ["prmmsg"] = msg == "" ? "对账一致" : msg });
        }
        return new JObject { ["result"] = res };
    }

    // 1301 目录下载: a zip of the centre's catalogue, to be fetched by 9102
    static JObject Catalogue()
    {
        var rows = Rows("SELECT * FROM CtrCatalogue ORDER BY med_list_codg");
        string no = NewId("F"), name = "1301_" + no + ".zip";
        var ms = new MemoryStream();
        using (var z = new ZipArchive(ms, ZipArchiveMode.Create, true))
        using (var w = new StreamWriter(z.CreateEntry(Path.ChangeExtension(name, ".txt")).Open(), new UTF8Encoding(false)))
            foreach (var r in rows) w.Write(string.Join("\t", r.Properties().Select(x => S(x.Value))) + "\r\n");
        Exec("INSERT INTO CtrFile VALUES(@0,@1,@2,@3)", no, name, ms.ToArray(), Program.Now());
        return new JObject { ["file_qury_no"] = no, ["filename"] = name, ["dld_end_time"] = Program.Now(), ["data_cnt"] = rows.Count };
    }

    // 1901 字典表查询: the seed dictionary, by type when one is given
    static JObject Dictionary(JToken d)
    {
        var list = new JArray();
        foreach (var r in Rows("SELECT DISTINCT Type, Code, Name FROM MedInsu_Tables.Dictionary WHERE (@0='' OR Type=@0) ORDER BY Type, Code", S(d?["type"])))
            list.Add(new JObject { ["type"] = r["Type"], ["label"] = r["Name"], ["value"] = r["Code"], ["parent_value"] = "",
                ["sort"] = list.Count + 1, ["vali_flag"] = "1" });
        return new JObject { ["list"] = list };
    }

    static JObject Person(string psn) => Row("SELECT * FROM CtrPerson WHERE psn_no=@0", psn) ?? throw No("人员信息不存在：" + psn);

    static JObject Base(JObject p)
    {
        var b = new JObject();
        foreach (var k in new[] { "psn_no", "psn_cert_type", "certno", "psn_name", "gend", "naty", "brdy" }) b[k] = p[k];
        var brdy = DateTime.Parse(S(p["brdy"]), CultureInfo.InvariantCulture);
        b["age"] = (decimal)(DateTime.Today.Year - brdy.Year - (DateTime.Today.DayOfYear < brdy.DayOfYear ? 1 : 0));
        return b;
    }

    // The visit named by d.mdtrt_id (and d.psn_no if given), in one of the given states (1 open, 2 discharged, 0 cancelled)
    static JObject Visit(JToken d, params long[] states)
    {
        string id = S(d?["mdtrt_id"]);
        var v = Row("SELECT * FROM CtrVisit WHERE mdtrt_id=@0", id) ?? throw No("就诊信息不存在：" + id);
        if (S(d["psn_no"]) != "" && S(d["psn_no"]) != S(v["psn_no"])) throw No("人员编号与就诊信息不符");
        long st = (long)v["state"];
        if (!states.Contains(st)) throw No("该就诊" + (st == 0 ? "已撤销" : st == 2 ? "已出院" : "未出院") + "，不能办理此业务");
        return v;
    }

    static void NotSettled(string mdtrt)
    {
        var s = Row("SELECT setl_id FROM CtrSetl WHERE mdtrt_id=@0 AND billtype=1 AND valid=1 AND infno IN ('2207','2304')", mdtrt);
        if (s != null) throw No("该就诊已结算（结算ID " + S(s["setl_id"]) + "），请先撤销结算");
    }

    static void Save(JObject req, string infno, JObject r, JArray det, int billtype, string orig, string main) =>
        Exec("INSERT INTO CtrSetl VALUES(@0,@1,@2,@3,@4,@5,@6,@7,@8,@9,@10,@11,@12,1,@13,@14,@15,@16,@17,@18)",
            S(r["setl_id"]), infno, S(r["mdtrt_id"]), S(r["psn_no"]), S(r["insutype"]), S(r["clr_type"]), S(r["clr_optins"]), S(r["setl_time"]),
            Math.Abs(M(r["medfee_sumamt"])), Math.Abs(M(r["fund_pay_sumamt"])), Math.Abs(M(r["acct_pay"])), Math.Abs(M(r["psn_cash_pay"])),
            billtype, orig, main, S(req["msgid"]), S(req["fixmedins_code"]), r.ToString(Formatting.None), det.ToString(Formatting.None));

    // Encrypted input: check cainfo's signature over the plain text, then read it
    static JObject Decrypt(JObject req)
    {
        string text;
        try { text = Sm4(false, S(req["input"])); }
        catch (Exception ex) when (ex is not Refusal) { throw No("入参解密失败：" + ex.Message); }
        string src = string.Join("|", new[] { "infno", "msgid", "mdtrtarea_admvs", "insuplc_admdvs", "infver", "inf_time", "fixmedins_code", "sign_no" }
            .Select(k => S(req[k]))) + "|" + text.Trim();
        string ca = S(req["cainfo"]);
        var x9 = GMNamedCurves.GetByName("sm2p256v1");
        var signer = SignerUtilities.GetSigner("SM3withSM2");
        signer.Init(false, new ECPublicKeyParameters(x9.Curve.DecodePoint(Hex.Decode(Key("sm2PublicKey"))), new ECDomainParameters(x9)));
        var b = Encoding.UTF8.GetBytes(src);
        signer.BlockUpdate(b, 0, b.Length);
        bool ok;
        try { ok = signer.VerifySignature(Convert.FromBase64String(ca.Substring(ca.LastIndexOf('|') + 1))); } catch (FormatException) { ok = false; }
        if (!ok) throw No("签名验证失败");
        return JObject.Parse(text);
    }

    static string Sm4(bool encrypt, string text)
    {
        var c = CipherUtilities.GetCipher("SM4/ECB/PKCS7Padding");
        c.Init(encrypt, new KeyParameter(Hex.Decode(Key("sm4Key"))));
        return encrypt ? Convert.ToBase64String(c.DoFinal(Encoding.UTF8.GetBytes(text))) : Encoding.UTF8.GetString(c.DoFinal(Convert.FromBase64String(text)));
    }

    static Dictionary<string, string> keys;
    static string Key(string name)
    {
        if (keys == null)
        {
            keys = new Dictionary<string, string>();
            string file = Path.Combine(AppContext.BaseDirectory, "EncrypInfo.ini"), section = "";
            foreach (var l in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
            {
                var t = l.Trim();
                if (t.StartsWith("[")) section = t;
                else if (section == "[WelriRenEncrypt]" && t.Contains('=')) keys[t.Substring(0, t.IndexOf('=')).Trim()] = t.Substring(t.IndexOf('=') + 1).Trim();
            }
        }
        return keys.TryGetValue(name, out var v) && v != "" ? v : throw No("EncrypInfo.ini 缺少 [WelriRenEncrypt] " + name);
    }

    static string NewId(string prefix) => prefix + DateTime.Now.ToString("yyyyMMddHHmmss") + (++seq % 10000).ToString("D4");
    static string S(JToken t) => t == null || t.Type == JTokenType.Null ? "" : t.ToString();
    static decimal D(JToken t) => S(t).Trim() == "" ? 0 : decimal.Parse(S(t), NumberStyles.Float, CultureInfo.InvariantCulture);
    static decimal M(JToken t) => Math.Round(D(t), 2);

    // Positional @0, @1 … over Program's named-parameter Exec and Rows; tokens go as their text, decimals as REAL
    static JObject Ps(object[] p)
    {
        var o = new JObject();
        for (int i = 0; i < p.Length; i++) o[i.ToString()] = new JValue(p[i] is JToken j ? S(j) : p[i] is decimal m ? (double)m : p[i]);
        return o;
    }
    static int Exec(string sql, params object[] p) => Program.Exec(sql, Ps(p));
    static JObject Row(string sql, params object[] p) => Rows(sql, p).FirstOrDefault();
    static List<JObject> Rows(string sql, params object[] p) => Program.Rows(sql, Ps(p)).Cast<JObject>().ToList();
}
