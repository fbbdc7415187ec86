/*
 * Fills Sunny.UI combo boxes from InsuServices query results and records the chosen interface as
 * the current one.
 */
using MedicalInsurance.Business;
using MedicalInsurance.Common;
using Newtonsoft.Json.Linq;
using Sunny.UI;
using System.Data;

namespace MedicalInsurance.FormSetter
{
    /// <summary>
    /// 下拉框数据源设置
    /// </summary>
    class ComboxSetter
    {
        /// <summary>
        /// One InsuServices instance serves every call made through this setter.
        /// </summary>
        InsuServices iris = new InsuServices();

        /// <summary>
        /// 绑定本院的医保接口（09010003），显示接口编码，值为接口ID
        /// </summary>
        public void setCbxInterfaceDataSource(UIComboBox cbx)
        {
            JObject joRtn = iris.getInterface();
            cbx.DisplayMember = "InterfaceNO";
            cbx.ValueMember = "ID";
            // The rows in result.data become the DataTable bound to the box, with InterfaceNO
            // shown and ID as the value.
            cbx.DataSource = (DataTable)joRtn["result"]["data"].ToObject(typeof(DataTable));
        }

        /// <summary>
        /// 绑定指定接口的字典（09010063），显示Name，值为Code
        /// </summary>
        public void setCbxDictionaryDataSource(string interfaceDr, string dicType, UIComboBox cbx)
        {
            JObject joRtn = iris.getSpecDictionary(interfaceDr, dicType);
            cbx.DisplayMember = "Name";
            cbx.ValueMember = "Code";
            cbx.DataSource = (DataTable)joRtn["result"]["data"].ToObject(typeof(DataTable));
        }

        /// <summary>
        /// 把下拉框选中的接口设为当前接口（GlobalVariables.interfaceDr等）
        /// </summary>
        public void getCurrentPageInterfaceInfo(UIComboBox cbx)
        {
            // The bound DataTable is serialised to an array of row objects, and the row at
            // SelectedIndex is passed on, so the selection must match the table's row order. With
            // no selection (-1), the indexer throws.
            JArray jaInterface = JArray.FromObject(cbx.DataSource);
            GlobalVariables.getInterfaceInfoByIris((JObject)jaInterface[cbx.SelectedIndex]);
        }
    }
}
