/*
 * Holds one process-wide set of medical insurance session settings in static fields, writes a
 * daily log file, and builds signed-request envelopes from those settings. Init fills the fields
 * in one call, taking HIS connection values from INSUConfigure.ini next to the assembly and
 * hospital and operator values from a JSON parameter string. getIrisConfig and getInterfaceInfo
 * each do one of those two halves. SetJsonParam only reads the fields, so anything it sends is
 * empty unless one of these methods, or other code, has assigned it first. Every public method
 * here logs through writeLog.
 */
using MedicalInsurance.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace SolbeRix.Legacy
{
    public static class GlobalVariables
    {
        /// <summary>
        /// Computed once when the type is first used, from the executing assembly's location, so
        /// the INI file and the Log folder resolve beside the dll rather than against the process
        /// working directory.
        /// </summary>
        public static string currentDirectory = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);//当前dll路径
        public static string hospitalID = "";//医院ID
        public static string hospitalName = "";//医院名称
        public static int hospitalDr = 0;//医院代码
        public static string InterfaceID = "";//目录对照ID
        public static int interfaceDr = 0;//医院对照Dr
        /// <summary>
        /// None of the methods here assign this, so SetJsonParam sends it as sign_no with whatever
        /// value other code last gave it, or empty.
        /// </summary>
        public static string signno = "";

        public static string centerURL = "";//医保平台URL
        public static string ecURL = "";//出参签名URL（预留）
        public static string hospitalNO = "";//医疗机构编码
        public static string hospitalAreaCode = "";//医疗机构所在地区
        /// <summary>
        /// Not set by Init or getInterfaceInfo; SetJsonParam sends it as insuplc_admdvs, so it
        /// stays empty unless assigned elsewhere.
        /// </summary>
        public static string patientAreaCode = "";//参保人所属区划
        public static string recivedSystemCode = "";//接收方系统编码

        /// <summary>
        /// Like deviceSafetyInfo, only read by SetJsonParam (as cainfo) and never filled by the
        /// methods in this class.
        /// </summary>
        public static string certificationAuthorityInfo = "";//认证服务机构相关信息
        public static string signatureType = "";//数字签名算法,CA锁提供
        public static string interfaceVersion = "";//接口版本号
        public static string deviceSafetyInfo = "";//设备安全凭证信息
        public static string businessDllName = "";//交易dll名称
        public static string businessDllNameSpace = "";//交易dll名称空间

        public static string irisServiceIP = "";//HIS服务IP以及端口
        public static string irisServiceURL = "";//HIS服务接口URL
        public static string irisServiceAuthorization = "";//his服务授权码

        public static string operatoType = "";
        public static string operatorNO = "";//操作员编码
        public static string operatorName = "";//操作员姓名

        /// <summary>
        /// These per-patient fields are neither read nor written by any method in this class.
        /// </summary>
        public static string insuplc_admdvs = "";//参保机构医保区划 2021-05-27新增
        public static string mdtrt_cert_type = "";//就医凭证类型 2021-05-27新增
        public static string mdtrt_cert_no = "";//就医凭证编号 2021-05-27新增
        public static string psn_cert_type = "";//人员证件类型 2021-05-27新增
        public static string certno = "";//证件号码 2021-05-27新增
        public static string psn_name = "";//人员姓名 2021-05-27新增
        public static string card_sn = "";//卡识别码 2021-05-27新增
        public static string psn_no = "";//人员编号 2021-05-27新增
        public static string card_token = "";//调卡token 2021-05-27新增

        /// <summary>
        /// 初始化系统参数
        /// </summary>
        /// <param name="inParam"></param>
        /// <returns></returns>
        public static int Init(string inParam)
        {
            // Starts at -1 so that the finally block logs the error path unless the try reaches
            // its success assignment.
            int returnVal = -1;
            string error = string.Empty;
            // Collects name=value lines that are joined with CRLF into a single log entry on
            // success.
            List<string> list = new List<string>();
            try
            {
                IniFile iniHelper = new IniFile($@"{currentDirectory}\INSUConfigure.ini");
                irisServiceIP = iniHelper.ReadValue("HIS", "ip");
                list.Add("irisServiceIP =" + irisServiceIP);
                irisServiceURL = iniHelper.ReadValue("HIS", "url");
                list.Add("irisServiceURL =" + irisServiceURL);
                irisServiceAuthorization = iniHelper.ReadValue("HIS", "authorization");
                // The authorization value is masked in the log: any non-empty value shows as six
                // asterisks, and an empty or null value shows blank.
                list.Add("irisServiceAuthorization =" + (string.IsNullOrEmpty(irisServiceAuthorization) ? "" : "******"));

                businessDllNameSpace = iniHelper.ReadValue("INTERFACEINFO", "businessDllNameSpace");
                list.Add("businessDllNameSpace =" + businessDllNameSpace);

                // Expects text shaped like {"params":[{...}]} and uses only the first array
                // element; a missing "params" key, an empty array or invalid JSON throws, and the
                // catch turns that into -1.
                JObject joInfo = JObject.Parse(inParam);
                JArray job = JArray.FromObject(joInfo["params"]);
                JObject joInterface = JObject.FromObject(job[0]);

                // The int casts throw when the key is missing or not numeric, which aborts Init
                // with -1, while the string casts below just yield null for missing keys.
                hospitalDr = (int)joInterface["hospitalDr"];
                list.Add("hospitalDr =" + hospitalDr);
                hospitalName = (string)joInterface["hospitalName"];
                list.Add("hospitalName =" + hospitalName);
                operatorNO = (string)joInterface["operatorNO"];
                list.Add("operatorNO =" + operatorNO);
                operatorName = (string)joInterface["operatorName"];
                list.Add("operatorName =" + operatorName);
                InterfaceID = (string)joInterface["InterfaceID"];
                list.Add("InterfaceID =" + InterfaceID);
                interfaceDr = (int)joInterface["InterfaceDr"];
                // Fixed at "3" whatever the input says.
                operatoType = "3";// INTERFACEINFO节点，暂时不从医保配置文件里面读取，方便后续修改
                list.Add("operatoType =" + operatoType);
                centerURL = (string)joInterface["centerURL"];// INTERFACEINFO节点，暂时不从医保配置文件里面读取，方便后续修改
                list.Add("centerURL =" + centerURL);
                hospitalAreaCode = (string)joInterface["areaCode"];
                list.Add("hospitalAreaCode =" + hospitalAreaCode);
                businessDllName = (string)joInterface["dllName"];
                list.Add("businessDllName =" + businessDllName);
                hospitalNO = (string)joInterface["hospitalNO"];
                list.Add("hospitalNO =" + hospitalNO);

                // These three protocol fields are fixed literals that overwrite any earlier values
                // on every call.
                interfaceVersion = "v1.0";
                list.Add("interfaceVersion =" + interfaceVersion);
                signatureType = "sm3";
                list.Add("signatureType =" + signatureType);
                recivedSystemCode = "YBXT";
                list.Add("recivedSystemCode =" + recivedSystemCode);

                returnVal = 0;
                // The finally block still runs after this return, so a success entry is logged
                // before the caller sees 0.
                return returnVal;
            }
            catch (Exception ex)
            {
                // Only the exception message is kept for the log; the stack trace is dropped.
                error = "全局变量初始化异常：" + ex.Message;
                returnVal = -1;
                return returnVal;
            }
            finally
            {
                if (returnVal != 0)
                {
                    writeLog("全局变量初始化", inParam, "GlobalVariables.Init异常：" + error);
                }
                else
                {
                    writeLog("全局变量初始化", inParam, string.Join("\r\n", list));
                }
            }

        }

        /// <summary>
        /// Applies the same JSON-to-field mapping as Init, but to an already parsed object, leaves
        /// the INI-based HIS fields untouched, and has no try/catch, so a missing int key throws to
        /// the caller.
        /// </summary>
        public static void getInterfaceInfo(JObject joInterface)
        {
            List<string> list = new List<string>();
            hospitalDr = (int)joInterface["hospitalDr"];
            list.Add("hospitalDr =" + hospitalDr);
            hospitalName = (string)joInterface["hospitalName"];
            list.Add("hospitalName =" + hospitalName);
            operatorNO = (string)joInterface["operatorNO"];
            list.Add("operatorNO =" + operatorNO);
            operatorName = (string)joInterface["operatorName"];
            list.Add("operatorName =" + operatorName);
            InterfaceID = (string)joInterface["InterfaceID"];
            list.Add("InterfaceID =" + InterfaceID);
            interfaceDr = (int)joInterface["InterfaceDr"];
            list.Add("interfaceDr =" + interfaceDr);
            operatoType = "3";// INTERFACEINFO节点，暂时不从医保配置文件里面读取，方便后续修改
            list.Add("operatoType =" + operatoType);
            centerURL = (string)joInterface["centerURL"];// INTERFACEINFO节点，暂时不从医保配置文件里面读取，方便后续修改
            list.Add("centerURL =" + centerURL);
            hospitalAreaCode = (string)joInterface["areaCode"];
            list.Add("hospitalAreaCode =" + hospitalAreaCode);
            businessDllName = (string)joInterface["dllName"];
            list.Add("businessDllName =" + businessDllName);
            hospitalNO = (string)joInterface["hospitalNO"];
            list.Add("hospitalNO =" + hospitalNO);


            interfaceVersion = "v1.0";
            list.Add("interfaceVersion =" + interfaceVersion);
            signatureType = "sm3";
            list.Add("signatureType =" + signatureType);
            recivedSystemCode = "YBXT";
            list.Add("recivedSystemCode =" + recivedSystemCode);
            writeLog("getInterfaceInfo", joInterface.ToString(), string.Join("\r\n", list));

        }

        /// <summary>
        /// 获取His配置信息
        /// </summary>
        public static void getIrisConfig()
        {
            // Reads only the HIS section and does not catch, so a failure in IniFile propagates to
            // the caller.
            List<string> list = new List<string>();
            IniFile iniHelper = new IniFile($@"{currentDirectory}\INSUConfigure.ini");
            irisServiceIP = iniHelper.ReadValue("HIS", "ip");
            list.Add("irisServiceIP =" + irisServiceIP);
            irisServiceURL = iniHelper.ReadValue("HIS", "url");
            list.Add("irisServiceURL =" + irisServiceURL);
            irisServiceAuthorization = iniHelper.ReadValue("HIS", "authorization");
            list.Add("irisServiceAuthorization =" + (string.IsNullOrEmpty(irisServiceAuthorization) ? "" : "******"));
            // Uses the single-argument writeLog overload, so the entry has only a timestamp header
            // and no trade name or input.
            writeLog("出参：" + string.Join("\r\n", list));
        }

        /// <summary>
        /// 写日志文件
        /// </summary>
        /// <param name="content">文本内容</param>
        public static void writeLog(string content)
        {
            // Log files go under Log beside the dll, one per local calendar day, named by the date
            // in yyyy-MM-dd form plus _YW.Log, so writes after midnight start a new file.
            string currentFilePath = currentDirectory + @"\Log";
            string currentDateFile = DateTime.Now.ToString("yyyy-MM-dd") + @"_YW.Log";

            if (!Directory.Exists(currentFilePath))  // 如果不存在Log文件夹
            {
                DirectoryInfo directoryInfo = Directory.CreateDirectory(currentFilePath); //则创建Log文件夹
            }

            if (!File.Exists(currentFilePath + @"\" + currentDateFile)) // 如果不存在现在的日期文件
            {
                FileStream fileStream = File.Create(currentFilePath + @"\" + currentDateFile); //那就创建当前系统时间的日期文本文件
                fileStream.Close();
            }

            // FileMode.Append positions the stream at the end, so each call adds to the day's file
            // without rewriting earlier entries.
            FileStream fs = new FileStream(currentFilePath + @"\" + currentDateFile, FileMode.Append, FileAccess.Write);  //创建写入文件  
            StreamWriter sw = new StreamWriter(fs);    //创建写入流
            // The header timestamp goes down to ten-thousandths of a second, which separates
            // entries written within the same second.
            string strHeader = "**********" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ffff") + "***********\r\n";
            sw.WriteLine(strHeader + content);	//写入一行
            // Closing the writer flushes its buffered text into the file; without it the entry
            // could be lost.
            sw.Close();
            fs.Close();
        }

        /// <summary>
        /// 写日志文件
        /// </summary>
        /// <param name="tradeName">交易名称</param>
        /// <param name="inParam">交易入参</param>
        /// <param name="outParam">交易出参</param>
        public static void writeLog(string tradeName, string inParam, string outParam)
        {

            string currentFilePath = currentDirectory + @"\Log";
            string currentDateFile = DateTime.Now.ToString("yyyy-MM-dd") + @"_YW.Log";
            // Captured once so that the banner shows a single moment for the whole entry.
            string currentDataTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ffff");

            if (!Directory.Exists(currentFilePath))  // 如果不存在Log文件夹
            {
                DirectoryInfo directoryInfo = Directory.CreateDirectory(currentFilePath); //则创建Log文件夹
            }

            if (!File.Exists(currentFilePath + @"\" + currentDateFile)) // 如果不存在现在的日期文件
            {
                FileStream fileStream = File.Create(currentFilePath + @"\" + currentDateFile); //那就创建当前系统时间的日期文本文件
                fileStream.Close();
            }

            FileStream fs = new FileStream(currentFilePath + @"\" + currentDateFile, FileMode.Append, FileAccess.Write);  //创建写入文件  
            StreamWriter sw = new StreamWriter(fs);    //创建写入流
            // Each entry is a banner with the time, then name, input and output lines; WriteLine
            // after the trailing CRLF leaves a blank line between entries.
            string midInfo = "****************************交易开始(" + currentDataTime + ")****************************\r\n";

            midInfo += "交易名称：" + tradeName + "\r\n";
            midInfo += "交易入参：" + inParam + "\r\n";
            midInfo += "交易出参：" + outParam + "\r\n";
            sw.WriteLine(midInfo);	//写入一行
            sw.Close();
            fs.Close();
        }

        /// <summary>
        /// 拼接入参
        /// </summary>
        /// <returns></returns>
        public static string SetJsonParam(string infno, string input)
        {
            // Declared dynamic so that each property assignment below adds a JSON member, in the
            // order written.
            dynamic joParam = new JObject();
            joParam.infno = infno;
            // Hospital code followed by an 18-digit timestamp (yyyyMMddHHmmssffff), so two calls
            // for the same hospital within the same tenth of a millisecond get equal ids.
            joParam.msgid = hospitalNO + DateTime.Now.ToString("yyyyMMddHHmmssffff");
            joParam.mdtrtarea_admvs = hospitalAreaCode;
            joParam.insuplc_admdvs = patientAreaCode;
            joParam.recer_sys_code = recivedSystemCode;
            Common common = new Common();
            // The device number is whatever Common.GetMAC returns, and it is fetched again on
            // every call.
            joParam.dev_no = common.GetMAC();
            joParam.dev_safe_info = deviceSafetyInfo;
            joParam.cainfo = certificationAuthorityInfo;
            joParam.signtype = signatureType;
            joParam.infver = interfaceVersion;
            joParam.opter_type = operatoType;
            joParam.opter = operatorNO;
            joParam.opter_name = operatorName;
            // Taken from a separate DateTime.Now call at second precision, so it can differ
            // slightly from the time embedded in msgid.
            joParam.inf_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            joParam.fixmedins_code = hospitalNO;
            joParam.fixmedins_name = hospitalName;
            joParam.sign_no = signno;
            // input must be JSON object text; invalid or non-object text throws here to the
            // caller, since this method does not catch.
            JObject inputObj = JsonConvert.DeserializeObject<JObject>(input);
            // The business payload is nested under "input" and added last, after all envelope
            // fields.
            joParam.Add("input", JObject.FromObject(inputObj));

            // JObject.ToString produces indented JSON, so the returned text contains line breaks.
            return joParam.ToString();
        }

    }
}
