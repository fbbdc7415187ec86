/*
 * Defines fixed columns for the reconciliation and clearing grids. Each public method passes a
 * table of field-name and Chinese-header pairs to setColumns, which replaces all columns of the
 * grid. The row order of the table is the column order from left to right, and any data bound
 * afterwards must carry fields with these exact names.
 */
using Sunny.UI;
using System.Windows.Forms;

namespace MedicalInsurance.FormSetter
{
    /// <summary>
    /// 表格列设置：列名与绑定字段同名（调用方按列名取单元格），列头为中文
    /// </summary>
    class GridViewSetter
    {
        /// <summary>
        /// 对账汇总（09010061）
        /// </summary>
        public void SetHeaderTextOfCheck(UIDataGridView dgv)
        {
            // Ten summary columns; the field names are the center's snake_case names, except
            // Interface_Dr and BillType.
            setColumns(dgv, new string[,] {
                { "Interface_Dr", "接口ID" }, { "insutype", "险种类型" }, { "clr_type", "清算类别" },
                { "setl_optins", "结算经办机构" }, { "BillType", "票据类型" }, { "fixmedins_setl_cnt", "结算笔数" },
                { "medfee_sumamt", "医疗费总额" }, { "fund_pay_sumamt", "基金支付总额" },
                { "acct_pay", "个人账户支付" }, { "cash_payamt", "现金支付" } });
        }

        /// <summary>
        /// 清算汇总（09010068）
        /// </summary>
        public void SetHeaderTextOfClearing(UIDataGridView dgv)
        {
            // Nine columns; unlike the check summary, this table has no insurance type or
            // settlement agency column.
            setColumns(dgv, new string[,] {
                { "Interface_Dr", "接口ID" }, { "clr_type", "清算类别" }, { "clr_way", "清算方式" },
                { "psntime", "结算人次" }, { "medfee_sumamt", "医疗费总额" }, { "med_sumfee", "符合范围费用" },
                { "fund_appy_sum", "基金申报金额" }, { "acct_pay", "个人账户支付" }, { "cash_payamt", "现金支付" } });
        }

        /// <summary>
        /// 清算记录（09010069）
        /// </summary>
        public void SetHeaderTextOfClearingData(UIDataGridView dgv)
        {
            // Fifteen columns named in PascalCase, covering the clearing application, its period
            // and the amounts.
            setColumns(dgv, new string[,] {
                { "ApplyID", "清算申请ID" }, { "ClrType", "清算类别" }, { "ClrWay", "清算方式" },
                { "ClearYearMonth", "清算年月" }, { "Begndate", "开始日期" }, { "Enddate", "结束日期" },
                { "PersonTime", "结算人次" }, { "Sumamt", "医疗费总额" }, { "MedAcceptSumamt", "符合范围费用" },
                { "FundPay", "基金支付" }, { "AccountPay", "个人账户支付" }, { "CashPay", "现金支付" },
                { "OthPlcFlag", "异地标志" }, { "ValidFlag", "有效标志" }, { "OccurTime", "申请时间" } });
        }

        /// <summary>
        /// 异地结算记录（09010059）
        /// </summary>
        public void SetHeaderTextOfOthPlcCheck(UIDataGridView dgv)
        {
            // Fourteen columns. The patient comes first rather than the settlement ID, as in
            // SetHeaderTextOfHisSettlRec, and the insured place is added.
            setColumns(dgv, new string[,] {
                { "PatientName", "姓名" }, { "PersonnelNO", "人员编号" }, { "insuplc_admdvs", "参保地" },
                { "admType", "就诊类型" }, { "ClearingType", "清算类别" }, { "BillType", "票据类型" },
                { "SettlementTime", "结算时间" }, { "Sumamt", "医疗费总额" }, { "FundPaySumamt", "基金支付总额" },
                { "AccountPaySumamt", "个人账户支付" }, { "PersonCashPay", "现金支付" },
                { "MdtrtID", "就诊ID" }, { "SettlementID", "结算ID" }, { "ValidFlag", "有效标志" } });
        }

        /// <summary>
        /// HIS结算明细（09010059）
        /// </summary>
        public void SetHeaderTextOfHisSettlRec(UIDataGridView dgv)
        {
            // Thirteen columns; OccurTime is shown under the settlement-time header here, while
            // the other grids use SettlementTime for that header.
            setColumns(dgv, new string[,] {
                { "SettlementID", "结算ID" }, { "MdtrtID", "就诊ID" }, { "PersonnelNO", "人员编号" },
                { "PatientName", "姓名" }, { "InsuranceType", "险种类型" }, { "ClearingType", "清算类别" },
                { "BillType", "票据类型" }, { "ValidFlag", "有效标志" }, { "Sumamt", "医疗费总额" },
                { "FundPaySumamt", "基金支付总额" }, { "AccountPaySumamt", "个人账户支付" },
                { "PersonCashPay", "现金支付" }, { "OccurTime", "结算时间" } });
        }

