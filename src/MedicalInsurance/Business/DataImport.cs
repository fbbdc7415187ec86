/*
 * Maps the literal text "null" to an empty string and passes every other string through unchanged.
 */
using Newtonsoft.Json;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace MedicalInsurance.Business
{
    partial class DataImport
    {

        #region 数据清空处理

        private string convertArrayNull(string arrayValue)
        {
            string convertValue = string.Empty;
            // Case-sensitive exact match, so "NULL" or a real null reference is returned as given.
            if (arrayValue == "null")
            {
                convertValue = "";
            }
            else
            {
                convertValue = arrayValue;
            }
            return convertValue;
        }

        #endregion
    }
}
