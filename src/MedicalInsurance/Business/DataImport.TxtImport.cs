/*
 * Reads a tab-separated text file and turns each line into a JSON record, using a converter chosen
 * by direcType. Records are collected into batches of singleRows, and each batch is sent with
 * applyDataToIris under one fixed hospital code. The progress bar advances one step per line. The
 * result passes zero minus the number of failed batches, together with their joined error
 * messages. Any exception stops the import and returns -1 instead.
 */
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Sunny.UI;
using System;
using System.IO;

namespace MedicalInsurance.Business
{
    partial class DataImport
    {
        //导入本地数据文件数据到数智化
        public JObject importDataToIrisByTxt(string txtPath, int singleRows, int direcType, UIProcessBar processBar)
        {
            // Counts the batches whose errorCode is not "0". For example, two failed batches give
            // a result code of -2.
            int performCount = 0;
            string resultMes = "";
            try
            {
                // The whole file is read into memory, and each line is one record. An empty file
                // sends nothing and returns code 0 with an empty message.
                String[] txtRows = File.ReadAllLines(txtPath);//读取数据所有行
                dynamic singleRowsJson = new JArray();
                int txtCount = txtRows.Length;//数据总计条数
                // Value is set to p + 1 below, so it reaches this maximum exactly on the last
                // line.
                processBar.Maximum = txtCount;
                for (int p = 0; p < txtCount; p++)//循环数据总列数
                {
                    processBar.Value = p + 1;
                    // Lets the form repaint between lines, because this loop runs on the UI
                    // thread.
                    System.Windows.Forms.Application.DoEvents();//刷新页面，进度条更新进度
                    String txtRowData = txtRows[p];//每行数据
                    String[] rowItem = txtRowData.Split('\t');//一行数据
                    String hospCode = string.Empty;//医院编码

                    // Any value outside 1 to 8 adds no record, yet the batch checks below still
                    // run on the line count.
                    switch (direcType)
                    {
                        case 1:
                            singleRowsJson.Add(GetDrugsJsonByTxt(rowItem));//药品目录
                            break;
                        case 2:
                            singleRowsJson.Add(GetMedicalServiceJsonByTxt(rowItem));//医疗服务项目目录
                            break;
                        case 3:
                            singleRowsJson.Add(GetMaterialJsonByTxt(rowItem));//医用材料目录
                            break;
                        case 4:
                            singleRowsJson.Add(GetDiagnoseJsonByTxt(rowItem));//诊断信息
                            break;
                        case 5:
                            singleRowsJson.Add(GetOperationJsonByTxt(rowItem));
                            break;
                        case 6:
                            singleRowsJson.Add(GetChronicDiseaseJsonByTxt(rowItem));
                            break;
                        case 7:
                            singleRowsJson.Add(GetDRGsJsonByTxt(rowItem));
                            break;
                        case 8:
                            singleRowsJson.Add(GetDaySurgeryJsonByTxt(rowItem));
                            break;
                    }
                    // Every batch is sent with this same code.
                    hospCode = "09010035";
                    // A batch is sent each time the row count reaches a multiple of singleRows.
                    // With 250 rows and singleRows 100, batches go out after rows 100 and 200.
                    // A singleRows of 0 throws, which is caught below and returns -1.
                    if ((p + 1) % singleRows == 0)//每满一批数据时，调用接口
                    {

                        JObject result = applyDataToIris(hospCode, singleRowsJson);
                        // If the response has no errorCode, ToString on the null token throws, and
                        // the catch returns -1.
                        if (result["errorCode"].ToString() != "0")
                        {
                            performCount++;
                            // Each failure appends a line break and its message after the earlier ones.
                            resultMes = resultMes + "\r\n" + result["errorMessage"].ToString();
                        }
                        // A fresh array makes the next batch start empty.
                        singleRowsJson = new JArray();
                    }
                    // With 250 rows and singleRows 100, 250 % 100 is 50, so rows 201 to 250 go
                    // here. With an exact multiple, the branch above already sent them.
                    if (p + 1 == txtCount && (p + 1) % singleRows != 0)//最后数据不满一批时，调用接口
                    {
                        JObject result = applyDataToIris(hospCode, singleRowsJson);
                        if (result["errorCode"].ToString() != "0")
                        {
                            performCount++;
                            resultMes = resultMes + "\r\n" + result["errorMessage"].ToString();
                        }
                        singleRowsJson = new JArray();
                    }
                }
                return MedicalInsurance.Helper.JsonHelper.getIrisReturnJson(0 - performCount, resultMes, new JObject());
            }
            catch (Exception ex)
            {
                // Batches sent before the exception are not undone.
                return MedicalInsurance.Helper.JsonHelper.getIrisExceptionJson(-1,"importDataToIrisByTxt", ex.Message);
            }
        }

       
    }
}
