/*
 * Downloads one medical-insurance catalogue from the center and imports the returned text file
 * into the data tables, reporting progress through a UIProcessBar. SingleDownload maps a directory
 * type 0–7 to a catalogue transaction code, asks CenterBusiness for the file, then hands the file
 * path to DataImport. AutoDownload first fetches the largest version number for that type from
 * InsuServices, then calls SingleDownload with it. Both report failure through a nonzero return
 * code plus errorMessage, and both turn any exception into -1.
 */
using SolbeRix;
using MedicalInsurance.Common;
using MedicalInsurance.Helper;
using Newtonsoft.Json.Linq;
using Sunny.UI;
using System;
using System.Management;

namespace MedicalInsurance.Business
{
    partial class HisBusiness
    {
        /// <summary>
        /// yibu改yb_：单次下载医保病种规则信息，下载类型directoryType[0-7]：（病种与目录2019.06修订[1301-药品目录、1305-诊疗项目目录、1306-医疗服务设施目录、
        /// 1307-医用材料目录、1308-医疗机构制剂目录、1309-病种目录、1310-医疗特殊项目目录、1311-药品剂型替换目录]）
        /// </summary>
        /// <returns></returns>
        public int SingleDownload(string ver, int directoryType, UIProcessBar uiProcessBar, out string errorMessage)
        {
            string fileName = string.Empty;
            errorMessage = "";
            // Stays -1 unless both the download and the import succeed, so every early failure
            // path returns -1.
            int resultCode = -1; //运行结果状态码			
            string yidBizno = "";
            // The directory type picks the catalogue transaction code; for example, 3 gives 1307.
            // The codes are not contiguous, since 1302–1304 are skipped.
            switch (directoryType)
            {
                case 0:
                    yidBizno = "1301"; //"药品目录";
                    break;
                case 1:
                    yidBizno = "1305"; //"诊疗项目目录";
                    break;
                case 2:
                    yidBizno = "1306"; //"医疗服务设施目录";
                    break;
                case 3:
                    yidBizno = "1307"; //"医用材料目录";
                    break;
                case 4:
                    yidBizno = "1308"; //"医疗机构制剂目录";
                    break;
                case 5:
                    yidBizno = "1309"; //"病种目录";
                    break;
                case 6:
                    yidBizno = "1310"; //"医疗特殊项目目录";
                    break;
                case 7:
                    yidBizno = "1311"; //"药品剂型替换目录";
                    break;
            }
            try
            {
                CenterBusiness centerBusiness = new CenterBusiness();
                JObject joDirObj = centerBusiness.DownDirecotry(yidBizno, ver); //下载文件

                #region 导入到数据表
                // parseBusinessJson returns 0 on success and otherwise fills errorMessage; a
                // failed download leaves resultCode at -1 with that message.
                if (JsonHelper.parseBusinessJson(joDirObj, out errorMessage) == 0)
                {
                    fileName = joDirObj["filePath"].ToString();
                    //导入到数据表
                    DataImport dataImport = new DataImport();
                    // The import type is directoryType + 1, so type 0 imports as 1 and type 7 as
                    // 8.
                    JObject joImportResult = dataImport.importDataToIrisByTxt(fileName, 50, directoryType + 1, uiProcessBar);

                    if (JsonHelper.parseBusinessJson(joImportResult, out errorMessage) == 0)
                    {
                        resultCode = 0;
                    }
                    else
                    {
                        // The full import reply goes to the log, while the caller only sees a
                        // generic message.
                        GlobalVariables.writeLog(joImportResult.ToString());
                        errorMessage = "导入数据出现错误，请查看日志！";
                    }
                }
                #endregion

                return resultCode;
            }
            catch (Exception ex)
            {
                errorMessage = "SingleDownload提示:" + ex.Message;
                return -1;
            }
        }


        /// <summary>
        /// yibu改yb_：自动下载医保病种规则信息，一次循环下载一种，直到最大版本号为止。
        /// </summary>
        /// <param name="directoryType">下载类型[0-7]</param> 
        /// <returns></returns>
        public int AutoDownload(int directoryType, UIProcessBar uiProcessBar, out string errorMessage)
        {
            int resultCode = 0;
            errorMessage = "";
            try
            {
                //1.获取该类型对应的最大版本号
                InsuServices insuServices = new InsuServices();

                JObject joBusinessResult = insuServices.getDirectoryMaxVersionNO(directoryType);
                // MaxVersionNO is read before the reply's code is checked; if the field is
                // missing, the call throws and the catch turns that into -1.
                string maxVersionNo = joBusinessResult["MaxVersionNO"].ToString();
                resultCode = JsonHelper.parseBusinessJson(joBusinessResult, out errorMessage);

                // Repeats SingleDownload with the same maxVersionNo while it returns 0, and
                // returns the first nonzero code. If the version lookup itself fails, the loop is
                // skipped and that code is returned.
                while (resultCode == 0)
                {
                    resultCode = SingleDownload(maxVersionNo, directoryType, uiProcessBar, out errorMessage);
                }
                return resultCode;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return -1;
            }
        }
    }
}
