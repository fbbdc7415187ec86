/*
 * Holds the insurance client's process-wide settings as mutable static fields and builds the
 * request envelopes sent to the insurance center from them. Init first reads the HIS and INSU
 * sections of INSUConfigure.ini. It then fills hospital and interface fields from the caller's
 * interfaceinfo JSON, and after that fills operator and office fields from session[0], so the
 * session's operator values replace the interface's. SetJsonParam and its variants read those
 * fields, stamp msgid and inftime, and, when EncrypInfo.ini marks a transaction number with "1",
 * sign a pipe-joined source and encrypt the input. All fields are static and shared, so every
 * caller sees the values the last call left behind.
 */
using MedicalInsurance.Helper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace MedicalInsurance.Common
{

    /// <summary>
    /// 医保通用参数
    /// </summary>
    public static class GlobalVariables
    {
        /// <summary>
        /// Every ini path and the Log folder are built from this folder, so the config files must
        /// sit next to the executing assembly.
        /// </summary>
        public static string currentDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); //客户端所在路径

        /// <summary>
        /// hospitalNO, set below, also prefixes msgid and the first part of cainfo; hospitalLevel
        /// is set only by getInterfaceInfoByIris.
        /// </summary>
        public static string hospitalID = "";
        public static string hospitalName = "";
        public static int hospitalDr = 0;
        public static string hospitalLevel = "";

        /// <summary>
        /// Forms the EncrypInfo.ini section name (InterfaceID + "_FUNNO"), so it must be set before
        /// any SetJsonParam call; left empty, the lookup uses the section "_FUNNO".
        /// </summary>
        public static string InterfaceID = "";

        /// <summary>
        /// setInterfaceGlobalVariables parses this from the "ID" key with int.Parse, while
        /// getInterfaceInfo reads it from "InterfaceDr".
        /// </summary>
        public static int interfaceDr = 0;

        /// <summary>
        /// Sent as sign_no in every regular envelope and placed eighth in the CA signing source; no
        /// method of this class assigns it.
        /// </summary>
        public static string signno = "";
        public static string centerURL = "";
        public static string ecURL = "";
        public static string hospitalNO = "";
        /// <summary>
        /// hospitalAreaCode goes out as mdtrtarea_admvs and patientAreaCode as insuplc_admdvs; they
        /// are also the third and fourth parts of the CA source.
        /// </summary>
        public static string hospitalAreaCode = "";
        public static string patientAreaCode = "";
        /// <summary>
        /// recivedSystemCode, signatureType and interfaceVersion are never read from config: the
        /// interface setters, other than getInterfaceByHISParam, overwrite them with the fixed
        /// literals "SY", "SM3withSM2" and "v1.0".
        /// </summary>
        public static string recivedSystemCode = "";
        /// <summary>
        /// Keeps the cainfo produced by the last encrypted SetJsonParam or SetJsonParamOfMutualAid
        /// call; the JObject overload of SetJsonParam sends whatever value is left here.
        /// </summary>
        public static string certificationAuthorityInfo = "";
        public static string signatureType = "";
        public static string interfaceVersion = "";
        public static string deviceSafetyInfo = "";

        /// <summary>
        /// businessDllName comes from the interface JSON ("DLLName" or "dllName");
        /// businessDllNameSpace is read only by Init_bak, from the INTERFACEINFO section.
        /// </summary>
        public static string businessDllName = "";
        public static string businessDllNameSpace = "";

        /// <summary>
        /// Message ID of the latest envelope: hospitalNO followed by an 18-digit timestamp.
        /// JointCaInfo reads it, so it must be assigned before the CA source is built.
        /// </summary>
        public static string msgid = "";

        //互助
        public static string mutualAidCenterURL = "";
        /// <summary>
        /// Read only by SetJsonParamOfMutualAid, which uses the area codes and sign number here in
        /// place of the regular ones.
        /// </summary>
        public static int mutualAidInterfaceDr = 0;
        public static string mutualAidHospitalAreaCode = "";
        public static string mutualAidPatientAreaCode = "";
        public static string mutualAidSignNO = "";

        /// <summary>
        /// Set in SetJsonParam and SetJsonParamOfMutualAid just before signing, so the envelope's
        /// inf_time and the signed source carry the same text.
        /// </summary>
        public static string inftime = "";  //信息交换的时间
        /// <summary>
        /// Copied into data.business_type by setWelriRenParam.
        /// </summary>
        public static string business_type = "";  //【仅HIS使用】设备所属业务系统标识1.门诊2.住院3.体检4.药房5.医技

        // iris服务
        public static string irisServiceIP = "";
        /// <summary>
        /// The irisService fields are filled only by Init_bak and getIrisConfig, both reading the
        /// HIS section.
        /// </summary>
        public static string irisServiceURL = "";
        public static string irisServiceAuthorization = ""; //安全认证信息

        /// <summary>
        /// Filled by getInsuIrisConfig from the INSU section of INSUConfigure.ini.
        /// </summary>
        public static string insuIrisServiceIP = "";
        public static string insuIrisServiceURL = "";
        public static string insuIrisServiceAuthorization = ""; //安全认证信息

        /// <summary>
        /// Filled by getHisIrisConfig from the same HIS keys that getIrisConfig reads, but kept in
        /// separate fields.
        /// </summary>
        public static string hisIrisServiceIP = "";
        public static string hisIrisServiceURL = "";
        public static string hisAuthorization = ""; //安全认证信息


        /// <summary>
        /// During Init these are written twice: first from the interface JSON, then from the
        /// session's userCode and userName; operatoType is always set to the literal "3".
        /// </summary>
        public static string operatoType = "";  //（经办人/人类别）
        public static string operatorNO = "";  //（经办人）
        public static string operatorName = "";  //（经办人姓名）


        /// <summary>
        /// Set only from the session's locID and locDesc, then sent by setWelriRenParam as office
        /// and office_name.
        /// </summary>
        public static string officeNO = "";  //（科室）
        public static string officeName = "";  //（科室姓名）

        public static string insuplc_admdvs = "";	//参保地医保区划
        public static string mdtrt_cert_type = "";	//就诊凭证类型	01	就诊凭证类型为 【02 电子社保卡】时为社会保障卡卡号；【03 身份证】时为身份证号码。 【04 医保电子凭证】时为医保电子凭证 openid get基础数据CX00121
        public static string mdtrt_cert_no = "";
        public static string psn_cert_type = "";	//人员证件类型 01 医保个人编号；02 电子社保卡；03 身份证；04 医保电子凭证；

        public static string certno = "";	//证件号码	declare
        public static string psn_name = "";	//人员姓名	declare
        public static string card_sn = "";	//卡识别码	电子凭证的卡识别码
        /// <summary>
        /// Read by setWelriRenParam, so it must be assigned before that call or data.psn_no goes
        /// out empty.
        /// </summary>
        public static string psn_no = "";	//取得的医保编号
        public static string card_token = "";	//随机数	key_enc openid get基础数据CX00121

        public static string hisDischargeTime = "";
        public static string med_type = "";//就医类型	

        public static string insutype = "";//险种类型
        public static string admDr = "";

        public static bool isMutualAid = false;//互助交易

        /// <summary>
        /// Builds one "name =value" line per listed field and writes them as the outParam of a
        /// single log entry under the trade name printGlobalVariablesVlaue.
        /// </summary>
        public static void printGlobalVariablesVlaue()
        {
            List<string> infoList = new List<string>();
            string strLogInfo = "";
            infoList.Add("currentDirectory =" + currentDirectory);
            infoList.Add("hospitalID =" + hospitalID);
            infoList.Add("hospitalName =" + hospitalName);
            infoList.Add("hospitalDr  =" + hospitalDr);
            infoList.Add("InterfaceID =" + InterfaceID);
            infoList.Add("interfaceDr  =" + interfaceDr);
            infoList.Add("signno =" + signno);
            infoList.Add("centerURL =" + centerURL);
            infoList.Add("ecURL =" + ecURL);
            infoList.Add("hospitalNO =" + hospitalNO);
            infoList.Add("hospitalAreaCode =" + hospitalAreaCode);
            infoList.Add("patientAreaCode =" + patientAreaCode);
            infoList.Add("recivedSystemCode =" + recivedSystemCode);
            infoList.Add("certificationAuthorityInfo =" + certificationAuthorityInfo);
            infoList.Add("signatureType =" + signatureType);
            infoList.Add("interfaceVersion =" + interfaceVersion);
            infoList.Add("deviceSafetyInfo =" + deviceSafetyInfo);
            infoList.Add("businessDllName =" + businessDllName);
            infoList.Add("businessDllNameSpace =" + businessDllNameSpace);
            infoList.Add("hisIrisServiceIP =" + hisIrisServiceIP);
            infoList.Add("hisIrisServiceURL =" + hisIrisServiceURL);
            // Authorization values are logged as "******" when non-empty and as an empty string
            // otherwise, so the log never shows the configured value.
            infoList.Add("hisIrisServiceAuthorization =" + (string.IsNullOrEmpty(hisAuthorization) ? "" : "******"));
            infoList.Add("insuIrisServiceIP =" + insuIrisServiceIP);
            infoList.Add("insuIrisServiceURL =" + insuIrisServiceURL);
            infoList.Add("insuIrisServiceAuthorization =" + (string.IsNullOrEmpty(insuIrisServiceAuthorization) ? "" : "******"));
  
            infoList.Add("operatoType =" + operatoType);
            infoList.Add("operatorNO =" + operatorNO);
            infoList.Add("operatorName =" + operatorName);
            // Lines are joined with CRLF, so each field appears on its own line inside the entry.
            for (int i = 0; i < infoList.Count; i++)
            {
                strLogInfo += infoList[i] + "\r\n";
            }
            writeLog("printGlobalVariablesVlaue", "", strLogInfo);
        }


        /// <summary>
        /// 全局变量初始化
        /// </summary>
        /// <param name="inParam"></param>
        /// <returns></returns>
        public static int Init_bak(string inParam)
        {
            // Expects inParam shaped like {"params":[{"hospitalDr":1,"InterfaceDr":2,...}]} and
            // reads only the first element; its camelCase keys differ from the PascalCase keys
            // that setInterfaceGlobalVariables reads.
            string strLogInfo = string.Empty;
            string strInfo = "";
            List<string> infoList = new List<string>();
            // Stays -1 unless execution reaches the assignment after the last field, and the
            // finally block uses it to choose which log text to write.
            int intReturn = -1;
            try
            {
                // 从配置文件获取IRIS服务配置
                IniFile configFile = new IniFile(currentDirectory + "\\INSUConfigure.ini");
                irisServiceIP = configFile.ReadValue("HIS", "ip");
                infoList.Add("irisServiceIP =" + irisServiceIP);
                irisServiceURL = configFile.ReadValue("HIS", "url");
                infoList.Add("irisServiceURL =" + irisServiceURL);
                irisServiceAuthorization = configFile.ReadValue("HIS", "authorization");
                infoList.Add("irisServiceAuthorization =" + (string.IsNullOrEmpty(irisServiceAuthorization) ? "" : "******"));
                businessDllNameSpace = configFile.ReadValue("INTERFACEINFO", "businessDllNameSpace");
                infoList.Add("businessDllNameSpace =" + businessDllNameSpace);

                JObject joInParams = JObject.Parse(inParam);
                JArray jaParams = JArray.FromObject(joInParams["params"]);
                JObject joInterface = JObject.FromObject(jaParams[0]);
                // The explicit (int) casts throw on absent or non-numeric values; the catch then
                // returns -1 and the finally block logs the exception message.
                hospitalDr = (int)joInterface["hospitalDr"];
                infoList.Add("hospitalDr =" + hospitalDr);
                hospitalName = (string)joInterface["hospitalName"];
                infoList.Add("hospitalName =" + hospitalName);
                operatorNO = (string)joInterface["operatorNO"];
                infoList.Add("operatorNO =" + operatorNO);
                operatorName = (string)joInterface["operatorName"];
                infoList.Add("operatorName =" + operatorName);
                InterfaceID = (string)joInterface["InterfaceID"];
                infoList.Add("InterfaceID =" + InterfaceID);
                interfaceDr = (int)joInterface["InterfaceDr"];
                operatoType = "3";
                infoList.Add("operatoType =" + operatoType);
                centerURL = (string)joInterface["centerURL"];
                infoList.Add("centerURL =" + centerURL);
                hospitalAreaCode = (string)joInterface["areaCode"];
                infoList.Add("hospitalAreaCode =" + hospitalAreaCode);
                businessDllName = (string)joInterface["dllName"];
                infoList.Add("businessDllName =" + businessDllName);
                hospitalNO = (string)joInterface["hospitalNO"];
                infoList.Add("hospitalNO =" + hospitalNO);
                interfaceVersion = "v1.0";
                infoList.Add("interfaceVersion =" + interfaceVersion);
                signatureType = "SM3withSM2";
                infoList.Add("signatureType =" + signatureType);
                recivedSystemCode = "SY";
                infoList.Add("recivedSystemCode =" + recivedSystemCode);
                intReturn = 0;
                for (int i = 0; i < infoList.Count; i++)
                {
                    strLogInfo += infoList[i] + "\r\n";
                }
                // On success two entries are written: this one under getInterfaceInfo and the one
                // in the finally block under 全局变量初始化.
                writeLog("getInterfaceInfo", inParam, strLogInfo);
                return intReturn;
            }
            catch (Exception ex)
            {
                // strInfo is assigned only here, so the failure log carries the exception message
                // and the success path logs strLogInfo instead.
                strInfo = "全局变量初始化异常：" + ex.Message;
                return intReturn;
            }
            finally
            {
                // Runs after either return, choosing the text by intReturn.
                if (intReturn != 0)
                {
                    writeLog("全局变量初始化", inParam, "GlobalVariables.Init异常：" + strInfo);
                }
                else
                {
                    writeLog("全局变量初始化", inParam, strLogInfo);
                }
                
            }
            
        }

        /// <summary>
        /// 全局变量初始化
        /// </summary>
        /// <param name="inParam"></param>
        /// <returns></returns>
        public static int Init(string inParam)
        {
            // 从配置文件获取IRIS服务配置
            getHisIrisConfig();
            // Both config reads happen before inParam is parsed, so they still take effect when
            // Init returns 1 or throws.
            getInsuIrisConfig();
            
            // There is no try block here: malformed JSON, or a non-numeric HospitalDr or ID inside
            // setInterfaceGlobalVariables, throws to the caller instead of producing a return
            // code.
            JObject joInParam = JObject.Parse(inParam);
            // The value is parsed again as JSON, so interfaceinfo must hold an object; an empty
            // result ends Init with 1 before any interface field changes.
            string interfaceinfo = JsonHelper.getJsonValue(joInParam, "interfaceinfo");
            if(interfaceinfo != "")
            {
                JObject joInterface = JObject.Parse(interfaceinfo);
                setInterfaceGlobalVariables(joInterface);
                // Printed before the session is applied, so the logged operator values are the
                // interface JSON's, not the session's.
                printGlobalVariablesVlaue();
                // Takes the first element of the session array.
                string session = JsonHelper.getJsonValue(joInParam, "session[0]");
                if (session!="")
                {
                    JObject joUser = JObject.Parse(session);
                    setUserGlobalVariables(joUser);
                    // Returns 0 only when both interfaceinfo and session[0] are non-empty.
                    return 0;
                }
                else
                {
                    // Returns 1, but the interface fields assigned above keep their new values.
                    return 1;
                }

            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Each call reopens the ini, so edits to INSUConfigure.ini take effect on the next Init.
        /// </summary>
        public static void getHisIrisConfig()
        {
            IniFile configFile = new IniFile(currentDirectory + "\\INSUConfigure.ini");
            hisIrisServiceIP = configFile.ReadValue("HIS", "ip");
            hisIrisServiceURL = configFile.ReadValue("HIS", "url");
            hisAuthorization = configFile.ReadValue("HIS", "authorization");
        }

        public static void getInsuIrisConfig()
        {
            IniFile configFile = new IniFile(currentDirectory + "\\INSUConfigure.ini");
            insuIrisServiceIP = configFile.ReadValue("INSU", "ip");
            insuIrisServiceURL = configFile.ReadValue("INSU", "url");
            insuIrisServiceAuthorization = configFile.ReadValue("INSU", "authorization");
        }

        /// <summary>
        /// Same camelCase mapping as Init_bak without its try block: a cast failure throws to the
        /// caller, and one log entry is written on success.
        /// </summary>
        public static void getInterfaceInfo(JObject joInterface)
        {
            List<string> infoList = new List<string>();
            hospitalDr = (int)joInterface["hospitalDr"];
            infoList.Add("hospitalDr =" + hospitalDr);
            hospitalName = (string)joInterface["hospitalName"];
            infoList.Add("hospitalName =" + hospitalName);
            operatorNO = (string)joInterface["operatorNO"];
            infoList.Add("operatorNO =" + operatorNO);
            operatorName = (string)joInterface["operatorName"];
            infoList.Add("operatorName =" + operatorName);
            InterfaceID = (string)joInterface["InterfaceID"];
            infoList.Add("InterfaceID =" + InterfaceID);
            interfaceDr = (int)joInterface["InterfaceDr"];
            infoList.Add("interfaceDr =" + interfaceDr);
            operatoType = "3";
            infoList.Add("operatoType =" + operatoType);
            centerURL = (string)joInterface["centerURL"];
            infoList.Add("centerURL =" + centerURL);
            hospitalAreaCode = (string)joInterface["areaCode"];
            infoList.Add("hospitalAreaCode =" + hospitalAreaCode);
            businessDllName = (string)joInterface["dllName"];
            infoList.Add("businessDllName =" + businessDllName);
            hospitalNO = (string)joInterface["hospitalNO"];
            infoList.Add("hospitalNO =" + hospitalNO);
            interfaceVersion = "v1.0";
            infoList.Add("interfaceVersion =" + interfaceVersion);
            signatureType = "SM3withSM2";
            infoList.Add("signatureType =" + signatureType);
            recivedSystemCode = "SY";
            infoList.Add("recivedSystemCode =" + recivedSystemCode);
            string strLogInfo = "";
            for(int i=0;i< infoList.Count;i++)
            {
                strLogInfo += infoList[i] + "\r\n";
            }
            writeLog("getInterfaceInfo", joInterface.ToString(), strLogInfo);
        }

        /// <summary>
        /// Reads PascalCase keys. int.Parse throws FormatException on an empty or non-numeric
        /// value; if "ID" fails, hospitalDr, hospitalName, the operator fields and InterfaceID are
        /// already changed.
        /// </summary>
        public static void setInterfaceGlobalVariables(JObject joInterface)
        {
            hospitalDr = int.Parse(JsonHelper.getJsonValue(joInterface, "HospitalDr"));
            hospitalName = JsonHelper.getJsonValue(joInterface, "HospitalName");
            operatorNO = JsonHelper.getJsonValue(joInterface, "operatorNO");
            operatorName = JsonHelper.getJsonValue(joInterface, "operatorName"); 
            InterfaceID = JsonHelper.getJsonValue(joInterface, "InterfaceID");
            interfaceDr = int.Parse(JsonHelper.getJsonValue(joInterface, "ID"));
            operatoType = "3";
            centerURL = JsonHelper.getJsonValue(joInterface, "CenterURL");
            hospitalAreaCode = JsonHelper.getJsonValue(joInterface, "AreaCode");
            businessDllName = JsonHelper.getJsonValue(joInterface, "DLLName");
            hospitalNO = JsonHelper.getJsonValue(joInterface, "HospitalNO");
            interfaceVersion = "v1.0";
            signatureType = "SM3withSM2";
            recivedSystemCode = "SY";
        }

        /// <summary>
        /// Runs after setInterfaceGlobalVariables in Init, so userCode and userName replace the
        /// operator set from the interface JSON.
        /// </summary>
        public static void setUserGlobalVariables(JObject joUser)
        {
            operatorNO = JsonHelper.getJsonValue(joUser, "userCode");
            operatorName = JsonHelper.getJsonValue(joUser, "userName");
            officeNO = JsonHelper.getJsonValue(joUser, "locID");
            officeName = JsonHelper.getJsonValue(joUser, "locDesc");
        }

        /// <summary>
        /// Reads "ID" into interfaceDr and is the only setter of hospitalLevel; it leaves
        /// hospitalName and the operator fields unchanged.
        /// </summary>
        public static void getInterfaceInfoByIris(JObject joInterface)
        {
            List<string> infoList = new List<string>();
            interfaceDr = (int)joInterface["ID"];
            infoList.Add("interfaceDr =" + interfaceDr);
            InterfaceID = (string)joInterface["InterfaceID"];
            infoList.Add("InterfaceID =" + InterfaceID);
            hospitalNO = (string)joInterface["HospitalNO"];
            infoList.Add("hospitalNO =" + hospitalNO);
            hospitalDr = (int)joInterface["HospitalDr"];
            infoList.Add("hospitalDr =" + hospitalDr);
            hospitalLevel = (string)joInterface["HospitalLevel"];
            infoList.Add("hospitalLevel =" + hospitalLevel);
            centerURL = (string)joInterface["CenterURL"];
            infoList.Add("centerURL =" + centerURL);
            hospitalAreaCode = (string)joInterface["AreaCode"];
            infoList.Add("hospitalAreaCode =" + hospitalAreaCode);
            businessDllName = (string)joInterface["DLLName"];
            infoList.Add("businessDllName =" + businessDllName);
            operatoType = "3";
            infoList.Add("operatoType =" + operatoType);
            interfaceVersion = "v1.0";
            infoList.Add("interfaceVersion =" + interfaceVersion);
            signatureType = "SM3withSM2";
            infoList.Add("signatureType =" + signatureType);
            recivedSystemCode = "SY";
            infoList.Add("recivedSystemCode =" + recivedSystemCode);
            string strLogInfo = "";
            for (int i = 0; i < infoList.Count; i++)
            {
                strLogInfo += infoList[i] + "\r\n";
            }
        }

        /// <summary>
        /// Fills irisService fields from the HIS section, the same keys getHisIrisConfig stores in
        /// the hisIris fields.
        /// </summary>
        public static void getIrisConfig()
        {
            List<string> infoList = new List<string>();
            // 从配置文件获取IRIS服务配置
            IniFile configFile = new IniFile(currentDirectory + "\\INSUConfigure.ini");
            irisServiceIP = configFile.ReadValue("HIS", "ip");
            infoList.Add("irisServiceIP =" + irisServiceIP);
            irisServiceURL = configFile.ReadValue("HIS", "url");
            infoList.Add("irisServiceURL =" + irisServiceURL);
            irisServiceAuthorization = configFile.ReadValue("HIS", "authorization");
            infoList.Add("irisServiceAuthorization =" + irisServiceAuthorization);
            string strLogInfo = "";
            for (int i = 0; i < infoList.Count; i++)
            {
                strLogInfo += infoList[i];
            }
        }


        /// <summary>
        /// Sets only these five fields and leaves the fixed literals untouched; calling ToString on
        /// an absent key throws NullReferenceException.
        /// </summary>
        public static void getInterfaceByHISParam(JObject joInParam)
        {
            hospitalDr = int.Parse(joInParam["hospitalDr"].ToString());
            interfaceDr = int.Parse(joInParam["InterfaceDr"].ToString());
            hospitalName = joInParam["hospitalName"].ToString();
            operatorNO = joInParam["operatorNO"].ToString();
            operatorName = joInParam["operatorName"].ToString();
        }

        /// <summary>
        /// 写日志
        /// 写入方法和入参
        /// </summary>
        /// <param name="content">写入的日志内容</param>
        public static void writeLog(string content)
        {
            // Creates the Log folder under currentDirectory when it does not exist yet.
            string path = currentDirectory + @"\Log";
            // One file per calendar day, named by the current date in yyyy-MM-dd followed by
            // "_YW.Log", so entries after midnight go to a new file.
            string fileName = DateTime.Now.ToString("yyyy-MM-dd")+ "_YW.Log";
            if (!Directory.Exists(path))
            {
                DirectoryInfo dif = Directory.CreateDirectory(path);
            }
            if (!File.Exists(path + "\\" + fileName))
            {
                FileStream logFile = File.Create(path + "\\" + fileName);
                logFile.Close();
            }
            // Opened in Append mode and closed after each entry, so the file is not held open
            // between calls.
            FileStream fs = new FileStream(path + "\\" + fileName, FileMode.Append, FileAccess.Write);
            StreamWriter w = new StreamWriter(fs);
            string sLine;
            // The banner timestamp includes ten-thousandths of a second to order entries written
            // close together.
            sLine = "**********" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ffff") + "***********\r\n";
            w.WriteLine(sLine + content);
            w.Close();
            fs.Close();
        }


        /// <summary>
        /// 写交易
        /// 写入交易名称、入参和出参
        /// </summary>
        /// <param name="tradeName">交易名称</param>
        /// <param name="inParam">入参</param>
        /// <param name="outParam">出参</param>
        public static void writeLog(string tradeName, string inParam, string outParam)
        {
            // Uses the same daily file as the one-argument overload, so both entry styles
            // interleave in one log.
            string path = currentDirectory + @"\Log";
            string fileName = DateTime.Now.ToString("yyyy-MM-dd") + "_YW.Log";
            string strNow = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ffff");
            if (!Directory.Exists(path))
            {
                DirectoryInfo dif = Directory.CreateDirectory(path);
            }
            if (!File.Exists(path + "\\" + fileName))
            {
                FileStream logFile = File.Create(path + "\\" + fileName);
                logFile.Close();
            }
            FileStream fs = new FileStream(path + "\\" + fileName, FileMode.Append, FileAccess.Write);
            StreamWriter w = new StreamWriter(fs);
            string sLine;
            // Layout: a banner with the time, then trade name, input and output lines, each ending
            // in CRLF, and WriteLine adds one more line break.
            sLine = "****************************交易开始(" + strNow + ")****************************\r\n";
            sLine+="交易名称：" + tradeName + "\r\n";
            sLine += "交易入参：" + inParam + "\r\n";
            sLine += "交易出参：" + outParam + "\r\n";
            w.WriteLine(sLine);
            w.Close();
            fs.Close();
        }

        /// <summary>
        /// 拼接CA数据
        /// </summary>
        /// <param name="infno">交易号</param>
        /// <param name="input">data对象的JSON</param>
        /// <returns></returns>
        public static string JointCaInfo(string infno, string input)
        {
            // Joins nine parts with "|": infno, msgid, both area codes, version, inftime,
            // hospitalNO, signno and the trimmed input. For example, with infno "T1", hospitalNO
            // "H01" and an empty signno the source reads
            // "T1|<msgid>|...|v1.0|<inftime>|H01||{...}". msgid and inftime are read from the
            // globals, so the caller must set them first, as SetJsonParam does.
            string strSource = infno;
            strSource += "|" + GlobalVariables.msgid;
            strSource += "|" + GlobalVariables.hospitalAreaCode;
            strSource += "|" + GlobalVariables.patientAreaCode;
            strSource += "|" + GlobalVariables.interfaceVersion;
            strSource += "|" + GlobalVariables.inftime;
            strSource += "|" + GlobalVariables.hospitalNO;
            strSource += "|" + GlobalVariables.signno;
            // Only outer whitespace is trimmed; the inner JSON text is signed as given.
            strSource += "|" + input.Trim();
            return strSource;
        }

        /// <summary>
        /// 生成加密数据（医保数据）
        /// </summary>
        /// <param name="infno">交易号</param>
        /// <param name="input">data对象的JSON</param>
        /// <returns></returns>
        public static string SetJsonParam(string infno, string input)
        {
            dynamic SendJson = new JObject();
            SendJson.infno = infno;
            // For hospitalNO "H01" this yields "H01" plus 18 digits (yyyyMMddHHmmssffff), stored
            // globally so JointCaInfo signs the same ID; two calls within one ten-thousandth of a
            // second get the same ID.
            msgid = GlobalVariables.hospitalNO + DateTime.Now.ToString("yyyyMMddHHmmssffff");
            SendJson.msgid = msgid;
            SendJson.mdtrtarea_admvs = hospitalAreaCode;
            SendJson.insuplc_admdvs = patientAreaCode;
            SendJson.recer_sys_code = recivedSystemCode;
            Common common = new Common();
            // dev_no comes from GetMAC on a new Common instance for each envelope.
            SendJson.dev_no = common.GetMAC();
            SendJson.dev_safe_info = deviceSafetyInfo;
            SendJson.signtype = signatureType;
            SendJson.infver = interfaceVersion;
            SendJson.opter_type = operatoType;
            SendJson.opter = operatorNO;
            SendJson.opter_name = operatorName;
            // Stored globally, accurate to the second, before JointCaInfo reads it.
            inftime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            SendJson.inf_time = inftime;
            SendJson.fixmedins_code = hospitalNO;
            SendJson.fixmedins_name = hospitalName;
            SendJson.sign_no = signno;
            // The cast requires input to be the text of a JSON object; array text fails the cast.
            JObject joInput = (JObject)JsonConvert.DeserializeObject(input);
            IniFile configFile = new IniFile(currentDirectory + "\\EncrypInfo.ini");
            // Reads key infno from section InterfaceID + "_FUNNO"; for InterfaceID "A" and infno
            // "T1" that is [A_FUNNO] T1. Only the exact value "1" selects encryption; an empty or
            // absent value falls to the plain branch.
            string strFunNO = configFile.ReadValue(InterfaceID+ "_FUNNO", infno);
            // The flag and infno are logged as two separate one-line entries.
            writeLog(strFunNO);
            writeLog(infno);
            bool bolIsEncrypInfo = strFunNO == "1";

            if (!bolIsEncrypInfo)
            {
                // Plain branch: cainfo is empty and input is nested as a JSON object.
                SendJson.cainfo = "";
                SendJson.Add("input", JObject.FromObject(joInput));
            }
            else
            {
                WelriRenEncrypt welriRenSign = new WelriRenEncrypt();
                string strCaSource = JointCaInfo(infno, input);
                // cainfo is hospitalNO, "|104|" and the signature of the CA source; it is also
                // kept in certificationAuthorityInfo for later JObject-overload calls.
                certificationAuthorityInfo = hospitalNO + "|104|" + welriRenSign.Signature(strCaSource);
                SendJson.cainfo = certificationAuthorityInfo;
                string strEncryptData = welriRenSign.Encrypt(input);
                // Encrypted branch: input becomes the ciphertext string instead of an object.
                SendJson.input = strEncryptData;
            }
            string strSendJson = SendJson.ToString();
            return strSendJson;
        }

        /// <summary>
        /// Builds the same header without touching the msgid or inftime globals and without the
        /// encryption lookup; cainfo is whatever the last encrypted call left, empty if there was
        /// none.
        /// </summary>
        public static JObject SetJsonParam(string infno, JObject joInput)
        {
            dynamic SendJson = new JObject();
            SendJson.infno = infno;
            SendJson.msgid = GlobalVariables.hospitalNO + DateTime.Now.ToString("yyyyMMddHHmmssffff");
            SendJson.mdtrtarea_admvs = hospitalAreaCode;
            SendJson.insuplc_admdvs = patientAreaCode;
            SendJson.recer_sys_code = recivedSystemCode;
            Common common = new Common();
            SendJson.dev_no = common.GetMAC();
            SendJson.dev_safe_info = deviceSafetyInfo;
            SendJson.cainfo = certificationAuthorityInfo;
            SendJson.signtype = signatureType;
            SendJson.infver = interfaceVersion;
            SendJson.opter_type = operatoType;
            SendJson.opter = operatorNO;
            SendJson.opter_name = operatorName;
            SendJson.inf_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            SendJson.fixmedins_code = hospitalNO;
            SendJson.fixmedins_name = hospitalName;
            SendJson.sign_no = signno;
            SendJson.Add("input", joInput);
            return SendJson;
        }

        /// <summary>
        /// Same flow as the string SetJsonParam, but the area codes and sign number come from the
        /// mutual-aid fields; the encryption flag is still looked up under InterfaceID.
        /// </summary>
        public static string SetJsonParamOfMutualAid(string infno, string input)
        {
            dynamic SendJson = new JObject();
            SendJson.infno = infno;
            msgid = GlobalVariables.hospitalNO + DateTime.Now.ToString("yyyyMMddHHmmssffff");
            SendJson.msgid = msgid;
            SendJson.mdtrtarea_admvs = mutualAidHospitalAreaCode;
            SendJson.insuplc_admdvs = mutualAidPatientAreaCode;
            SendJson.recer_sys_code = recivedSystemCode;
            Common common = new Common();
            SendJson.dev_no = common.GetMAC();
            SendJson.dev_safe_info = deviceSafetyInfo;
            SendJson.signtype = signatureType;
            SendJson.infver = interfaceVersion;
            SendJson.opter_type = operatoType;
            SendJson.opter = operatorNO;
            SendJson.opter_name = operatorName;
            inftime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            SendJson.inf_time = inftime;
            SendJson.fixmedins_code = hospitalNO;
            SendJson.fixmedins_name = hospitalName;
            SendJson.sign_no = mutualAidSignNO;
            JObject joInput = (JObject)JsonConvert.DeserializeObject(input);

            IniFile configFile = new IniFile(currentDirectory + "\\EncrypInfo.ini");
            string strFunNO = configFile.ReadValue(InterfaceID + "_FUNNO", infno);
            bool bolIsEncrypInfo = strFunNO == "1";
            if (!bolIsEncrypInfo)
            {
                SendJson.cainfo = "";
                SendJson.Add("input", JObject.FromObject(joInput));
            }
            else
            {
                WelriRenEncrypt welriRenSign = new WelriRenEncrypt();
                // Builds the CA source inline in the same order as JointCaInfo, with the
                // mutual-aid area codes and sign number substituted; the order has to match the
                // header fields being signed.
                string caInfo = infno;
                caInfo += "|" + GlobalVariables.msgid;
                caInfo += "|" + GlobalVariables.mutualAidHospitalAreaCode;
                caInfo += "|" + GlobalVariables.mutualAidPatientAreaCode;
                caInfo += "|" + GlobalVariables.interfaceVersion;
                caInfo += "|" + GlobalVariables.inftime;
                caInfo += "|" + GlobalVariables.hospitalNO;
                caInfo += "|" + GlobalVariables.mutualAidSignNO;
                caInfo += "|" + input.Trim();

                string strCaSource = caInfo;
                // The unsigned source is logged before signing, with an empty output part.
                writeLog("caInfoSource", strCaSource, "");
                certificationAuthorityInfo = hospitalNO + "|104|" + welriRenSign.Signature(strCaSource);
                SendJson.cainfo = certificationAuthorityInfo;
                string strEncryptData = welriRenSign.Encrypt(input);
                SendJson.input = strEncryptData;
            }
            string strSendJson = SendJson.ToString();
            return strSendJson;
        }

        /// <summary>
        /// 云医网参数设置
        /// </summary>
        /// <param name="funNO"></param>
        public static JObject setWelriRenParam(string funNO)
        {
            // Returns {"data":{...},"tran_no":funNO,"tran_time":...}. psn_no, officeNO and
            // officeName must already be set, the office values by Init's session step.
            string strBusinessType = GlobalVariables.business_type;
            JObject joRtn = new JObject();
      

            dynamic joInput =new JObject();
            joInput.fixmedins_code = hospitalNO;
            joInput.psn_no = psn_no;
            joInput.mdtrtarea_admvs = hospitalAreaCode;
            // local_type, out_type and an empty device_type are fixed values; only the other
            // fields vary with the shared state.
            joInput.local_type = "3";
            joInput.out_type = "2";
            joInput.opter = operatorNO;
            joInput.opter_name = operatorName;
            joInput.office = officeNO;
            joInput.office_name = officeName;
            joInput.business_type = strBusinessType;
            joInput.device_type = "";

            joRtn.Add("data", JObject.FromObject(joInput));
            joRtn["tran_no"] = funNO;
            // tran_time has no separators (yyyyMMddHHmmss), unlike the inf_time format used in the
            // envelopes.
            joRtn["tran_time"] = DateTime.Now.ToString("yyyyMMddHHmmss");
            // The whole request object is logged as one entry before it is returned.
            writeLog(joRtn.ToString());
            return joRtn;
        }
    }
}
