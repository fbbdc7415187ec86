namespace MedicalInsurance.Forms
{
    partial class Clearing
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.uiTabControl1 = new Sunny.UI.UITabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.uiPanel2 = new Sunny.UI.UIPanel();
            this.uiTabControl3 = new Sunny.UI.UITabControl();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.dgvHisSettlRec = new Sunny.UI.UIDataGridView();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.dgvCenterSettlRec = new Sunny.UI.UIDataGridView();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.rtbCheckDetailLog = new Sunny.UI.UIRichTextBox();
            this.uiTabControl2 = new Sunny.UI.UITabControl();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.dgvSettlSummary = new Sunny.UI.UIDataGridView();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.rtbCheckLog = new Sunny.UI.UIRichTextBox();
            this.uiPanel1 = new Sunny.UI.UIPanel();
            this.uiGroupBox1 = new Sunny.UI.UIGroupBox();
            this.btnQuerySettlSummary = new Sunny.UI.UIButton();
            this.btnBatchCheck = new Sunny.UI.UIButton();
            this.btnClose = new Sunny.UI.UIButton();
            this.tbTmp = new System.Windows.Forms.TextBox();
            this.gbConditionSet = new Sunny.UI.UIGroupBox();
            this.cbgGroupSet = new Sunny.UI.UICheckBoxGroup();
            this.uiLabel1 = new Sunny.UI.UILabel();
            this.cbxInterface = new Sunny.UI.UIComboBox();
            this.uiLabel2 = new Sunny.UI.UILabel();
            this.cbxInsuType = new Sunny.UI.UIComboBox();
            this.uiLabel3 = new Sunny.UI.UILabel();
            this.cbxClrType = new Sunny.UI.UIComboBox();
            this.uiLabel4 = new Sunny.UI.UILabel();
            this.tbSettlOption = new Sunny.UI.UITextBox();
            this.uiLabel5 = new Sunny.UI.UILabel();
            this.cbxValid = new Sunny.UI.UIComboBox();
            this.gbDateTime = new Sunny.UI.UIGroupBox();
            this.dpST = new Sunny.UI.UIDatetimePicker();
            this.dpED = new Sunny.UI.UIDatetimePicker();
            this.btnReduceOndDay = new Sunny.UI.UISymbolButton();
            this.btnAddOneDay = new Sunny.UI.UISymbolButton();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.uiPanel4 = new Sunny.UI.UIPanel();
            this.uiTabControl5 = new Sunny.UI.UITabControl();
            this.tabPage12 = new System.Windows.Forms.TabPage();
            this.dgvClearingSum = new Sunny.UI.UIDataGridView();
            this.uiTabControl4 = new Sunny.UI.UITabControl();
            this.tabPage9 = new System.Windows.Forms.TabPage();
            this.dgvHisSettlRec_2 = new Sunny.UI.UIDataGridView();
            this.uiPanel3 = new Sunny.UI.UIPanel();
            this.uiGroupBox3 = new Sunny.UI.UIGroupBox();
            this.btnQueryClrSum = new Sunny.UI.UIButton();
            this.btnPatchClr = new Sunny.UI.UIButton();
            this.btnClose_2 = new Sunny.UI.UIButton();
            this.uiGroupBox2 = new Sunny.UI.UIGroupBox();
            this.uiLabel6 = new Sunny.UI.UILabel();
            this.cbInterface_2 = new Sunny.UI.UIComboBox();
            this.uiLabel7 = new Sunny.UI.UILabel();
            this.cbInsutype_2 = new Sunny.UI.UIComboBox();
            this.uiLabel8 = new Sunny.UI.UILabel();
            this.cbClrType_2 = new Sunny.UI.UIComboBox();
            this.uiLabel11 = new Sunny.UI.UILabel();
            this.cbClrWay_2 = new Sunny.UI.UIComboBox();
            this.uiLabel9 = new Sunny.UI.UILabel();
            this.tbSettlOption_2 = new Sunny.UI.UITextBox();
            this.uiLabel10 = new Sunny.UI.UILabel();
            this.cbValid_2 = new Sunny.UI.UIComboBox();
            this.uiLabel19 = new Sunny.UI.UILabel();
            this.cbOtherPlaceFlag = new Sunny.UI.UIComboBox();
            this.uiLabel18 = new Sunny.UI.UILabel();
            this.tbInsuPlc = new Sunny.UI.UITextBox();
            this.uiGroupBox4 = new Sunny.UI.UIGroupBox();
            this.dpST_2 = new Sunny.UI.UIDatetimePicker();
            this.dpED_2 = new Sunny.UI.UIDatetimePicker();
            this.btnReduceMonth = new Sunny.UI.UISymbolButton();
            this.btnAddMonth = new Sunny.UI.UISymbolButton();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.dgvClearingData = new Sunny.UI.UIDataGridView();
            this.uiPanel5 = new Sunny.UI.UIPanel();
            this.btnQueryClearing = new Sunny.UI.UIButton();
            this.btnCancleClearing = new Sunny.UI.UIButton();
            this.btnClose_3 = new Sunny.UI.UIButton();
            this.uiGroupBox6 = new Sunny.UI.UIGroupBox();
            this.uiLabel13 = new Sunny.UI.UILabel();
            this.cbInterface_3 = new Sunny.UI.UIComboBox();
            this.uiLabel17 = new Sunny.UI.UILabel();
            this.cbValid_3 = new Sunny.UI.UIComboBox();
            this.uiGroupBox5 = new Sunny.UI.UIGroupBox();
            this.dpST_3 = new Sunny.UI.UIDatetimePicker();
            this.dpED_3 = new Sunny.UI.UIDatetimePicker();
            this.rbgTimeWay = new Sunny.UI.UIRadioButtonGroup();
            this.tabPage10 = new System.Windows.Forms.TabPage();
            this.uiPanel7 = new Sunny.UI.UIPanel();
            this.uiTabControl7 = new Sunny.UI.UITabControl();
            this.tabPage15 = new System.Windows.Forms.TabPage();
            this.dgvOthCheck = new Sunny.UI.UIDataGridView();
            this.uiTabControl6 = new Sunny.UI.UITabControl();
            this.tabPage14 = new System.Windows.Forms.TabPage();
            this.rtbOthCheckResultRecord = new Sunny.UI.UIRichTextBox();
            this.uiPanel6 = new Sunny.UI.UIPanel();
            this.uiGroupBox8 = new Sunny.UI.UIGroupBox();
            this.uiButton3 = new Sunny.UI.UIButton();
            this.uiButton2 = new Sunny.UI.UIButton();
            this.uiButton1 = new Sunny.UI.UIButton();
            this.uiGroupBox7 = new Sunny.UI.UIGroupBox();
            this.uiLabel15 = new Sunny.UI.UILabel();
            this.cbxClrType_O = new Sunny.UI.UIComboBox();
            this.uiLabel12 = new Sunny.UI.UILabel();
            this.uiTextBox1 = new Sunny.UI.UITextBox();
            this.uiLabel14 = new Sunny.UI.UILabel();
            this.cbxValid_O = new Sunny.UI.UIComboBox();
            this.uiGroupBox9 = new Sunny.UI.UIGroupBox();
            this.dpST_O = new Sunny.UI.UIDatetimePicker();
            this.dpED_O = new Sunny.UI.UIDatetimePicker();
            this.uiSymbolButton1 = new Sunny.UI.UISymbolButton();
            this.uiSymbolButton2 = new Sunny.UI.UISymbolButton();
            this.cmsCheck = new Sunny.UI.UIContextMenuStrip(this.components);
            this.tsmCheck_Single = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCheckDetail_Single = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCheck_Batch = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCheckDetail_Batch = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmHisRecord = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAICheck = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.导出TXTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmExport = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCompress = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmUploadZIP = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm3202 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDownload = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmUnCompress = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmImport = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmZIPToSDec = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmHandCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsClearing = new Sunny.UI.UIContextMenuStrip(this.components);
            this.tmsClearing_2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tmsHisSettlRecord_2 = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdOthPlcCheck = new Sunny.UI.UIContextMenuStrip(this.components);
            this.tsmOthPlcCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.uiTabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.uiPanel2.SuspendLayout();
            this.uiTabControl3.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.tabPage7.SuspendLayout();
            this.tabPage8.SuspendLayout();
            this.uiTabControl2.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.uiPanel1.SuspendLayout();
            this.uiGroupBox1.SuspendLayout();
            this.gbConditionSet.SuspendLayout();
            this.gbDateTime.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.uiPanel4.SuspendLayout();
            this.uiTabControl5.SuspendLayout();
            this.tabPage12.SuspendLayout();
            this.uiTabControl4.SuspendLayout();
            this.tabPage9.SuspendLayout();
            this.uiPanel3.SuspendLayout();
            this.uiGroupBox3.SuspendLayout();
            this.uiGroupBox2.SuspendLayout();
            this.uiGroupBox4.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.uiPanel5.SuspendLayout();
            this.uiGroupBox6.SuspendLayout();
            this.uiGroupBox5.SuspendLayout();
            this.tabPage10.SuspendLayout();
            this.uiPanel7.SuspendLayout();
            this.uiTabControl7.SuspendLayout();
            this.tabPage15.SuspendLayout();
            this.uiTabControl6.SuspendLayout();
            this.tabPage14.SuspendLayout();
            this.uiPanel6.SuspendLayout();
            this.uiGroupBox8.SuspendLayout();
            this.uiGroupBox7.SuspendLayout();
            this.uiGroupBox9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvHisSettlRec)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCenterSettlRec)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSettlSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvClearingSum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvHisSettlRec_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvClearingData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOthCheck)).BeginInit();
            this.cmsCheck.SuspendLayout();
            this.cmsClearing.SuspendLayout();
            this.cmdOthPlcCheck.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiTabControl1
            // 
            this.uiTabControl1.Controls.Add(this.tabPage1);
            this.uiTabControl1.Controls.Add(this.tabPage2);
            this.uiTabControl1.Controls.Add(this.tabPage3);
            this.uiTabControl1.Controls.Add(this.tabPage10);
            this.uiTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiTabControl1.Name = "uiTabControl1";
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.uiPanel2);
            this.tabPage1.Controls.Add(this.uiPanel1);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "结算对账";
            // 
            // uiPanel2
            // 
            this.uiPanel2.Controls.Add(this.uiTabControl3);
            this.uiPanel2.Controls.Add(this.uiTabControl2);
            this.uiPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiPanel2.Name = "uiPanel2";
            // 
            // uiTabControl3
            // 
            this.uiTabControl3.Controls.Add(this.tabPage6);
            this.uiTabControl3.Controls.Add(this.tabPage7);
            this.uiTabControl3.Controls.Add(this.tabPage8);
            this.uiTabControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiTabControl3.Name = "uiTabControl3";
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.dgvHisSettlRec);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Text = "HIS结算明细";
            // 
            // dgvHisSettlRec
            // 
            this.dgvHisSettlRec.AllowUserToAddRows = false;
            this.dgvHisSettlRec.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvHisSettlRec.Name = "dgvHisSettlRec";
            this.dgvHisSettlRec.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.dgvHisSettlRec_RowStateChanged);
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.dgvCenterSettlRec);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Text = "中心对账明细";
            // 
            // dgvCenterSettlRec
            // 
            this.dgvCenterSettlRec.AllowUserToAddRows = false;
            this.dgvCenterSettlRec.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvCenterSettlRec.Name = "dgvCenterSettlRec";
            this.dgvCenterSettlRec.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.dgvRowStateChanged);
            // 
            // tabPage8
            // 
            this.tabPage8.Controls.Add(this.rtbCheckDetailLog);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Text = "明细对账日志";
            // 
            // rtbCheckDetailLog
            // 
            this.rtbCheckDetailLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbCheckDetailLog.Name = "rtbCheckDetailLog";
            // 
            // uiTabControl2
            // 
            this.uiTabControl2.Controls.Add(this.tabPage4);
            this.uiTabControl2.Controls.Add(this.tabPage5);
            this.uiTabControl2.Dock = System.Windows.Forms.DockStyle.Top;
            this.uiTabControl2.Name = "uiTabControl2";
            this.uiTabControl2.Size = new System.Drawing.Size(100, 300);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.dgvSettlSummary);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Text = "结算汇总";
            // 
            // dgvSettlSummary
            // 
            this.dgvSettlSummary.AllowUserToAddRows = false;
            this.dgvSettlSummary.ContextMenuStrip = this.cmsCheck;
            this.dgvSettlSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSettlSummary.Name = "dgvSettlSummary";
            this.dgvSettlSummary.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.dgvSettlSummary_RowStateChanged);
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.rtbCheckLog);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Text = "对账日志";
            // 
            // rtbCheckLog
            // 
            this.rtbCheckLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbCheckLog.Name = "rtbCheckLog";
            // 
            // uiPanel1
            // 
            this.uiPanel1.Controls.Add(this.uiGroupBox1);
            this.uiPanel1.Controls.Add(this.gbConditionSet);
            this.uiPanel1.Controls.Add(this.gbDateTime);
            this.uiPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.uiPanel1.Name = "uiPanel1";
            this.uiPanel1.Size = new System.Drawing.Size(100, 130);
            // 
            // uiGroupBox1
            // 
            this.uiGroupBox1.Controls.Add(this.btnQuerySettlSummary);
            this.uiGroupBox1.Controls.Add(this.btnBatchCheck);
            this.uiGroupBox1.Controls.Add(this.btnClose);
            this.uiGroupBox1.Controls.Add(this.tbTmp);
            this.uiGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.Text = "操作";
            // 
            // btnQuerySettlSummary
            // 
            this.btnQuerySettlSummary.Location = new System.Drawing.Point(15, 35);
            this.btnQuerySettlSummary.Name = "btnQuerySettlSummary";
            this.btnQuerySettlSummary.Size = new System.Drawing.Size(100, 29);
            this.btnQuerySettlSummary.Text = "查询";
            this.btnQuerySettlSummary.Click += new System.EventHandler(this.uiButton1_Click);
            // 
            // btnBatchCheck
            // 
            this.btnBatchCheck.Location = new System.Drawing.Point(125, 35);
            this.btnBatchCheck.Name = "btnBatchCheck";
            this.btnBatchCheck.Size = new System.Drawing.Size(100, 29);
            this.btnBatchCheck.Text = "批量对账";
            this.btnBatchCheck.Click += new System.EventHandler(this.btnBatchCheck_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(15, 80);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 29);
            this.btnClose.Text = "关闭";
            this.btnClose.Click += new System.EventHandler(this.btnClose_3_Click);
            // 
            // tbTmp
            // 
            this.tbTmp.Location = new System.Drawing.Point(125, 82);
            this.tbTmp.Name = "tbTmp";
            this.tbTmp.Size = new System.Drawing.Size(100, 21);
            // 
            // gbConditionSet
            // 
            this.gbConditionSet.Controls.Add(this.cbgGroupSet);
            this.gbConditionSet.Controls.Add(this.uiLabel1);
            this.gbConditionSet.Controls.Add(this.cbxInterface);
            this.gbConditionSet.Controls.Add(this.uiLabel2);
            this.gbConditionSet.Controls.Add(this.cbxInsuType);
            this.gbConditionSet.Controls.Add(this.uiLabel3);
            this.gbConditionSet.Controls.Add(this.cbxClrType);
            this.gbConditionSet.Controls.Add(this.uiLabel4);
            this.gbConditionSet.Controls.Add(this.tbSettlOption);
            this.gbConditionSet.Controls.Add(this.uiLabel5);
            this.gbConditionSet.Controls.Add(this.cbxValid);
            this.gbConditionSet.Dock = System.Windows.Forms.DockStyle.Left;
            this.gbConditionSet.Name = "gbConditionSet";
            this.gbConditionSet.Size = new System.Drawing.Size(730, 130);
            this.gbConditionSet.Text = "查询条件";
            // 
            // cbgGroupSet
            // 
            this.cbgGroupSet.Items.AddRange(new object[] {
            "接口",
            "险种",
            "清算类别",
            "清算机构",
            "单据类型"});
            this.cbgGroupSet.Location = new System.Drawing.Point(560, 20);
            this.cbgGroupSet.Name = "cbgGroupSet";
            this.cbgGroupSet.Size = new System.Drawing.Size(165, 100);
            this.cbgGroupSet.Text = "分组";
            // 
            // uiLabel1
            // 
            this.uiLabel1.Location = new System.Drawing.Point(10, 38);
            this.uiLabel1.Name = "uiLabel1";
            this.uiLabel1.Size = new System.Drawing.Size(60, 23);
            this.uiLabel1.Text = "接口";
            // 
            // cbxInterface
            // 
            this.cbxInterface.Location = new System.Drawing.Point(70, 35);
            this.cbxInterface.Name = "cbxInterface";
            this.cbxInterface.Size = new System.Drawing.Size(117, 29);
            // 
            // uiLabel2
            // 
            this.uiLabel2.Location = new System.Drawing.Point(192, 38);
            this.uiLabel2.Name = "uiLabel2";
            this.uiLabel2.Size = new System.Drawing.Size(60, 23);
            this.uiLabel2.Text = "险种";
            // 
            // cbxInsuType
            // 
            this.cbxInsuType.Location = new System.Drawing.Point(252, 35);
            this.cbxInsuType.Name = "cbxInsuType";
            this.cbxInsuType.Size = new System.Drawing.Size(117, 29);
            // 
            // uiLabel3
            // 
            this.uiLabel3.Location = new System.Drawing.Point(374, 38);
            this.uiLabel3.Name = "uiLabel3";
            this.uiLabel3.Size = new System.Drawing.Size(60, 23);
            this.uiLabel3.Text = "清算类别";
            // 
            // cbxClrType
            // 
            this.cbxClrType.Location = new System.Drawing.Point(434, 35);
            this.cbxClrType.Name = "cbxClrType";
            this.cbxClrType.Size = new System.Drawing.Size(117, 29);
            // 
            // uiLabel4
            // 
            this.uiLabel4.Location = new System.Drawing.Point(10, 83);
            this.uiLabel4.Name = "uiLabel4";
            this.uiLabel4.Size = new System.Drawing.Size(60, 23);
            this.uiLabel4.Text = "清算机构";
            // 
            // tbSettlOption
            // 
            this.tbSettlOption.Location = new System.Drawing.Point(70, 80);
            this.tbSettlOption.Name = "tbSettlOption";
            this.tbSettlOption.Size = new System.Drawing.Size(117, 29);
            // 
            // uiLabel5
            // 
            this.uiLabel5.Location = new System.Drawing.Point(192, 83);
            this.uiLabel5.Name = "uiLabel5";
            this.uiLabel5.Size = new System.Drawing.Size(60, 23);
            this.uiLabel5.Text = "有效标志";
            // 
            // cbxValid
            // 
            this.cbxValid.Items.AddRange(new object[] {
            "全部",
            "有效",
            "无效"});
            this.cbxValid.Location = new System.Drawing.Point(252, 80);
            this.cbxValid.Name = "cbxValid";
            this.cbxValid.Size = new System.Drawing.Size(117, 29);
            // 
            // gbDateTime
            // 
            this.gbDateTime.Controls.Add(this.dpST);
            this.gbDateTime.Controls.Add(this.dpED);
            this.gbDateTime.Controls.Add(this.btnReduceOndDay);
            this.gbDateTime.Controls.Add(this.btnAddOneDay);
            this.gbDateTime.Dock = System.Windows.Forms.DockStyle.Left;
            this.gbDateTime.Name = "gbDateTime";
            this.gbDateTime.Size = new System.Drawing.Size(305, 130);
            this.gbDateTime.Text = "起止时间";
            // 
            // dpST
            // 
            this.dpST.Location = new System.Drawing.Point(15, 35);
            this.dpST.Name = "dpST";
            // 
            // dpED
            // 
            this.dpED.Location = new System.Drawing.Point(15, 80);
            this.dpED.Name = "dpED";
            // 
            // btnReduceOndDay
            // 
            this.btnReduceOndDay.Location = new System.Drawing.Point(225, 35);
            this.btnReduceOndDay.Name = "btnReduceOndDay";
            this.btnReduceOndDay.Size = new System.Drawing.Size(70, 29);
            this.btnReduceOndDay.Text = "-1天";
            this.btnReduceOndDay.Click += new System.EventHandler(this.btnReduceOndDay_Click);
            // 
            // btnAddOneDay
            // 
            this.btnAddOneDay.Location = new System.Drawing.Point(225, 80);
            this.btnAddOneDay.Name = "btnAddOneDay";
            this.btnAddOneDay.Size = new System.Drawing.Size(70, 29);
            this.btnAddOneDay.Text = "+1天";
            this.btnAddOneDay.Click += new System.EventHandler(this.btnAddOneDay_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.uiPanel4);
            this.tabPage2.Controls.Add(this.uiPanel3);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "清算";
            // 
            // uiPanel4
            // 
            this.uiPanel4.Controls.Add(this.uiTabControl5);
            this.uiPanel4.Controls.Add(this.uiTabControl4);
            this.uiPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiPanel4.Name = "uiPanel4";
            // 
            // uiTabControl5
            // 
            this.uiTabControl5.Controls.Add(this.tabPage12);
            this.uiTabControl5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiTabControl5.Name = "uiTabControl5";
            // 
            // tabPage12
            // 
            this.tabPage12.Controls.Add(this.dgvClearingSum);
            this.tabPage12.Name = "tabPage12";
            this.tabPage12.Text = "清算汇总";
            // 
            // dgvClearingSum
            // 
            this.dgvClearingSum.AllowUserToAddRows = false;
            this.dgvClearingSum.ContextMenuStrip = this.cmsClearing;
            this.dgvClearingSum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvClearingSum.Name = "dgvClearingSum";
            this.dgvClearingSum.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.dgvRowStateChanged);
            // 
            // uiTabControl4
            // 
            this.uiTabControl4.Controls.Add(this.tabPage9);
            this.uiTabControl4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.uiTabControl4.Name = "uiTabControl4";
            this.uiTabControl4.Size = new System.Drawing.Size(100, 250);
            // 
            // tabPage9
            // 
            this.tabPage9.Controls.Add(this.dgvHisSettlRec_2);
            this.tabPage9.Name = "tabPage9";
            this.tabPage9.Text = "HIS结算记录";
            // 
            // dgvHisSettlRec_2
            // 
            this.dgvHisSettlRec_2.AllowUserToAddRows = false;
            this.dgvHisSettlRec_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvHisSettlRec_2.Name = "dgvHisSettlRec_2";
            this.dgvHisSettlRec_2.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.dgvRowStateChanged);
            // 
            // uiPanel3
            // 
            this.uiPanel3.Controls.Add(this.uiGroupBox3);
            this.uiPanel3.Controls.Add(this.uiGroupBox2);
            this.uiPanel3.Controls.Add(this.uiGroupBox4);
            this.uiPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.uiPanel3.Name = "uiPanel3";
            this.uiPanel3.Size = new System.Drawing.Size(100, 130);
            // 
            // uiGroupBox3
            // 
            this.uiGroupBox3.Controls.Add(this.btnQueryClrSum);
            this.uiGroupBox3.Controls.Add(this.btnPatchClr);
            this.uiGroupBox3.Controls.Add(this.btnClose_2);
            this.uiGroupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiGroupBox3.Name = "uiGroupBox3";
            this.uiGroupBox3.Text = "操作";
            // 
            // btnQueryClrSum
            // 
            this.btnQueryClrSum.Location = new System.Drawing.Point(15, 35);
            this.btnQueryClrSum.Name = "btnQueryClrSum";
            this.btnQueryClrSum.Size = new System.Drawing.Size(100, 29);
            this.btnQueryClrSum.Text = "查询";
            this.btnQueryClrSum.Click += new System.EventHandler(this.btnQueryClrSum_Click);
            // 
            // btnPatchClr
            // 
            this.btnPatchClr.Location = new System.Drawing.Point(125, 35);
            this.btnPatchClr.Name = "btnPatchClr";
            this.btnPatchClr.Size = new System.Drawing.Size(100, 29);
            this.btnPatchClr.Text = "批量结算补传";
            this.btnPatchClr.Click += new System.EventHandler(this.btnPatchClr_Click);
            // 
            // btnClose_2
            // 
            this.btnClose_2.Location = new System.Drawing.Point(15, 80);
            this.btnClose_2.Name = "btnClose_2";
            this.btnClose_2.Size = new System.Drawing.Size(100, 29);
            this.btnClose_2.Text = "关闭";
            this.btnClose_2.Click += new System.EventHandler(this.btnClose_3_Click);
            // 
            // uiGroupBox2
            // 
            this.uiGroupBox2.Controls.Add(this.uiLabel6);
            this.uiGroupBox2.Controls.Add(this.cbInterface_2);
            this.uiGroupBox2.Controls.Add(this.uiLabel7);
            this.uiGroupBox2.Controls.Add(this.cbInsutype_2);
            this.uiGroupBox2.Controls.Add(this.uiLabel8);
            this.uiGroupBox2.Controls.Add(this.cbClrType_2);
            this.uiGroupBox2.Controls.Add(this.uiLabel11);
            this.uiGroupBox2.Controls.Add(this.cbClrWay_2);
            this.uiGroupBox2.Controls.Add(this.uiLabel9);
            this.uiGroupBox2.Controls.Add(this.tbSettlOption_2);
            this.uiGroupBox2.Controls.Add(this.uiLabel10);
            this.uiGroupBox2.Controls.Add(this.cbValid_2);
            this.uiGroupBox2.Controls.Add(this.uiLabel19);
            this.uiGroupBox2.Controls.Add(this.cbOtherPlaceFlag);
            this.uiGroupBox2.Controls.Add(this.uiLabel18);
            this.uiGroupBox2.Controls.Add(this.tbInsuPlc);
            this.uiGroupBox2.Dock = System.Windows.Forms.DockStyle.Left;
            this.uiGroupBox2.Name = "uiGroupBox2";
            this.uiGroupBox2.Size = new System.Drawing.Size(730, 130);
            this.uiGroupBox2.Text = "查询条件";
            // 
            // uiLabel6
            // 
            this.uiLabel6.Location = new System.Drawing.Point(10, 38);
            this.uiLabel6.Name = "uiLabel6";
            this.uiLabel6.Size = new System.Drawing.Size(60, 23);
            this.uiLabel6.Text = "接口";
            // 
            // cbInterface_2
            // 
            this.cbInterface_2.Location = new System.Drawing.Point(70, 35);
            this.cbInterface_2.Name = "cbInterface_2";
            this.cbInterface_2.Size = new System.Drawing.Size(115, 29);
            // 
            // uiLabel7
            // 
            this.uiLabel7.Location = new System.Drawing.Point(190, 38);
            this.uiLabel7.Name = "uiLabel7";
            this.uiLabel7.Size = new System.Drawing.Size(60, 23);
            this.uiLabel7.Text = "险种";
            // 
            // cbInsutype_2
            // 
            this.cbInsutype_2.Location = new System.Drawing.Point(250, 35);
            this.cbInsutype_2.Name = "cbInsutype_2";
            this.cbInsutype_2.Size = new System.Drawing.Size(115, 29);
            // 
            // uiLabel8
            // 
            this.uiLabel8.Location = new System.Drawing.Point(370, 38);
            this.uiLabel8.Name = "uiLabel8";
            this.uiLabel8.Size = new System.Drawing.Size(60, 23);
            this.uiLabel8.Text = "清算类别";
            // 
            // cbClrType_2
            // 
            this.cbClrType_2.Location = new System.Drawing.Point(430, 35);
            this.cbClrType_2.Name = "cbClrType_2";
            this.cbClrType_2.Size = new System.Drawing.Size(115, 29);
            // 
            // uiLabel11
            // 
            this.uiLabel11.Location = new System.Drawing.Point(550, 38);
            this.uiLabel11.Name = "uiLabel11";
            this.uiLabel11.Size = new System.Drawing.Size(60, 23);
            this.uiLabel11.Text = "清算方式";
            // 
            // cbClrWay_2
            // 
            this.cbClrWay_2.Location = new System.Drawing.Point(610, 35);
            this.cbClrWay_2.Name = "cbClrWay_2";
            this.cbClrWay_2.Size = new System.Drawing.Size(115, 29);
            // 
            // uiLabel9
            // 
            this.uiLabel9.Location = new System.Drawing.Point(10, 83);
            this.uiLabel9.Name = "uiLabel9";
            this.uiLabel9.Size = new System.Drawing.Size(60, 23);
            this.uiLabel9.Text = "清算机构";
            // 
            // tbSettlOption_2
            // 
            this.tbSettlOption_2.Location = new System.Drawing.Point(70, 80);
            this.tbSettlOption_2.Name = "tbSettlOption_2";
            this.tbSettlOption_2.Size = new System.Drawing.Size(115, 29);
            // 
            // uiLabel10
            // 
            this.uiLabel10.Location = new System.Drawing.Point(190, 83);
            this.uiLabel10.Name = "uiLabel10";
            this.uiLabel10.Size = new System.Drawing.Size(60, 23);
            this.uiLabel10.Text = "有效标志";
            // 
            // cbValid_2
            // 
            this.cbValid_2.Items.AddRange(new object[] {
            "全部",
            "有效",
            "无效"});
            this.cbValid_2.Location = new System.Drawing.Point(250, 80);
            this.cbValid_2.Name = "cbValid_2";
            this.cbValid_2.Size = new System.Drawing.Size(115, 29);
            // 
            // uiLabel19
            // 
            this.uiLabel19.Location = new System.Drawing.Point(370, 83);
            this.uiLabel19.Name = "uiLabel19";
            this.uiLabel19.Size = new System.Drawing.Size(60, 23);
            this.uiLabel19.Text = "异地标志";
            // 
            // cbOtherPlaceFlag
            // 
            this.cbOtherPlaceFlag.Items.AddRange(new object[] {
            "全部",
            "异地",
            "本地"});
            this.cbOtherPlaceFlag.Location = new System.Drawing.Point(430, 80);
            this.cbOtherPlaceFlag.Name = "cbOtherPlaceFlag";
            this.cbOtherPlaceFlag.Size = new System.Drawing.Size(115, 29);
            // 
            // uiLabel18
            // 
            this.uiLabel18.Location = new System.Drawing.Point(550, 83);
            this.uiLabel18.Name = "uiLabel18";
            this.uiLabel18.Size = new System.Drawing.Size(60, 23);
            this.uiLabel18.Text = "参保地";
            // 
            // tbInsuPlc
            // 
            this.tbInsuPlc.Location = new System.Drawing.Point(610, 80);
            this.tbInsuPlc.Name = "tbInsuPlc";
            this.tbInsuPlc.Size = new System.Drawing.Size(115, 29);
            // 
            // uiGroupBox4
            // 
            this.uiGroupBox4.Controls.Add(this.dpST_2);
            this.uiGroupBox4.Controls.Add(this.dpED_2);
            this.uiGroupBox4.Controls.Add(this.btnReduceMonth);
            this.uiGroupBox4.Controls.Add(this.btnAddMonth);
            this.uiGroupBox4.Dock = System.Windows.Forms.DockStyle.Left;
            this.uiGroupBox4.Name = "uiGroupBox4";
            this.uiGroupBox4.Size = new System.Drawing.Size(305, 130);
            this.uiGroupBox4.Text = "起止时间";
            // 
            // dpST_2
            // 
            this.dpST_2.Location = new System.Drawing.Point(15, 35);
            this.dpST_2.Name = "dpST_2";
            // 
            // dpED_2
            // 
            this.dpED_2.Location = new System.Drawing.Point(15, 80);
            this.dpED_2.Name = "dpED_2";
            // 
            // btnReduceMonth
            // 
            this.btnReduceMonth.Location = new System.Drawing.Point(225, 35);
            this.btnReduceMonth.Name = "btnReduceMonth";
            this.btnReduceMonth.Size = new System.Drawing.Size(70, 29);
            this.btnReduceMonth.Text = "-1月";
            this.btnReduceMonth.Click += new System.EventHandler(this.btnReduceMonth_Click);
            // 
            // btnAddMonth
            // 
            this.btnAddMonth.Location = new System.Drawing.Point(225, 80);
            this.btnAddMonth.Name = "btnAddMonth";
            this.btnAddMonth.Size = new System.Drawing.Size(70, 29);
            this.btnAddMonth.Text = "+1月";
            this.btnAddMonth.Click += new System.EventHandler(this.btnAddMonth_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.dgvClearingData);
            this.tabPage3.Controls.Add(this.uiPanel5);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Text = "清算记录";
            // 
            // dgvClearingData
            // 
            this.dgvClearingData.AllowUserToAddRows = false;
            this.dgvClearingData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvClearingData.Name = "dgvClearingData";
            this.dgvClearingData.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.dgvRowStateChanged);
            // 
            // uiPanel5
            // 
            this.uiPanel5.Controls.Add(this.btnQueryClearing);
            this.uiPanel5.Controls.Add(this.btnCancleClearing);
            this.uiPanel5.Controls.Add(this.btnClose_3);
            this.uiPanel5.Controls.Add(this.uiGroupBox6);
            this.uiPanel5.Controls.Add(this.uiGroupBox5);
            this.uiPanel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.uiPanel5.Name = "uiPanel5";
            this.uiPanel5.Size = new System.Drawing.Size(100, 130);
            // 
            // btnQueryClearing
            // 
            this.btnQueryClearing.Location = new System.Drawing.Point(710, 35);
            this.btnQueryClearing.Name = "btnQueryClearing";
            this.btnQueryClearing.Size = new System.Drawing.Size(100, 29);
            this.btnQueryClearing.Text = "查询";
            this.btnQueryClearing.Click += new System.EventHandler(this.btnQueryClearing_Click);
            // 
            // btnCancleClearing
            // 
            this.btnCancleClearing.Location = new System.Drawing.Point(820, 35);
            this.btnCancleClearing.Name = "btnCancleClearing";
            this.btnCancleClearing.Size = new System.Drawing.Size(100, 29);
            this.btnCancleClearing.Text = "撤销清算";
            this.btnCancleClearing.Click += new System.EventHandler(this.btnCancleClearing_Click);
            // 
            // btnClose_3
            // 
            this.btnClose_3.Location = new System.Drawing.Point(930, 35);
            this.btnClose_3.Name = "btnClose_3";
            this.btnClose_3.Size = new System.Drawing.Size(100, 29);
            this.btnClose_3.Text = "关闭";
            this.btnClose_3.Click += new System.EventHandler(this.btnClose_3_Click);
            // 
            // uiGroupBox6
            // 
            this.uiGroupBox6.Controls.Add(this.uiLabel13);
            this.uiGroupBox6.Controls.Add(this.cbInterface_3);
            this.uiGroupBox6.Controls.Add(this.uiLabel17);
            this.uiGroupBox6.Controls.Add(this.cbValid_3);
            this.uiGroupBox6.Dock = System.Windows.Forms.DockStyle.Left;
            this.uiGroupBox6.Name = "uiGroupBox6";
            this.uiGroupBox6.Size = new System.Drawing.Size(230, 130);
            this.uiGroupBox6.Text = "查询条件";
            // 
            // uiLabel13
            // 
            this.uiLabel13.Location = new System.Drawing.Point(10, 38);
            this.uiLabel13.Name = "uiLabel13";
            this.uiLabel13.Size = new System.Drawing.Size(65, 23);
            this.uiLabel13.Text = "接口";
            // 
            // cbInterface_3
            // 
            this.cbInterface_3.Location = new System.Drawing.Point(75, 35);
            this.cbInterface_3.Name = "cbInterface_3";
            this.cbInterface_3.Size = new System.Drawing.Size(130, 29);
            // 
            // uiLabel17
            // 
            this.uiLabel17.Location = new System.Drawing.Point(10, 83);
            this.uiLabel17.Name = "uiLabel17";
            this.uiLabel17.Size = new System.Drawing.Size(65, 23);
            this.uiLabel17.Text = "有效标志";
            // 
            // cbValid_3
            // 
            this.cbValid_3.Items.AddRange(new object[] {
            "全部",
            "有效",
            "无效"});
            this.cbValid_3.Location = new System.Drawing.Point(75, 80);
            this.cbValid_3.Name = "cbValid_3";
            this.cbValid_3.Size = new System.Drawing.Size(130, 29);
            // 
            // uiGroupBox5
            // 
            this.uiGroupBox5.Controls.Add(this.dpST_3);
            this.uiGroupBox5.Controls.Add(this.dpED_3);
            this.uiGroupBox5.Controls.Add(this.rbgTimeWay);
            this.uiGroupBox5.Dock = System.Windows.Forms.DockStyle.Left;
            this.uiGroupBox5.Name = "uiGroupBox5";
            this.uiGroupBox5.Size = new System.Drawing.Size(460, 130);
            this.uiGroupBox5.Text = "起止时间";
            // 
            // dpST_3
            // 
            this.dpST_3.Location = new System.Drawing.Point(15, 35);
            this.dpST_3.Name = "dpST_3";
            // 
            // dpED_3
            // 
            this.dpED_3.Location = new System.Drawing.Point(15, 80);
            this.dpED_3.Name = "dpED_3";
            // 
            // rbgTimeWay
            // 
            this.rbgTimeWay.Items.AddRange(new object[] {
            "按申请时间",
            "按清算期间"});
            this.rbgTimeWay.Location = new System.Drawing.Point(230, 20);
            this.rbgTimeWay.Name = "rbgTimeWay";
            this.rbgTimeWay.Size = new System.Drawing.Size(220, 100);
            this.rbgTimeWay.Text = "时间方式";
            // 
            // tabPage10
            // 
            this.tabPage10.Controls.Add(this.uiPanel7);
            this.tabPage10.Controls.Add(this.uiPanel6);
            this.tabPage10.Name = "tabPage10";
            this.tabPage10.Text = "异地对账";
            // 
            // uiPanel7
            // 
            this.uiPanel7.Controls.Add(this.uiTabControl7);
            this.uiPanel7.Controls.Add(this.uiTabControl6);
            this.uiPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiPanel7.Name = "uiPanel7";
            // 
            // uiTabControl7
            // 
            this.uiTabControl7.Controls.Add(this.tabPage15);
            this.uiTabControl7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiTabControl7.Name = "uiTabControl7";
            // 
            // tabPage15
            // 
            this.tabPage15.Controls.Add(this.dgvOthCheck);
            this.tabPage15.Name = "tabPage15";
            this.tabPage15.Text = "异地结算记录";
            // 
            // dgvOthCheck
            // 
            this.dgvOthCheck.AllowUserToAddRows = false;
            this.dgvOthCheck.ContextMenuStrip = this.cmdOthPlcCheck;
            this.dgvOthCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvOthCheck.Name = "dgvOthCheck";
            this.dgvOthCheck.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.dgvRowStateChanged);
            // 
            // uiTabControl6
            // 
            this.uiTabControl6.Controls.Add(this.tabPage14);
            this.uiTabControl6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.uiTabControl6.Name = "uiTabControl6";
            this.uiTabControl6.Size = new System.Drawing.Size(100, 200);
            // 
            // tabPage14
            // 
            this.tabPage14.Controls.Add(this.rtbOthCheckResultRecord);
            this.tabPage14.Name = "tabPage14";
            this.tabPage14.Text = "对账结果";
            // 
            // rtbOthCheckResultRecord
            // 
            this.rtbOthCheckResultRecord.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbOthCheckResultRecord.Name = "rtbOthCheckResultRecord";
            // 
            // uiPanel6
            // 
            this.uiPanel6.Controls.Add(this.uiGroupBox8);
            this.uiPanel6.Controls.Add(this.uiGroupBox7);
            this.uiPanel6.Controls.Add(this.uiGroupBox9);
            this.uiPanel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.uiPanel6.Name = "uiPanel6";
            this.uiPanel6.Size = new System.Drawing.Size(100, 130);
            // 
            // uiGroupBox8
            // 
            this.uiGroupBox8.Controls.Add(this.uiButton3);
            this.uiGroupBox8.Controls.Add(this.uiButton2);
            this.uiGroupBox8.Controls.Add(this.uiButton1);
            this.uiGroupBox8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiGroupBox8.Name = "uiGroupBox8";
            this.uiGroupBox8.Text = "操作";
            // 
            // uiButton3
            // 
            this.uiButton3.Location = new System.Drawing.Point(15, 35);
            this.uiButton3.Name = "uiButton3";
            this.uiButton3.Size = new System.Drawing.Size(100, 29);
            this.uiButton3.Text = "查询";
            this.uiButton3.Click += new System.EventHandler(this.uiButton3_Click);
            // 
            // uiButton2
            // 
            this.uiButton2.Location = new System.Drawing.Point(125, 35);
            this.uiButton2.Name = "uiButton2";
            this.uiButton2.Size = new System.Drawing.Size(100, 29);
            this.uiButton2.Text = "批量对账";
            this.uiButton2.Click += new System.EventHandler(this.uiButton2_Click);
            // 
            // uiButton1
            // 
            this.uiButton1.Location = new System.Drawing.Point(235, 35);
            this.uiButton1.Name = "uiButton1";
            this.uiButton1.Size = new System.Drawing.Size(100, 29);
            this.uiButton1.Text = "关闭";
            this.uiButton1.Click += new System.EventHandler(this.btnClose_3_Click);
            // 
            // uiGroupBox7
            // 
            this.uiGroupBox7.Controls.Add(this.uiLabel15);
            this.uiGroupBox7.Controls.Add(this.cbxClrType_O);
            this.uiGroupBox7.Controls.Add(this.uiLabel12);
            this.uiGroupBox7.Controls.Add(this.uiTextBox1);
            this.uiGroupBox7.Controls.Add(this.uiLabel14);
            this.uiGroupBox7.Controls.Add(this.cbxValid_O);
            this.uiGroupBox7.Dock = System.Windows.Forms.DockStyle.Left;
            this.uiGroupBox7.Name = "uiGroupBox7";
            this.uiGroupBox7.Size = new System.Drawing.Size(420, 130);
            this.uiGroupBox7.Text = "查询条件";
            // 
            // uiLabel15
            // 
            this.uiLabel15.Location = new System.Drawing.Point(10, 38);
            this.uiLabel15.Name = "uiLabel15";
            this.uiLabel15.Size = new System.Drawing.Size(65, 23);
            this.uiLabel15.Text = "清算类别";
            // 
            // cbxClrType_O
            // 
            this.cbxClrType_O.Location = new System.Drawing.Point(75, 35);
            this.cbxClrType_O.Name = "cbxClrType_O";
            this.cbxClrType_O.Size = new System.Drawing.Size(130, 29);
            // 
            // uiLabel12
            // 
            this.uiLabel12.Location = new System.Drawing.Point(210, 38);
            this.uiLabel12.Name = "uiLabel12";
            this.uiLabel12.Size = new System.Drawing.Size(65, 23);
            this.uiLabel12.Text = "清算机构";
            // 
            // uiTextBox1
            // 
            this.uiTextBox1.Location = new System.Drawing.Point(275, 35);
            this.uiTextBox1.Name = "uiTextBox1";
            this.uiTextBox1.Size = new System.Drawing.Size(130, 29);
            // 
            // uiLabel14
            // 
            this.uiLabel14.Location = new System.Drawing.Point(10, 83);
            this.uiLabel14.Name = "uiLabel14";
            this.uiLabel14.Size = new System.Drawing.Size(65, 23);
            this.uiLabel14.Text = "有效标志";
            // 
            // cbxValid_O
            // 
            this.cbxValid_O.Items.AddRange(new object[] {
            "全部",
            "有效",
            "无效"});
            this.cbxValid_O.Location = new System.Drawing.Point(75, 80);
            this.cbxValid_O.Name = "cbxValid_O";
            this.cbxValid_O.Size = new System.Drawing.Size(130, 29);
            // 
            // uiGroupBox9
            // 
            this.uiGroupBox9.Controls.Add(this.dpST_O);
            this.uiGroupBox9.Controls.Add(this.dpED_O);
            this.uiGroupBox9.Controls.Add(this.uiSymbolButton1);
            this.uiGroupBox9.Controls.Add(this.uiSymbolButton2);
            this.uiGroupBox9.Dock = System.Windows.Forms.DockStyle.Left;
            this.uiGroupBox9.Name = "uiGroupBox9";
            this.uiGroupBox9.Size = new System.Drawing.Size(330, 130);
            this.uiGroupBox9.Text = "起止时间";
            // 
            // dpST_O
            // 
            this.dpST_O.Location = new System.Drawing.Point(15, 35);
            this.dpST_O.Name = "dpST_O";
            // 
            // dpED_O
            // 
            this.dpED_O.Location = new System.Drawing.Point(15, 80);
            this.dpED_O.Name = "dpED_O";
            // 
            // uiSymbolButton1
            // 
            this.uiSymbolButton1.Location = new System.Drawing.Point(225, 35);
            this.uiSymbolButton1.Name = "uiSymbolButton1";
            this.uiSymbolButton1.Size = new System.Drawing.Size(100, 29);
            this.uiSymbolButton1.Text = "-1天";
            // 
            // uiSymbolButton2
            // 
            this.uiSymbolButton2.Location = new System.Drawing.Point(225, 80);
            this.uiSymbolButton2.Name = "uiSymbolButton2";
            this.uiSymbolButton2.Size = new System.Drawing.Size(100, 29);
            this.uiSymbolButton2.Text = "+1天";
            this.uiSymbolButton2.Click += new System.EventHandler(this.uiSymbolButton2_Click);
            // 
            // cmsCheck
            // 
            this.cmsCheck.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmCheck_Single,
            this.tsmCheckDetail_Single,
            this.tsmCheck_Batch,
            this.tsmCheckDetail_Batch,
            this.tsmHisRecord,
            this.tsmAICheck,
            this.toolStripMenuItem1,
            this.导出TXTToolStripMenuItem,
            this.tsmHandCheck});
            this.cmsCheck.Name = "cmsCheck";
            // 
            // tsmCheck_Single
            // 
            this.tsmCheck_Single.Name = "tsmCheck_Single";
            this.tsmCheck_Single.Text = "对总账";
            this.tsmCheck_Single.Click += new System.EventHandler(this.tsmCheck_Single_Click);
            // 
            // tsmCheckDetail_Single
            // 
            this.tsmCheckDetail_Single.Name = "tsmCheckDetail_Single";
            this.tsmCheckDetail_Single.Text = "对明细账";
            this.tsmCheckDetail_Single.Click += new System.EventHandler(this.tsmCheckDetail_Single_Click);
            // 
            // tsmCheck_Batch
            // 
            this.tsmCheck_Batch.Name = "tsmCheck_Batch";
            this.tsmCheck_Batch.Text = "批量对总账";
            this.tsmCheck_Batch.Click += new System.EventHandler(this.btnBatchCheck_Click);
            // 
            // tsmCheckDetail_Batch
            // 
            this.tsmCheckDetail_Batch.Name = "tsmCheckDetail_Batch";
            this.tsmCheckDetail_Batch.Text = "批量对明细账";
            this.tsmCheckDetail_Batch.Click += new System.EventHandler(this.tsmCheckDetail_Batch_Click);
            // 
            // tsmHisRecord
            // 
            this.tsmHisRecord.Name = "tsmHisRecord";
            this.tsmHisRecord.Text = "HIS结算明细";
            this.tsmHisRecord.Click += new System.EventHandler(this.tsmHisRecord_Click);
            // 
            // tsmAICheck
            // 
            this.tsmAICheck.Name = "tsmAICheck";
            this.tsmAICheck.Text = "比对明细";
            this.tsmAICheck.Click += new System.EventHandler(this.tsmAICheck_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Text = "个账支付";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // 导出TXTToolStripMenuItem
            // 
            this.导出TXTToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmExport,
            this.tsmCompress,
            this.tsmUploadZIP,
            this.tsm3202,
            this.tsmDownload,
            this.tsmUnCompress,
            this.tsmImport,
            this.tsmZIPToSDec});
            this.导出TXTToolStripMenuItem.Name = "导出TXTToolStripMenuItem";
            this.导出TXTToolStripMenuItem.Text = "导出TXT";
            // 
            // tsmExport
            // 
            this.tsmExport.Name = "tsmExport";
            this.tsmExport.Text = "提取明细数据";
            this.tsmExport.Click += new System.EventHandler(this.tsmExport_Click);
            // 
            // tsmCompress
            // 
            this.tsmCompress.Name = "tsmCompress";
            this.tsmCompress.Text = "压缩";
            this.tsmCompress.Click += new System.EventHandler(this.tsmCompress_Click);
            // 
            // tsmUploadZIP
            // 
            this.tsmUploadZIP.Name = "tsmUploadZIP";
            this.tsmUploadZIP.Text = "上传";
            this.tsmUploadZIP.Click += new System.EventHandler(this.tsmUploadZIP_Click);
            // 
            // tsm3202
            // 
            this.tsm3202.Name = "tsm3202";
            this.tsm3202.Text = "明细对账";
            this.tsm3202.Click += new System.EventHandler(this.tsm3202_Click);
            // 
            // tsmDownload
            // 
            this.tsmDownload.Name = "tsmDownload";
            this.tsmDownload.Text = "下载";
            this.tsmDownload.Click += new System.EventHandler(this.tsmDownload_Click);
            // 
            // tsmUnCompress
            // 
            this.tsmUnCompress.Name = "tsmUnCompress";
            this.tsmUnCompress.Text = "解压";
            this.tsmUnCompress.Click += new System.EventHandler(this.tsmUnCompress_Click);
            // 
            // tsmImport
            // 
            this.tsmImport.Name = "tsmImport";
            this.tsmImport.Text = "导入";
            this.tsmImport.Click += new System.EventHandler(this.tsmImport_Click);
            // 
            // tsmZIPToSDec
            // 
            this.tsmZIPToSDec.Name = "tsmZIPToSDec";
            this.tsmZIPToSDec.Text = "转有符号文本";
            this.tsmZIPToSDec.Click += new System.EventHandler(this.tsmZIPToSDec_Click);
            // 
            // tsmHandCheck
            // 
            this.tsmHandCheck.Name = "tsmHandCheck";
            this.tsmHandCheck.Text = "手动提交";
            this.tsmHandCheck.Click += new System.EventHandler(this.tsmHandCheck_Click);
            // 
            // cmsClearing
            // 
            this.cmsClearing.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmsClearing_2,
            this.tmsHisSettlRecord_2});
            this.cmsClearing.Name = "cmsClearing";
            this.cmsClearing.Opening += new System.ComponentModel.CancelEventHandler(this.cmsClearing_Opening);
            // 
            // tmsClearing_2
            // 
            this.tmsClearing_2.Name = "tmsClearing_2";
            this.tmsClearing_2.Text = "清算";
            this.tmsClearing_2.Click += new System.EventHandler(this.tmsClearing_2_Click);
            // 
            // tmsHisSettlRecord_2
            // 
            this.tmsHisSettlRecord_2.Name = "tmsHisSettlRecord_2";
            this.tmsHisSettlRecord_2.Text = "HIS结算记录";
            // 
            // cmdOthPlcCheck
            // 
            this.cmdOthPlcCheck.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmOthPlcCheck});
            this.cmdOthPlcCheck.Name = "cmdOthPlcCheck";
            // 
            // tsmOthPlcCheck
            // 
            this.tsmOthPlcCheck.Name = "tsmOthPlcCheck";
            this.tsmOthPlcCheck.Text = "异地对账";
            this.tsmOthPlcCheck.Click += new System.EventHandler(this.tsmOthPlcCheck_Click);
            // 
            // Clearing
            // 
            this.ClientSize = new System.Drawing.Size(1280, 720);
            this.Controls.Add(this.uiTabControl1);
            this.Name = "Clearing";
            this.Text = "对账清算";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Clearing_Load);
            this.uiTabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.uiPanel2.ResumeLayout(false);
            this.uiTabControl3.ResumeLayout(false);
            this.tabPage6.ResumeLayout(false);
            this.tabPage7.ResumeLayout(false);
            this.tabPage8.ResumeLayout(false);
            this.uiTabControl2.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this.uiPanel1.ResumeLayout(false);
            this.uiGroupBox1.ResumeLayout(false);
            this.gbConditionSet.ResumeLayout(false);
            this.gbDateTime.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.uiPanel4.ResumeLayout(false);
            this.uiTabControl5.ResumeLayout(false);
            this.tabPage12.ResumeLayout(false);
            this.uiTabControl4.ResumeLayout(false);
            this.tabPage9.ResumeLayout(false);
            this.uiPanel3.ResumeLayout(false);
            this.uiGroupBox3.ResumeLayout(false);
            this.uiGroupBox2.ResumeLayout(false);
            this.uiGroupBox4.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.uiPanel5.ResumeLayout(false);
            this.uiGroupBox6.ResumeLayout(false);
            this.uiGroupBox5.ResumeLayout(false);
            this.tabPage10.ResumeLayout(false);
            this.uiPanel7.ResumeLayout(false);
            this.uiTabControl7.ResumeLayout(false);
            this.tabPage15.ResumeLayout(false);
            this.uiTabControl6.ResumeLayout(false);
            this.tabPage14.ResumeLayout(false);
            this.uiPanel6.ResumeLayout(false);
            this.uiGroupBox8.ResumeLayout(false);
            this.uiGroupBox7.ResumeLayout(false);
            this.uiGroupBox9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvHisSettlRec)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCenterSettlRec)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSettlSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvClearingSum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvHisSettlRec_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvClearingData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOthCheck)).EndInit();
            this.cmsCheck.ResumeLayout(false);
            this.cmsClearing.ResumeLayout(false);
            this.cmdOthPlcCheck.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
