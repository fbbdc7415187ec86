/*
 * Register turns one JSON request into an insurance registration step or its reversal, chosen by
 * businessType. M2, Z2 and Z6 send data to the center after a staff dialog; M2C, Z2C and Z6C undo
 * a visit by its mdtrt_id. Each flow may read HIS visit data through invokeHISService and always
 * calls the center through InvokeCenterService. Some then record the outcome through iServices
 * and, for Z2 and Z2C, in HIS as well. Steps run in that order and a failure returns at once,
 * leaving earlier calls in place. Flows share GlobalVariables and the class's errorCode and
 * errorMessage.
 */
using SolbeRix;
using MedicalInsurance.Business;
using MedicalInsurance.Common;
using MedicalInsurance.Helper;
using MedicalInsurance.Forms;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Windows.Forms;

namespace SolbeRix
{
    public partial class InsuBusiness : IInsuBusiness
    {
        /// <summary>
        /// Returns JSON text built by JsonHelper for replies and errors, an empty string when a
        /// branch assigns nothing, or plain text for an unknown businessType. Every exception
        /// thrown inside is turned into a -100 reply instead of reaching the caller.
        /// </summary>
        public string Register(string InParam)
        {
            // result keeps this empty value when a branch ends without assigning it: Z0, or a
            // dialog closed without OK in M2, Z2 or Z6. In those cases the caller receives an
            // empty string and the finally block logs one.
            string result = string.Empty;
            try
            {
                // Init's reply must be JSON that parseBusinessJson accepts with 0. Any other code
                // stops before InData is read, returns a -100 exception reply and also shows the
                // error text in a modal message box, which blocks until it is closed.
                var json = JObject.Parse(Init(InParam));
                if (JsonHelper.parseBusinessJson(json, out errorMessage) != 0)
                {
                    result = JsonHelper.getIrisExceptionJson(-100, "Business.Download", ("初始化失败：" + errorMessage)).ToString();
                    MessageBox.Show("初始化失败：" + errorMessage);
                    return result;
                }
                var InData = JObject.Parse(InParam);
                // session and params are fetched as text and parsed again, so each must yield a
                // JSON array or Parse throws and the catch returns the -100 reply. session is
                // passed on unchanged to the HIS calls below.
                var session = JArray.Parse(JsonHelper.getJsonValue(InData, "session")); var parameters = JArray.Parse(JsonHelper.getJsonValue(InData, "params"));
                var businessType = JsonHelper.getJsonValue(InData, "businessType");
                // params must hold at least one element, because indexing an empty JArray throws.
                // Only the first element is used, as patientInfo, for every businessType.
                var patientInfo = JObject.FromObject(parameters[0]); var interfaceInfo = (JObject)InData["interfaceinfo"];
                // admDr is overwritten before the switch for every businessType, so it changes
                // even for Z0 and for unknown types that do nothing else.
                GlobalVariables.admDr = JsonHelper.getJsonValue(patientInfo, "admID");
                if (businessType == "Z2")
                {
                    GlobalVariables.patientAreaCode = JsonHelper.getJsonValue(patientInfo, "patientInfo.output.insuinfo[0].insuplc_admdvs");
                }
                else
                {
                    // Every businessType except Z2 parses insuAdmObj here, including the
                    // cancellations, Z0 and unknown types. A request whose insuAdmObj does not
                    // parse as a JSON object therefore ends in the catch before the switch is
                    // reached.
                    var insuAdmObj = JObject.Parse(JsonHelper.getJsonValue(InData, "insuAdmObj"));
                    GlobalVariables.patientAreaCode = JsonHelper.getJsonValue(insuAdmObj, "insuplc_admdvs");
                }
                // Each case either returns early with an error reply or sets result and breaks;
                // the single return after the switch hands back whatever the case left in result.
                switch (businessType)
                {
                    // M2 looks up the visit in HIS (05110001) and lets staff confirm insurance
                    // type and diagnosis in a dialog. It then registers with the center (2201),
                    // saves the record through iServices and finally sends dscginfo and diseinfo
                    // to 2203A, whose reply becomes the result.
                    case "M2":
                        {
                            // mainAdmDr and admDr are both read from admID. The HIS lookup,
                            // ipt_otp_no and the saved admdr therefore all carry the same
                            // admission ID.
                            GlobalVariables.business_type = "01101"; string mainAdmDr = JsonHelper.getJsonValue(patientInfo, "admID");
                            string admDr = JsonHelper.getJsonValue(patientInfo, "admID");

                            // These locals keep their empty defaults; the dialog's own fields
                            // (insuType and the diagnosis) are what is sent.
                            string diseCodg = ""; string diseName = ""; string insuType = ""; string med_type = ""; string psn_setlway = "";

                            //获取读卡读磁数据
                            dynamic card_out_data = new JObject(); card_out_data.card_token = GlobalVariables.card_token;
                            JObject certInfo = new JObject();
                            // The HIS lookup request has the shape {code, session, params:[{admID,
                            // psn_no}]}; Z2 and Z6 build the same shape for the same service code.
                            dynamic step05110001data = new JObject(); step05110001data.code = "05110001";
                            step05110001data.session = session;

                            JArray getRegInfodatas = new JArray();
                            // psn_no is taken from GlobalVariables rather than from the request,
                            // so HIS receives whatever value is stored there when this call runs.
                            JObject getRegInfodata_params = new JObject(); getRegInfodata_params.Add("admID", mainAdmDr); getRegInfodata_params.Add("psn_no", GlobalVariables.psn_no);
                            getRegInfodatas.Add(getRegInfodata_params);
                            step05110001data.Add("params", JArray.FromObject(getRegInfodatas));

                            JObject getRegInfo = invoker.invokeHISService(step05110001data.ToString(), "05110001");
                            if (JsonHelper.parseBusinessJson(getRegInfo, out errorMessage) != 0)
                            {
                                // The error code is read from the HIS reply and parsed with
                                // int.Parse; a value that is not an integer throws, and the catch
                                // then returns the -100 reply in place of the HIS error.
                                errorCode = int.Parse(JsonHelper.getJsonValue(getRegInfo, "errorCode"));
                                result = JsonHelper.getIrisReturnJson(errorCode, errorMessage, getRegInfo).ToString();
                                return result;
                            }
                            OutpatientRegistration fmOutpatientRegistration = new OutpatientRegistration();
                            // mdtrtinfo from the HIS reply supplies doctor and department for 2201
                            // and most of the dscginfo fields sent to 2203A.
                            JObject mdtrtinfo = JObject.Parse(JsonHelper.getJsonValue(getRegInfo, "mdtrtinfo"));
                            // As in Z2, the selected insurance record comes from
                            // params[0].patientInfo.selectedInsuInfo. The insurance-type match below
                            // compares against its insutype.
                            getRegInfo.Add("selectedInsuInfo", JObject.Parse(JsonHelper.getJsonValue(InData, "params[0].patientInfo.selectedInsuInfo"))); JObject insuInfo = JObject.Parse(JsonHelper.getJsonValue(getRegInfo, "selectedInsuInfo"));

                            // The JObject.Add above throws if the HIS reply already has a
                            // selectedInsuInfo property, and the request's selectedInsuInfo must
                            // parse as an object. dt is the insurance-type combo's DataSource,
                            // read through its Name and Code columns.
                            DataTable dt = (DataTable)fmOutpatientRegistration.dblkcbxInsuranceType.DataSource;
                            // The loop has no break, so the last row whose Name equals insutype
                            // wins: with Names A, B, A and insutype A, insuComIndex ends at 2.
                            // With no match it stays 0, and an empty table makes the
                            // Rows[insuComIndex] read below throw into the catch.
                            int insuComIndex = 0;
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                if (dt.Rows[i]["Name"].ToString() == JsonHelper.getJsonValue(insuInfo, "insutype"))
                                {
                                    insuComIndex = i; fmOutpatientRegistration.dblkcbxInsuranceType.Text = dt.Rows[i]["Name"].ToString(); fmOutpatientRegistration.insuType = dt.Rows[i]["Code"].ToString();
                                }
                            }
                            // Here the dialog receives every diseinfo row from HIS unfiltered,
                            // unlike Z2 and Z6, which first keep only one diagnosis category and
                            // renumber it.
                            fmOutpatientRegistration.DtDiagnose = (DataTable)getRegInfo["diseinfo"].ToObject(typeof(DataTable));
                            //(i.e. pressing an OK button sets this property to DialogResult.OK and then closes the dialog)
                            // The preselected row (row 0 with no match) is the default; the
                            // staff's choice in the dialog replaces it.
                            fmOutpatientRegistration.insuType = dt.Rows[insuComIndex]["Code"].ToString();
                            // Any result other than OK skips all center and save calls and leaves
                            // result empty, so the method returns an empty string for a cancelled
                            // dialog.
                            if (fmOutpatientRegistration.ShowDialog() == DialogResult.OK)
                            {
                                // inputvalue is the data body of the 2201 request and is later
                                // passed, with one more field, to saveRegisterInfo.
                                dynamic inputvalue = new JObject();
                                inputvalue.psn_no = GlobalVariables.psn_no;
                                inputvalue.insutype = fmOutpatientRegistration.insuType;
                                // begntime is the local clock at the moment staff confirm the
                                // dialog, formatted as yyyy-MM-dd HH:mm:ss.
                                inputvalue.begntime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                inputvalue.mdtrt_cert_type = GlobalVariables.mdtrt_cert_type;
                                inputvalue.mdtrt_cert_no = GlobalVariables.mdtrt_cert_no;
                                inputvalue.ipt_otp_no = mainAdmDr;
                                inputvalue.atddr_no = JsonHelper.getJsonValue(mdtrtinfo, "atddr_no");
                                inputvalue.dr_name = JsonHelper.getJsonValue(mdtrtinfo, "chfpdr_name");
                                inputvalue.dept_code = JsonHelper.getJsonValue(mdtrtinfo, "adm_dept_codg");
                                inputvalue.dept_name = JsonHelper.getJsonValue(mdtrtinfo, "adm_dept_name");
                                inputvalue.expContent = card_out_data;
                                inputvalue.caty = "72";
                                // The request is wrapped as {data: inputvalue}. A nonzero code
                                // from parseCenterReturnJson is returned as the reply and also
                                // shown in a modal message box before returning.
                                dynamic inputParam = new JObject(); inputParam.data = inputvalue; dynamic step2201 = invoker.InvokeCenterService("2201", inputParam.ToString());
                                if ((errorCode = JsonHelper.parseCenterReturnJson(step2201, out errorMessage)) != 0)
                                {
                                    result = JsonHelper.getIrisReturnJson(errorCode, errorMessage, step2201).ToString();
                                    MessageBox.Show(result);
                                    return result;
                                }
                                // mdtrt_id from the 2201 reply becomes insu_reg_id of the saved
                                // record and mdtrt_id of the 2203A request, so every later step in
                                // this branch depends on this path being present.
                                var mdtrt_id = JsonHelper.getJsonValue(step2201, "output.data.mdtrt_id");
                                // setSuperInfo is the second argument to saveRegisterInfo;
                                // regstate, validflag and type are fixed at 1 and updateUserID is
                                // the operator held in GlobalVariables.
                                dynamic setSuperInfo = new JObject();
                                setSuperInfo.admdr = admDr;
                                setSuperInfo.patname = GlobalVariables.psn_name;
                                setSuperInfo.insu_reg_id = mdtrt_id;
                                setSuperInfo.regstate = 1;
                                setSuperInfo.validflag = 1;
                                setSuperInfo.type = 1;
                                setSuperInfo.updateUserID = GlobalVariables.operatorNO;
                                //插入医保测扩展表
                                inputvalue.med_type = fmOutpatientRegistration.insuType;
                                // The save runs only after 2201 succeeded. On failure the reply
                                // carries the 2201 request as data, and this branch makes no
                                // further center call, so the registration created by 2201 stays
                                // on the center side.
                                JObject saveData = iServices.saveRegisterInfo(inputvalue, setSuperInfo);
                                if ((errorCode = JsonHelper.parseBusinessJson(saveData, out errorMessage)) != 0)
                                {
                                    errorMessage = "中心登记成功但医保平台保存失败，请联系管理员！" + errorMessage;
                                    result = JsonHelper.getIrisReturnJson(errorCode, errorMessage, inputParam).ToString();
                                    return result;
                                }
                                // step2404 holds dscginfo and diseinfo directly and is sent to
                                // 2203A without the data wrapper used for 2201.
                                dynamic step2404 = new JObject();
                                dynamic request_dscginfo = new JObject();
                                // diseInfo is the full HIS diseinfo array, not the table the staff
                                // saw or edited in the dialog.
                                var diseInfo = JArray.FromObject(getRegInfo["diseinfo"]);
                                request_dscginfo.mdtrt_id = mdtrt_id;
                                request_dscginfo.psn_no = GlobalVariables.psn_no;
                                request_dscginfo.insutype = fmOutpatientRegistration.insuType;
                                // endtime is the local clock at the moment this request is built.
                                request_dscginfo.endtime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                // dise_codg, dise_name and the two operation fields come from what
                                // staff chose in the dialog, not from HIS.
                                request_dscginfo.dise_codg = fmOutpatientRegistration.diseCodg;
                                request_dscginfo.dise_name = fmOutpatientRegistration.diseName;
                                request_dscginfo.oprn_oprt_code = fmOutpatientRegistration.oprn_oprt_code;
                                request_dscginfo.oprn_oprt_name = fmOutpatientRegistration.oprn_oprt_name;
                                request_dscginfo.fpsc_no = JsonHelper.getJsonValue(mdtrtinfo, "fpsc_no");
                                request_dscginfo.matn_type = JsonHelper.getJsonValue(mdtrtinfo, "matn_type");
                                request_dscginfo.birctrl_type = JsonHelper.getJsonValue(mdtrtinfo, "birctrl_type");
                                request_dscginfo.latechb_flag = JsonHelper.getJsonValue(mdtrtinfo, "latechb_flag");
                                request_dscginfo.geso_val = JsonHelper.getJsonValue(mdtrtinfo, "geso_val");
                                request_dscginfo.fetts = JsonHelper.getJsonValue(mdtrtinfo, "fetts");
                                request_dscginfo.fetus_cnt = JsonHelper.getJsonValue(mdtrtinfo, "fetus_cnt");
                                request_dscginfo.pret_flag = JsonHelper.getJsonValue(mdtrtinfo, "pret_flag");
                                request_dscginfo.birctrl_matn_date = JsonHelper.getJsonValue(mdtrtinfo, "birctrl_matn_date");
                                // cop_flag is filled from mdtrtinfo's dise_type_code field.
                                request_dscginfo.cop_flag = JsonHelper.getJsonValue(mdtrtinfo, "dise_type_code");
                                request_dscginfo.dscg_dept_codg = JsonHelper.getJsonValue(mdtrtinfo, "adm_dept_codg");
                                request_dscginfo.dscg_dept_name = JsonHelper.getJsonValue(mdtrtinfo, "adm_dept_name");
                                request_dscginfo.dscg_bed = JsonHelper.getJsonValue(mdtrtinfo, "adm_bed");
                                // dscg_way, die_date and expContent are fixed values, the same
                                // ones Z6 sends in its dscginfo.
                                request_dscginfo.dscg_way = "1";
                                request_dscginfo.die_date = "";
                                request_dscginfo.expContent = "";

                                request_dscginfo.insuplc_admdvs = JsonHelper.getJsonValue(certInfo, "insuplc_admdvs");
                                // mdtrtarea_admvs is the hospital's area code from
                                // GlobalVariables, set outside this method.
                                request_dscginfo.mdtrtarea_admvs = GlobalVariables.hospitalAreaCode;
                                step2404.dscginfo = request_dscginfo; step2404.diseinfo = diseInfo;
                                // The reply of 2203A is the reply of the registration.
                                JObject retData = invoker.InvokeCenterService("2203A", ((object)step2404).ToString());
                                // Here a nonzero code is not returned early: the reply is built
                                // from whatever code parseCenterReturnJson gives and the case ends
                                // at break. The 2201 registration and the saved record remain
                                // either way.
                                errorCode = JsonHelper.parseCenterReturnJson(retData, out errorMessage);
                                result = JsonHelper.getIrisReturnJson(errorCode, errorMessage, retData).ToString();
                            }
                        }
                        break;
                    // M2C reverses an M2 visit using ids from the request: the center call 2202
                    // first, then cancleRegisterInfo. The platform step runs only when the center
                    // step succeeds.
                    case "M2C":
                        {
                            var admID = JsonHelper.getJsonValue(patientInfo, "admID");
                            var mdtrt_id = JsonHelper.getJsonValue(patientInfo, "mdtrt_id");
                            var psn_no = JsonHelper.getJsonValue(patientInfo, "psn_no");

                            JObject inputParam = new JObject();
                            inputParam.Add("psn_no", psn_no);
                            inputParam.Add("mdtrt_id", mdtrt_id);
                            inputParam.Add("ipt_otp_no", admID);
                            JObject data = new JObject();
                            data.Add("data", inputParam);
                            // The center request is {data:{psn_no, mdtrt_id, ipt_otp_no}}, with
                            // ipt_otp_no carrying the admission ID as in M2.
                            JObject setRetData = invoker.InvokeCenterService("2202", data.ToString());
                            if ((errorCode = JsonHelper.parseCenterReturnJson(setRetData, out errorMessage)) != 0)
                            {
                                result = JsonHelper.getIrisReturnJson(errorCode, errorMessage, setRetData).ToString();
                                return result;
                            }
                            //后台保存医保相关的信息
                            dynamic setSuperInfo = new JObject();
                            // The cancel record uses PascalCase keys, unlike the lowercase keys of
                            // the save records. Type is 3 here while Z2C sends 1, and billID is
                            // left empty.
                            setSuperInfo.admID = admID;
                            setSuperInfo.PersonalNO = psn_no;
                            setSuperInfo.InsuRegID = mdtrt_id;
                            setSuperInfo.billID = "";
                            setSuperInfo.Type = 3;
                            setSuperInfo.CancleRegDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            // A failure here returns with the prefixed message; the center
                            // cancellation from 2202 has already happened and is not repeated or
                            // reversed.
                            JObject resData = iServices.cancleRegisterInfo(setSuperInfo);
                            if (JsonHelper.parseBusinessJson(resData, out errorMessage) != 0)
                            {
                                // errorCode is read with the JObject indexer, so a reply without
                                // an errorCode key throws on ToString and ends in the catch.
                                errorCode = int.Parse(resData["errorCode"].ToString());
                                errorMessage = "中心取消登记成功但云HIS平台取消失败，请联系管理员！" + errorMessage;
                                result = JsonHelper.getIrisReturnJson(errorCode, errorMessage, resData).ToString();
                                return result;
                            }
                            // On success the reply carries the center's 2202 reply as data, with
                            // code 0 and a fixed message.
                            result = JsonHelper.getIrisReturnJson(0, "取消挂号登记成功", setRetData).ToString();
                        }
                        break;
                    // Z0 makes no calls and returns an empty string, though admDr and
                    // patientAreaCode were already updated above.
                    case "Z0":
                        break;
                    // Z2 checks the patient name and reads the visit from HIS. It picks one
                    // diagnosis category and shows the dialog, then runs the WelriRenCom control
                    // for 2401. It then calls center 2401 and, on success, saves through iServices
                    // and sends the result to HIS.
                    case "Z2":
                        {
                            GlobalVariables.business_type = "01103";
                            JObject patientInfoObject = JObject.Parse(JsonHelper.getJsonValue(patientInfo, "patientInfo"));
                            // Each of these request paths must resolve to a JSON object or Parse
                            // throws into the catch. certInfo later supplies the certificate type
                            // and number and insuplc_admdvs for 2401.
                            JObject patientInfoBaseInfo = JObject.Parse(JsonHelper.getJsonValue(InData, "params[0].patientInfo.output.baseinfo"));
                            JObject insuInfoValue = JObject.Parse(JsonHelper.getJsonValue(InData, "params[0].patientInfo.selectedInsuInfo"));
                            JObject certInfo = JObject.Parse(JsonHelper.getJsonValue(InData, "params[0].patientInfo.certInfo"));
                            HisBusiness hisBusiness = new HisBusiness();
                            // checkName receives the name from baseinfo; a nonzero code stops the
                            // flow before any HIS, control or center call.
                            if ((errorCode = hisBusiness.checkName(JsonHelper.getJsonValue(patientInfoBaseInfo, "psn_name"), out errorMessage)) != 0)
                            {
                                result = JsonHelper.getIrisExceptionJson(errorCode, "入院登记姓名核对", errorMessage).ToString();
                                return result;
                            }

                            //入院登记
                            var admID = patientInfo["admID"].ToString();
                            // psn_name holds the patient name from certInfo, and it later becomes
                            // patname in the saved record.
                            var psn_name = JsonHelper.getJsonValue(patientInfo, "patientInfo.certInfo.psn_name");
                            // psn_no comes from baseinfo and is also stored in GlobalVariables,
                            // where later code such as an M2 request reads it.
                            var psn_no = JsonHelper.getJsonValue(patientInfoBaseInfo, "psn_no");
                            GlobalVariables.psn_no = psn_no;
                            // billID is not used by the center; it is only passed on to HIS
                            // through sendRegisterInfoToHis after a successful save.
                            var billID = JsonHelper.getJsonValue(patientInfo, "billID");

                            dynamic step05110001data = new JObject(); step05110001data.code = "05110001";
                            step05110001data.session = session;
                            dynamic step05110001Indata = new JArray();
                            dynamic step05110001Indataparams = new JObject();
                            step05110001Indataparams.admID = admID; step05110001Indataparams.psn_no = psn_no;
                            step05110001Indata.Add(step05110001Indataparams);
                            step05110001data.Add("params", JArray.FromObject(step05110001Indata));

                            JObject getRegInfo = invoker.invokeHISService(step05110001data.ToString(), "05110001");
                            if (JsonHelper.parseBusinessJson(getRegInfo, out errorMessage) != 0)
                            {
                                errorCode = int.Parse(JsonHelper.getJsonValue(getRegInfo, "errorCode"));
                                result = JsonHelper.getIrisReturnJson(errorCode, errorMessage, getRegInfo).ToString();
                                return result;
                            }

                            OutpatientRegistration fmOutpatientRegistration = new OutpatientRegistration();
                            JObject mdtrtinfo = JObject.Parse(JsonHelper.getJsonValue(getRegInfo, "mdtrtinfo"));
                            // The request's selectedInsuInfo is attached to the HIS reply; as in
                            // M2, Add throws if that property is already there.
                            getRegInfo.Add("selectedInsuInfo", insuInfoValue); JObject insuInfo = JObject.Parse(JsonHelper.getJsonValue(getRegInfo, "selectedInsuInfo"));
                            // Rows are matched by Name against insutype, and the last match wins.
                            // Unlike M2 there is no assignment after the loop, so with no match
                            // the combo and insuType keep what the form set when it was
                            // constructed.
                            DataTable dt = (DataTable)fmOutpatientRegistration.dblkcbxInsuranceType.DataSource;
                            int insuComIndex = 0;
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                if (dt.Rows[i]["Name"].ToString() == JsonHelper.getJsonValue(insuInfo, "insutype"))
                                {
                                    insuComIndex = i;
                                    fmOutpatientRegistration.dblkcbxInsuranceType.Text = dt.Rows[i]["Name"].ToString();
                                    fmOutpatientRegistration.insuType = dt.Rows[i]["Code"].ToString();
                                }
                            }
                            // The medical-type combo is preset to the row whose Code is "21"; if
                            // no such row exists it keeps the form's default, and staff can still
                            // change it in the dialog.
                            DataTable dtMedicalType = (DataTable)fmOutpatientRegistration.dblkcbxMedicalType.DataSource;
                            for (int i = 0; i < dtMedicalType.Rows.Count; i++)
                            {
                                if (dtMedicalType.Rows[i]["Code"].ToString() == "21")
                                {
                                    fmOutpatientRegistration.dblkcbxMedicalType.Text = dtMedicalType.Rows[i]["Name"].ToString();
                                    fmOutpatientRegistration.med_type = dtMedicalType.Rows[i]["Code"].ToString();
                                }
                            }
                            //取得医生的诊断信息作为参数传入登记界面
                            var maindiagCode = "";
                            var maindiagName = "";
                            //判断一下有没有入院诊断
                            var reInfo = JArray.Parse(JsonHelper.getJsonValue(getRegInfo, "diseinfo"));
                            JArray reData = new JArray();

                            JArray addDiag = new JArray();
                            JArray opdDiag = new JArray();

                            for (int i = 0; i < reInfo.Count; i++)
                            {
                                // diag_type values 1 to 4 get a display label in diag_type_name;
                                // any other value is left without one. The label is set before the
                                // row is copied into addDiag or opdDiag, so the kept rows carry
                                // it.
                                switch (JsonHelper.getJsonValue((JObject)reInfo[i], "diag_type"))
                                {
                                    case "1":
                                        reInfo[i]["diag_type_name"] = "西医主要诊断";
                                        break;
                                    case "2":
                                        reInfo[i]["diag_type_name"] = "西医其他诊断";
                                        break;
                                    case "3":
                                        reInfo[i]["diag_type_name"] = "中医主病诊断";
                                        break;
                                    case "4":
                                        reInfo[i]["diag_type_name"] = "中医主证诊断";
                                        break;
                                    default:
                                        break;
                                }
                                // Every diseinfo row must have a diaTypeCode. A row without one
                                // makes ToString throw a NullReferenceException.
                                if (reInfo[i]["diaTypeCode"].ToString() == "ADD")
                                {
                                    addDiag.Add(reInfo[i]);
                                }
                                if (reInfo[i]["diaTypeCode"].ToString() == "OPD")
                                {
                                    opdDiag.Add(reInfo[i]);
                                }
                            }
                            // ADD rows win and OPD rows are used only when no ADD row exists; rows
                            // with any other diaTypeCode are dropped. For example rows A:OPD,
                            // B:ADD, C:ADD give reData B, C; with neither category, reData is
                            // empty.
                            if (addDiag.Count > 0)
                            {
                                // DeepClone keeps reData separate from addDiag and opdDiag, so the
                                // renumbering below changes only reData.
                                reData = (JArray)addDiag.DeepClone();
                            }
                            else
                            {
                                reData = (JArray)opdDiag.DeepClone();
                            }
                            // diag_srt_no is renumbered from 1 in kept order, so B becomes 1 and C
                            // becomes 2. Every kept row must have maindiag_flag or ToString
                            // throws. The last row flagged "1" supplies the main code and name,
                            // which stay empty if none is flagged.
                            for (int i = 0; i < reData.Count; i++)
                            {
                                reData[i]["diag_srt_no"] = i + 1;
                                if (reData[i]["maindiag_flag"].ToString() == "1")
                                {
                                    maindiagCode = reData[i]["diag_code"].ToString();
                                    maindiagName = reData[i]["diag_name"].ToString();
                                }
                            }
                            // The dialog shows only the filtered, renumbered rows, and the same
                            // reData is later sent as diseinfo to center 2401.
                            fmOutpatientRegistration.DtDiagnose = (DataTable)reData.ToObject(typeof(DataTable));
                            //(i.e. pressing an OK button sets this property to DialogResult.OK and then closes the dialog)
                            if (fmOutpatientRegistration.ShowDialog() == DialogResult.OK)
                            {
                                #region 调用医保登记控件.
                                WelriRenCom Ctl = new WelriRenCom();
                                // The control's input for 2401 is built by
                                // GlobalVariables.setWelriRenParam; its output comes back through
                                // outParam, and both are logged before outParam is parsed.
                                Ctl.Init(); JObject ret = GlobalVariables.setWelriRenParam("2401");
                                string outParam = "";
                                Ctl.Call("2401", ret.ToString(), out outParam);
                                GlobalVariables.writeLog("2401com", ret.ToString(), outParam);
                                #endregion

                                // outParam must be JSON. The control reports success with code
                                // "1", unlike the center's infcode "0", and any other code returns
                                // a -1 exception reply carrying the control's message.
                                JObject retData = JObject.Parse(outParam);
                                if (JsonHelper.getJsonValue(retData, "code") != "1")
                                {
                                    result = JsonHelper.getIrisExceptionJson(-1, "入院登记控件调用失败", JsonHelper.getJsonValue(retData, "message")).ToString();
                                    return result;
                                }
                                // card_token from the control goes into expContent together with
                                // the group type chosen in the dialog.
                                var card_token = JsonHelper.getJsonValue(retData, "data.card_token");

                                dynamic setSuperInfo = new JObject();
                                setSuperInfo.card_token = card_token;
                                setSuperInfo.mdtrt_grp_type = fmOutpatientRegistration.mdtrt_grp_type;
                                JObject inputvalue = new JObject();
                                dynamic inputParam = new JObject();
                                var diseInfo = JArray.FromObject(getRegInfo["diseinfo"]);
                                // inputParam is the mdtrtinfo object of the 2401 request; most of
                                // its fields come from HIS mdtrtinfo, the diagnosis fields from
                                // the dialog.
                                inputParam.psn_no = JsonHelper.getJsonValue(patientInfoBaseInfo, "psn_no");
                                inputParam.insutype = fmOutpatientRegistration.insuType;
                                inputParam.coner_name = JsonHelper.getJsonValue(mdtrtinfo, "coner_name");
                                inputParam.tel = JsonHelper.getJsonValue(mdtrtinfo, "tel");
                                // begntime comes from HIS mdtrtinfo here, not from the local clock
                                // as in M2.
                                inputParam.begntime = JsonHelper.getJsonValue(mdtrtinfo, "begntime");
                                inputParam.mdtrt_cert_type = JsonHelper.getJsonValue(certInfo, "mdtrt_cert_type");
                                // When certInfo's certificate type is "01" the number comes from
                                // the control's reply at data.mdtrt_cert_no; for any other type it
                                // comes from certInfo.
                                if (JsonHelper.getJsonValue(certInfo, "mdtrt_cert_type") == "01")
                                {
                                    inputParam.mdtrt_cert_no = JsonHelper.getJsonValue(retData, "data.mdtrt_cert_no");
                                }
                                else
                                {
                                    inputParam.mdtrt_cert_no = JsonHelper.getJsonValue(certInfo, "mdtrt_cert_no");
                                }
                                inputParam.med_type = fmOutpatientRegistration.med_type;
                                inputParam.ipt_no = JsonHelper.getJsonValue(mdtrtinfo, "ipt_no");
                                inputParam.medrcdno = JsonHelper.getJsonValue(mdtrtinfo, "medrcdno");
                                inputParam.atddr_no = JsonHelper.getJsonValue(mdtrtinfo, "atddr_no");
                                inputParam.chfpdr_name = JsonHelper.getJsonValue(mdtrtinfo, "chfpdr_name");
                                inputParam.adm_diag_dscr = JsonHelper.getJsonValue(mdtrtinfo, "adm_diag_dscr");
                                inputParam.adm_dept_codg = JsonHelper.getJsonValue(mdtrtinfo, "adm_dept_codg");
                                inputParam.adm_dept_name = JsonHelper.getJsonValue(mdtrtinfo, "adm_dept_name");
                                inputParam.adm_bed = JsonHelper.getJsonValue(mdtrtinfo, "adm_bed");
                                // These hold the last row flagged as main in reData, or empty
                                // strings when no kept row is flagged.
                                inputParam.dscg_maindiag_code = maindiagCode;
                                inputParam.dscg_maindiag_name = maindiagName;
                                inputParam.main_cond_dscr = JsonHelper.getJsonValue(mdtrtinfo, "main_cond_dscr");
                                inputParam.dise_codg = fmOutpatientRegistration.diseCodg;
                                inputParam.dise_name = fmOutpatientRegistration.diseName;
                                inputParam.oprn_oprt_code = fmOutpatientRegistration.oprn_oprt_code;
                                inputParam.oprn_oprt_name = fmOutpatientRegistration.oprn_oprt_name;
                                inputParam.fpsc_no = JsonHelper.getJsonValue(mdtrtinfo, "fpsc_no");
                                inputParam.matn_type = JsonHelper.getJsonValue(mdtrtinfo, "matn_type");
                                inputParam.birctrl_type = JsonHelper.getJsonValue(mdtrtinfo, "birctrl_type");
                                inputParam.latechb_flag = JsonHelper.getJsonValue(mdtrtinfo, "latechb_flag");
                                inputParam.geso_val = JsonHelper.getJsonValue(mdtrtinfo, "geso_val");
                                inputParam.fetts = JsonHelper.getJsonValue(mdtrtinfo, "fetts");
                                inputParam.fetus_cnt = JsonHelper.getJsonValue(mdtrtinfo, "fetus_cnt");
                                inputParam.pret_flag = JsonHelper.getJsonValue(mdtrtinfo, "pret_flag");
                                inputParam.birctrl_matn_date = JsonHelper.getJsonValue(mdtrtinfo, "birctrl_matn_date");
                                inputParam.dise_type_code = JsonHelper.getJsonValue(mdtrtinfo, "dise_type_code");
                                // expContent nests the object holding card_token and
                                // mdtrt_grp_type.
                                inputParam.expContent = setSuperInfo;
                                inputParam.insuplc_admdvs = JsonHelper.getJsonValue(certInfo, "insuplc_admdvs");
                                inputParam.mdtrtarea_admvs = GlobalVariables.hospitalAreaCode;

                                //登记开始
                                inputvalue.Add("mdtrtinfo", inputParam);
                                // The 2401 body is {mdtrtinfo, diseinfo} with no data wrapper, and
                                // diseinfo is the filtered reData the staff saw.
                                inputvalue.Add("diseinfo", reData);

                                var setRetData = invoker.InvokeCenterService("2401", inputvalue.ToString());
                                // Success is tested on infcode text instead of through
                                // parseCenterReturnJson; a reply without infcode makes ToString
                                // throw into the catch.
                                if (setRetData["infcode"].ToString() == "0")
                                {
                                    dynamic setSuperData = new JObject();
                                    setSuperData.admdr = admID;
                                    setSuperData.patname = psn_name;
                                    // insu_reg_id is read from output.result.mdtrt_id, a different
                                    // reply path from the output.data.mdtrt_id used after 2201 in
                                    // M2.
                                    setSuperData.insu_reg_id = JsonHelper.getJsonValue(setRetData, "output.result.mdtrt_id");
                                    setSuperData.regstate = 1;
                                    setSuperData.validflag = 1;
                                    setSuperData.type = 1;
                                    setSuperData.updateUserID = GlobalVariables.operatorNO;
                                    setSuperData.msgid = GlobalVariables.msgid;
                                    // OccurTime is added after the 2401 request string was built,
                                    // so the center never receives it; it only reaches
                                    // saveRegisterInfo.
                                    inputParam.OccurTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                    // The save runs only after center 2401 succeeded. A failure
                                    // returns a -1 exception reply, and no center call follows, so
                                    // the center registration stays.
                                    JObject resData = iServices.saveRegisterInfo(inputParam, setSuperData);
                                    if (JsonHelper.parseBusinessJson(resData, out errorMessage) != 0)
                                    {
                                        errorMessage = "中心登记成功但医保平台保存失败，请联系管理员！" + errorMessage;
                                        result = JsonHelper.getIrisExceptionJson(-1, "入院登记", errorMessage).ToString();
                                        return result;
                                    }
                                    // The HIS notice is built by SetJsonParam from the 2401 body
                                    // plus admID, the new mdtrt_id, interfaceDr and billID, and is
                                    // sent with the request's session.
                                    JObject paramIns = GlobalVariables.SetJsonParam("2401", inputvalue);
                                    paramIns.Add("admID", admID);
                                    paramIns.Add("mdtrt_id", JsonHelper.getJsonValue(setRetData, "output.result.mdtrt_id"));
                                    paramIns.Add("interfaceDr", GlobalVariables.interfaceDr);
                                    paramIns.Add("billID", billID);
                                    JObject registerData = iServices.sendRegisterInfoToHis(paramIns, session);
                                    // A HIS failure returns the center reply as data with a
                                    // prefixed message; the center registration and the platform
                                    // record both remain.
                                    if ((errorCode = JsonHelper.parseBusinessJson(registerData, out errorMessage)) != 0)
                                    {
                                        errorMessage = "中心登记成功但云HIS平台保存失败，请联系管理员！" + errorMessage;
                                        result = JsonHelper.getIrisReturnJson(errorCode, errorMessage, setRetData).ToString();
                                        return result;
                                    }
                                }
                                else
                                {
                                    // On a nonzero infcode no save or HIS step runs; infcode must
                                    // be an integer and err_msg must be present, or the catch
                                    // handles it.
                                    errorCode = int.Parse(setRetData["infcode"].ToString());
                                    errorMessage = setRetData["err_msg"].ToString();
                                }
                                // On success, errorCode is the HIS save's 0 and errorMessage its
                                // empty text.
                                result = JsonHelper.getIrisReturnJson(errorCode, errorMessage, setRetData).ToString();
                                return result;
                            }
                        }
                        break;
                    // Z2C reverses a Z2 visit in three steps: center 2404, then cancleRegisterInfo
                    // with Type 1 and the request's billID, then HIS service 05110004. Each step
                    // runs only if the previous one succeeded, and earlier steps are not undone on
                    // a later failure.
                    case "Z2C":
                        {
                            var admID = JsonHelper.getJsonValue(patientInfo, "admID");
                            var mdtrt_id = JsonHelper.getJsonValue(patientInfo, "mdtrt_id");
                            var psn_no = JsonHelper.getJsonValue(patientInfo, "psn_no");
                            var billID = JsonHelper.getJsonValue(patientInfo, "billID");

                            dynamic param = new JObject();
                            param.mdtrt_id = mdtrt_id;
                            param.psn_no = psn_no;
                            JObject inputParam = new JObject();
                            inputParam.Add("data", param);
                            // The center request is {data:{mdtrt_id, psn_no}}, using ids taken
                            // from the request.
                            JObject setRetData = invoker.InvokeCenterService("2404", inputParam.ToString());
                            if (JsonHelper.parseCenterReturnJson(setRetData, out errorMessage) != 0)
                            {
                                // The returned code is the center's infcode parsed with int.Parse,
                                // not the value parseCenterReturnJson returned.
                                errorCode = int.Parse(setRetData["infcode"].ToString());
                                result = JsonHelper.getIrisReturnJson(errorCode, errorMessage, setRetData).ToString();
                                return result;
                            }
                            dynamic setSuperInfo = new JObject();
                            setSuperInfo.admID = admID;
                            setSuperInfo.PersonalNO = psn_no;
                            setSuperInfo.InsuRegID = mdtrt_id;
                            setSuperInfo.billID = billID;
                            setSuperInfo.Type = 1;
                            setSuperInfo.CancleRegDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            JObject resData = iServices.cancleRegisterInfo(setSuperInfo);
                            if (JsonHelper.parseBusinessJson(resData, out errorMessage) != 0)
                            {
                                errorCode = int.Parse(resData["errorCode"].ToString());
                                errorMessage = "中心取消登记成功但云HIS平台取消失败，请联系管理员！" + errorMessage;
                                result = JsonHelper.getIrisReturnJson(errorCode, errorMessage, resData).ToString();
                                return result;
                            }

                            #region 取消登记（云HIS操作）
                            dynamic requestData = new JObject();
                            requestData.admID = admID;
                            requestData.interfaceDr = GlobalVariables.interfaceDr;
                            requestData.billID = billID;
                            // The HIS request is built by getIrisServiceInparamBaseJson from the
                            // service code, admID, interfaceDr, billID and the request's session.
                            dynamic requestCloudData = invoker.invokeHISService(JsonHelper.getIrisServiceInparamBaseJson("05110004", requestData, session).ToString()
                                , "取消登记(HIS服务)");
                            if ((errorCode = JsonHelper.parseBusinessJson(requestCloudData, out errorMessage)) != 0)
                            {
                                errorMessage = "中心登记成功但云HIS平台保存失败，请联系管理员！" + errorMessage;
                                result = JsonHelper.getIrisReturnJson(errorCode, errorMessage, requestCloudData).ToString();
                                return result;
                            }
                            #endregion

                            // Success returns code 0 and a fixed message with no data object.
                            result = JsonHelper.getIrisReturnJson(0, "取消成功", null).ToString();
                        }
                        break;
                    // Z6 reads the stored registration from the insurance service (09010050) and
                    // refreshes GlobalVariables from it. It then reads the visit and diagnoses
                    // from HIS and presets the dialog, and after OK sends dscginfo and diseinfo to
                    // center 2402.
                    case "Z6"://出院登记
                        {
                            // Convert.ToDateTime parses disDateTime with the current culture; text
                            // it cannot parse throws FormatException into the catch. The parsed
                            // value is stored in GlobalVariables in yyyy-MM-dd HH:mm:ss form and
                            // later used as endtime.
                            var dischargeTime = Convert.ToDateTime(JsonHelper.getJsonValue(InData, "insuAdmObj.disDateTime"));
                            GlobalVariables.hisDischargeTime = dischargeTime.ToString("yyyy-MM-dd HH:mm:ss");
                            // certInfo supplies only insuplc_admdvs for dscginfo in this branch.
                            JObject certInfo = JObject.Parse(JsonHelper.getJsonValue(InData, "params[0].patientInfo.certInfo"));
                            // admID is read with the indexer, so a patientInfo without admID
                            // throws here.
                            var admID = patientInfo["admID"].ToString();
                            var psn_no = JsonHelper.getJsonValue(patientInfo, "psn_no");
                            GlobalVariables.psn_no = psn_no;
                            var mdtrt_id = JsonHelper.getJsonValue(patientInfo, "mdtrt_id");


                            // mdtrtinfo here is the request object for 09010050, with Type 1 and
                            // hospital and interface ids from GlobalVariables; unlike the HIS
                            // calls, this request is built without session.
                            dynamic mdtrtinfo = new JObject();
                            mdtrtinfo.mdtrt_id = mdtrt_id;
                            mdtrtinfo.Type = 1;
                            mdtrtinfo.admID = admID;
                            mdtrtinfo.HospitalDr = GlobalVariables.hospitalDr;
                            mdtrtinfo.InterfaceDr = GlobalVariables.interfaceDr;

                            JObject mdtrtinfoData = invoker.invokeInsuService(JsonHelper.getIrisServiceInparamBaseJson("09010050", mdtrtinfo).ToString(), "获取登记信息");
                            if ((errorCode = JsonHelper.parseBusinessJson(mdtrtinfoData, out errorMessage)) != 0)
                            {
                                result = JsonHelper.getIrisReturnJson(errorCode, errorMessage, mdtrtinfoData).ToString();
                                return result;
                            }
                            // These GlobalVariables are overwritten from the stored registration,
                            // with the certificate type and number copied into both the
                            // mdtrt_cert_* and the psn_cert_type and certno fields. insutype and
                            // med_type then preset the dialog below.
                            GlobalVariables.med_type = JsonHelper.getJsonValue(mdtrtinfoData, "data.MedicalType"); GlobalVariables.insutype = JsonHelper.getJsonValue(mdtrtinfoData, "data.InsuType");
                            GlobalVariables.mdtrt_cert_type = JsonHelper.getJsonValue(mdtrtinfoData, "data.CertificateType");
                            GlobalVariables.mdtrt_cert_no = JsonHelper.getJsonValue(mdtrtinfoData, "data.CertificateNO");
                            GlobalVariables.psn_cert_type = JsonHelper.getJsonValue(mdtrtinfoData, "data.CertificateType");
                            GlobalVariables.certno = JsonHelper.getJsonValue(mdtrtinfoData, "data.CertificateNO");
                            GlobalVariables.insuplc_admdvs = JsonHelper.getJsonValue(mdtrtinfoData, "data.InsuranceAreaCode");

                            // step2401data is built but never sent.
                            JObject step2401data = new JObject();
                            step2401data.Add("data", mdtrtinfo);
                            dynamic step2401Indata = new JObject();
                            JArray step2401Indatas = new JArray();
                            JObject step2401Indataparams = new JObject();
                            step2401Indata.code = "05110001";
                            step2401Indata.session = session;
                            step2401Indataparams.Add("admID", admID); step2401Indataparams.Add("psn_no", psn_no);
                            step2401Indatas.Add(step2401Indataparams);
                            step2401Indata.Add("params", JArray.FromObject(step2401Indatas));

                            // Same HIS lookup shape as in M2 and Z2, with psn_no from the request
                            // rather than from GlobalVariables.
                            JObject getRegInfo = invoker.invokeHISService(step2401Indata.ToString(), "05110001");
                            if (JsonHelper.parseBusinessJson(getRegInfo, out errorMessage) != 0)
                            {
                                errorCode = int.Parse(JsonHelper.getJsonValue(getRegInfo, "errorCode"));
                                result = JsonHelper.getIrisReturnJson(errorCode, errorMessage, getRegInfo).ToString();
                                return result;
                            }

                            var diagMainCode = "";
                            var diagMainName = "";
                            // Labelling matches Z2, but the two categories kept are ADD and DIS,
                            // and every row must carry diaTypeCode or ToString throws.
                            JArray reInfo = JArray.Parse(JsonHelper.getJsonValue(getRegInfo, "diseinfo"));
                            JArray reData = new JArray();
                            JArray addDiag = new JArray();
                            JArray opdDiag = new JArray();
                            for (int i = 0; i < reInfo.Count; i++)
                            {
                                switch (JsonHelper.getJsonValue((JObject)reInfo[i], "diag_type"))
                                {
                                    case "1":
                                        reInfo[i]["diag_type_name"] = "西医主要诊断";
                                        break;
                                    case "2":
                                        reInfo[i]["diag_type_name"] = "西医其他诊断";
                                        break;
                                    case "3":
                                        reInfo[i]["diag_type_name"] = "中医主病诊断";
                                        break;
                                    case "4":
                                        reInfo[i]["diag_type_name"] = "中医主证诊断";
                                        break;
                                    default:
                                        break;
                                }
                                if (reInfo[i]["diaTypeCode"].ToString() == "ADD")
                                {
                                    addDiag.Add(reInfo[i]);
                                }
                                if (reInfo[i]["diaTypeCode"].ToString() == "DIS")
                                {
                                    opdDiag.Add(reInfo[i]);
                                }
                            }
                            // The precedence is reversed compared with Z2: DIS rows win and ADD
                            // rows are used only when none exist. For example rows A:ADD, B:DIS
                            // give reData B only, numbered 1.
                            if (opdDiag.Count > 0)
                            {
                                reData = (JArray)opdDiag.DeepClone();
                            }
                            else
                            {
                                reData = (JArray)addDiag.DeepClone();
                            }
                            // Rows are renumbered from 1 as in Z2, and every kept row must have
                            // maindiag_flag.
                            for (int i = 0; i < reData.Count; i++)
                            {
                                reData[i]["diag_srt_no"] = i + 1;
                                if (reData[i]["maindiag_flag"].ToString() == "1")
                                {
                                    diagMainCode = reData[i]["diag_code"].ToString();
                                    diagMainName = reData[i]["diag_name"].ToString();
                                }
                            }

                            OutpatientRegistration fmOutpatientRegistration = new OutpatientRegistration();
                            // mdtrtinfo1 is the HIS visit data, separate from the mdtrtinfo
                            // request object sent to 09010050 above.
                            JObject mdtrtinfo1 = JObject.Parse(JsonHelper.getJsonValue(getRegInfo, "mdtrtinfo"));

                            // Here rows are matched by Code against the insutype stored in
                            // GlobalVariables from 09010050, not by Name as in M2 and Z2.
                            DataTable dt = (DataTable)fmOutpatientRegistration.dblkcbxInsuranceType.DataSource;
                            int insuComIndex = 0;
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                if (dt.Rows[i]["Code"].ToString() == GlobalVariables.insutype)
                                {
                                    insuComIndex = i;
                                    fmOutpatientRegistration.dblkcbxInsuranceType.Text = dt.Rows[i]["Name"].ToString();
                                    fmOutpatientRegistration.insuType = dt.Rows[i]["Code"].ToString();
                                }
                            }
                            // First pass: preset the medical type to the med_type read from the
                            // stored registration.
                            DataTable dtMedicalType1 = (DataTable)fmOutpatientRegistration.dblkcbxMedicalType.DataSource;
                            for (int i = 0; i < dtMedicalType1.Rows.Count; i++)
                            {
                                if (dtMedicalType1.Rows[i]["Code"].ToString() == GlobalVariables.med_type)
                                {
                                    fmOutpatientRegistration.dblkcbxMedicalType.Text = dtMedicalType1.Rows[i]["Name"].ToString();
                                    fmOutpatientRegistration.med_type = dtMedicalType1.Rows[i]["Code"].ToString();
                                }
                            }

                            // Second pass over the same table runs afterwards, so when a row with
                            // Code "21" exists it replaces the first pass's choice.
                            DataTable dtMedicalType2 = (DataTable)fmOutpatientRegistration.dblkcbxMedicalType.DataSource;
                            for (int i = 0; i < dtMedicalType2.Rows.Count; i++)
                            {
                                if (dtMedicalType2.Rows[i]["Code"].ToString() == "21")
                                {
                                    fmOutpatientRegistration.dblkcbxMedicalType.Text = dtMedicalType2.Rows[i]["Name"].ToString();
                                    fmOutpatientRegistration.med_type = dtMedicalType2.Rows[i]["Code"].ToString();
                                }
                            }
                            // The settlement-way combo is preset to the row with Code "01" when
                            // one exists.
                            DataTable dt1 = (DataTable)fmOutpatientRegistration.dblkcbxSettelmentWay.DataSource;
                            for (int i = 0; i < dt1.Rows.Count; i++)
                            {
                                if (dt1.Rows[i]["Code"].ToString() == "01")
                                {
                                    fmOutpatientRegistration.dblkcbxSettelmentWay.Text = dt1.Rows[i]["Name"].ToString();
                                    fmOutpatientRegistration.psn_setlway = dt1.Rows[i]["Code"].ToString();
                                }
                            }

                            // The dialog shows only the filtered, renumbered reData rows.
                            fmOutpatientRegistration.DtDiagnose = (DataTable)reData.ToObject(typeof(DataTable));

                            if (fmOutpatientRegistration.ShowDialog() == DialogResult.OK)
                            {
                                JObject inputParams = new JObject();

                                var regId = mdtrt_id;

                                dynamic dscginfo = new JObject();
                                //出院登记
                                JArray diseinfo = (JArray)reData.DeepClone();
                                dscginfo.mdtrt_id = regId;
                                dscginfo.psn_no = GlobalVariables.psn_no;
                                dscginfo.insutype = fmOutpatientRegistration.insuType;
                                // endtime is the discharge time taken from the request, not the
                                // current clock as in M2's 2203A request.
                                dscginfo.endtime = GlobalVariables.hisDischargeTime;
                                dscginfo.dise_codg = fmOutpatientRegistration.diseCodg;
                                dscginfo.dise_name = fmOutpatientRegistration.diseName;
                                dscginfo.oprn_oprt_code = fmOutpatientRegistration.oprn_oprt_code;
                                dscginfo.oprn_oprt_name = fmOutpatientRegistration.oprn_oprt_name;
                                dscginfo.fpsc_no = JsonHelper.getJsonValue(mdtrtinfo1, "fpsc_no");
                                dscginfo.matn_type = JsonHelper.getJsonValue(mdtrtinfo1, "matn_type");
                                dscginfo.birctrl_type = JsonHelper.getJsonValue(mdtrtinfo1, "birctrl_type");
                                dscginfo.latechb_flag = JsonHelper.getJsonValue(mdtrtinfo1, "latechb_flag");
                                dscginfo.geso_val = JsonHelper.getJsonValue(mdtrtinfo1, "geso_val");
                                dscginfo.fetts = JsonHelper.getJsonValue(mdtrtinfo1, "fetts");
                                dscginfo.fetus_cnt = JsonHelper.getJsonValue(mdtrtinfo1, "fetus_cnt");
                                dscginfo.pret_flag = JsonHelper.getJsonValue(mdtrtinfo1, "pret_flag");
                                dscginfo.birctrl_matn_date = JsonHelper.getJsonValue(mdtrtinfo1, "birctrl_matn_date");
                                dscginfo.cop_flag = JsonHelper.getJsonValue(mdtrtinfo1, "dise_type_code");
                                dscginfo.dscg_dept_codg = JsonHelper.getJsonValue(mdtrtinfo1, "adm_dept_codg");
                                dscginfo.dscg_dept_name = JsonHelper.getJsonValue(mdtrtinfo1, "adm_dept_name");
                                dscginfo.dscg_bed = JsonHelper.getJsonValue(mdtrtinfo1, "adm_bed");
                                dscginfo.dscg_way = "1";
                                dscginfo.die_date = "";//厄故时间
                                dscginfo.expContent = "";
                                dscginfo.insuplc_admdvs = JsonHelper.getJsonValue(certInfo, "insuplc_admdvs");
                                dscginfo.mdtrtarea_admvs = GlobalVariables.hospitalAreaCode;
                                // The 2402 body is {dscginfo, diseinfo} with no data wrapper.
                                inputParams.Add("dscginfo", dscginfo);
                                for (int diag = 0; diag < diseinfo.Count; diag++)
                                {
                                    // Each diagnosis row is given the visit's mdtrt_id.
                                    diseinfo[diag]["mdtrt_id"] = mdtrt_id;
                                }
                                inputParams.Add("diseinfo", diseinfo);
                                JObject setRetData = invoker.InvokeCenterService("2402", inputParams.ToString());
                                // Success is tested on infcode text; a reply without infcode
                                // throws into the catch. A failed call returns a -1 exception
                                // reply carrying the center's err_msg.
                                if (setRetData["infcode"].ToString() != "0")
                                {
                                    errorCode = int.Parse(setRetData["infcode"].ToString());
                                    errorMessage = setRetData["err_msg"].ToString();
                                    result = JsonHelper.getIrisExceptionJson(-1, "取消出院登记", errorMessage).ToString();
                                    return result;
                                }
                                // On success the reply carries the 2402 reply as data with code 0.
                                result = JsonHelper.getIrisReturnJson(0, errorMessage, setRetData).ToString();
                            }
                        }
                        break;
                    // Z6C makes a single center call, 2405, with {data:{mdtrt_id, psn_no,
                    // expContent}} taken from the request; this branch updates neither the
                    // platform nor HIS.
                    case "Z6C":
                        {
                            var admID = JsonHelper.getJsonValue(patientInfo, "admID");
                            var mdtrt_id = JsonHelper.getJsonValue(patientInfo, "mdtrt_id");
                            var psn_no = JsonHelper.getJsonValue(patientInfo, "psn_no");
                            dynamic param = new JObject();
                            param.mdtrt_id = mdtrt_id;
                            param.psn_no = psn_no;
                            param.expContent = "";
                            JObject inputParam = new JObject();
                            inputParam.Add("data", param);
                            JObject setRetData = invoker.InvokeCenterService("2405", inputParam.ToString());
                            // A nonzero code from parseCenterReturnJson becomes both errorCode and
                            // the returned reply's code.
                            if ((errorCode = JsonHelper.parseCenterReturnJson(setRetData, out errorMessage)) != 0)
                            {
                                result = JsonHelper.getIrisReturnJson(errorCode, errorMessage, setRetData).ToString();
                                return result;
                            }
                            result = JsonHelper.getIrisReturnJson(0, "取消成功", setRetData).ToString();
                        }
                        break;
                    default:
                        // An unknown businessType returns this plain text rather than a JsonHelper
                        // reply, and the finally block still logs it.
                        result = "传入的业务编码不对！";
                        break;
                }
                return result;
            }
            catch (Exception ex)
            {
                // Any exception, such as a parse failure, a missing key, a non-numeric code, or a
                // dialog or control error, becomes a -100 reply with the exception message. Center
                // calls already made are not reversed.
                var json = JsonHelper.getIrisExceptionJson(-100, "Register", ex.Message);
                result = json.ToString();
                return result;
            }
            finally
            {
                // Runs on every exit, including early returns and the catch; each return path
                // assigns result first, so the log holds the request and the exact reply that was
                // returned.
                GlobalVariables.writeLog("Register", InParam, result);
            }
        }
    }
}