        /// <summary>
        /// 中心对账明细（3202结果文件）
        /// </summary>
        public void SetHeaderTextOfDgvCenterSetlRec(UIDataGridView dgv)
        {
            // Eleven columns using the center file's lower-case field names, starting with the
            // serial number sn.
            setColumns(dgv, new string[,] {
                { "sn", "序号" }, { "psn_no", "人员编号" }, { "mdtrt_id", "就诊ID" }, { "setl_id", "结算ID" },
                { "msgid", "报文ID" }, { "stmt_rslt", "对账结果" }, { "refd_setl_flag", "退费结算标志" },
                { "memo", "备注" }, { "medfee_sumamt", "医疗费总额" }, { "fund_pay_sumamt", "基金支付总额" },
                { "acct_pay", "个人账户支付" } });
        }

        /// <summary>
        /// 共济结算详细信息
        /// </summary>
        public void SetHeaderTextOfDgvMutualAidSettleInfo(UIDataGridView dgv)
        {
            // Fourteen columns; AccountMutualAidAmount sits between the personal account payment
            // and the cash payment.
            setColumns(dgv, new string[,] {
                { "MutualAidFlag", "共济标志" }, { "PatientName", "姓名" }, { "PersonnelNO", "人员编号" },
                { "insuplc_admdvs", "参保地" }, { "BillType", "票据类型" }, { "ValidFlag", "有效标志" },
                { "Sumamt", "医疗费总额" }, { "FundPaySumamt", "基金支付总额" }, { "AccountPaySumamt", "个人账户支付" },
                { "AccountMutualAidAmount", "账户共济支付" }, { "PersonCashPay", "现金支付" },
                { "SettlementID", "结算ID" }, { "MdtrtID", "就诊ID" }, { "OccurTime", "结算时间" } });
        }

        /// <summary>
        /// 共济结算汇总信息
        /// </summary>
        public void SetHeaderTextOfDgvMutualAidSumamtInfo(UIDataGridView dgv)
        {
            // Twelve columns; this is the only grid here with a Balance column.
            setColumns(dgv, new string[,] {
                { "PatientName", "姓名" }, { "PersonnelNO", "人员编号" }, { "InsuranceType", "险种类型" },
                { "MedicalType", "医疗类别" }, { "Sumamt", "医疗费总额" }, { "FundPaySumamt", "基金支付总额" },
                { "AccountPaySumamt", "个人账户支付" }, { "AccountMutualAidAmount", "账户共济支付" },
                { "PersonCashPay", "现金支付" }, { "Balance", "余额" }, { "SettlementID", "结算ID" },
                { "SettlementTime", "结算时间" } });
        }

        /// <summary>
        /// 结算清单查询
        /// </summary>
        public void SetHeaderTextOfSettlList(UIDataGridView dgv)
        {
            // Thirteen columns; Adm_Dr appears only in this grid.
            setColumns(dgv, new string[,] {
                { "PatientName", "姓名" }, { "Adm_Dr", "就诊号" }, { "PersonnelNO", "人员编号" },
                { "InsuranceType", "险种类型" }, { "MedicalType", "医疗类别" }, { "BillType", "票据类型" },
                { "Sumamt", "医疗费总额" }, { "FundPaySumamt", "基金支付总额" }, { "AccountPaySumamt", "个人账户支付" },
                { "PersonCashPay", "现金支付" }, { "SettlementID", "结算ID" }, { "MdtrtID", "就诊ID" },
                { "SettlementTime", "结算时间" } });
        }

        private void setColumns(UIDataGridView dgv, string[,] columns)
        {
            // Turning off auto-generation keeps fields that are not listed out of the grid when a
            // data source is bound.
            dgv.AutoGenerateColumns = false;
            // Clearing first lets a grid be reconfigured without duplicating columns.
            dgv.Columns.Clear();
            // GetLength(0) counts the pairs, for example 10 for the check summary table.
            for (int i = 0; i < columns.GetLength(0); i++)
            {
                DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                // Name and DataPropertyName share the field name, so the same string both binds
                // the data and finds a cell by column name.
                col.Name = columns[i, 0];
                col.DataPropertyName = columns[i, 0];
                col.HeaderText = columns[i, 1];
                dgv.Columns.Add(col);
            }
        }
    }
}
