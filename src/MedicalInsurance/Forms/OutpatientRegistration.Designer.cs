namespace MedicalInsurance.Forms
{
    partial class OutpatientRegistration
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gbRegInfo = new Sunny.UI.UIGroupBox();
            this.uiLabel1 = new Sunny.UI.UILabel();
            this.uiLabel2 = new Sunny.UI.UILabel();
            this.uiLabel3 = new Sunny.UI.UILabel();
            this.uiLabel4 = new Sunny.UI.UILabel();
            this.uiLabel5 = new Sunny.UI.UILabel();
            this.uiLabel6 = new Sunny.UI.UILabel();
            this.uiLabel7 = new Sunny.UI.UILabel();
            this.uiLabel8 = new Sunny.UI.UILabel();
            this.dblkcbxInsuranceType = new Sunny.UI.UIComboBox();
            this.dblkcbxMedicalType = new Sunny.UI.UIComboBox();
            this.dblkcbxSettelmentWay = new Sunny.UI.UIComboBox();
            this.tbDiseCodg = new Sunny.UI.UITextBox();
            this.tbDiseName = new Sunny.UI.UITextBox();
            this.tbOprnOprtCode = new Sunny.UI.UITextBox();
            this.tbOprnOprtName = new Sunny.UI.UITextBox();
            this.tbMdtrtGrpType = new Sunny.UI.UITextBox();
            this.gbDiagnose = new Sunny.UI.UIGroupBox();
            this.dgvDiagnose = new Sunny.UI.UIDataGridView();
            this.colDiagTypeName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDiagSrtNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDiagCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDiagName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMaindiagFlag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlBottom = new Sunny.UI.UIPanel();
            this.btOK = new Sunny.UI.UIButton();
            this.btCancel = new Sunny.UI.UIButton();
            this.gbRegInfo.SuspendLayout();
            this.gbDiagnose.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDiagnose)).BeginInit();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbRegInfo
            // 
            this.gbRegInfo.Controls.Add(this.uiLabel1);
            this.gbRegInfo.Controls.Add(this.dblkcbxInsuranceType);
            this.gbRegInfo.Controls.Add(this.uiLabel2);
            this.gbRegInfo.Controls.Add(this.dblkcbxMedicalType);
            this.gbRegInfo.Controls.Add(this.uiLabel3);
            this.gbRegInfo.Controls.Add(this.dblkcbxSettelmentWay);
            this.gbRegInfo.Controls.Add(this.uiLabel4);
            this.gbRegInfo.Controls.Add(this.tbDiseCodg);
            this.gbRegInfo.Controls.Add(this.uiLabel5);
            this.gbRegInfo.Controls.Add(this.tbDiseName);
            this.gbRegInfo.Controls.Add(this.uiLabel6);
            this.gbRegInfo.Controls.Add(this.tbOprnOprtCode);
            this.gbRegInfo.Controls.Add(this.uiLabel7);
            this.gbRegInfo.Controls.Add(this.tbOprnOprtName);
            this.gbRegInfo.Controls.Add(this.uiLabel8);
            this.gbRegInfo.Controls.Add(this.tbMdtrtGrpType);
            this.gbRegInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbRegInfo.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gbRegInfo.Location = new System.Drawing.Point(0, 0);
            this.gbRegInfo.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.gbRegInfo.MinimumSize = new System.Drawing.Size(1, 1);
            this.gbRegInfo.Name = "gbRegInfo";
            this.gbRegInfo.Padding = new System.Windows.Forms.Padding(0, 32, 0, 0);
            this.gbRegInfo.Size = new System.Drawing.Size(884, 180);
            this.gbRegInfo.TabIndex = 0;
            this.gbRegInfo.Text = "登记信息";
            this.gbRegInfo.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.gbRegInfo.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel1
            // 
            this.uiLabel1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel1.Location = new System.Drawing.Point(10, 40);
            this.uiLabel1.Name = "uiLabel1";
            this.uiLabel1.Size = new System.Drawing.Size(105, 29);
            this.uiLabel1.TabIndex = 0;
            this.uiLabel1.Text = "险种类型";
            this.uiLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dblkcbxInsuranceType
            // 
            this.dblkcbxInsuranceType.DataSource = null;
            this.dblkcbxInsuranceType.FillColor = System.Drawing.Color.White;
            this.dblkcbxInsuranceType.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dblkcbxInsuranceType.Location = new System.Drawing.Point(115, 40);
            this.dblkcbxInsuranceType.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.dblkcbxInsuranceType.MinimumSize = new System.Drawing.Size(63, 0);
            this.dblkcbxInsuranceType.Name = "dblkcbxInsuranceType";
            this.dblkcbxInsuranceType.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.dblkcbxInsuranceType.Size = new System.Drawing.Size(170, 29);
            this.dblkcbxInsuranceType.TabIndex = 1;
            this.dblkcbxInsuranceType.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.dblkcbxInsuranceType.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.dblkcbxInsuranceType.SelectedIndexChanged += new System.EventHandler(this.dblkcbxInsuranceType_SelectedIndexChanged);
            // 
            // uiLabel2
            // 
            this.uiLabel2.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel2.Location = new System.Drawing.Point(290, 40);
            this.uiLabel2.Name = "uiLabel2";
            this.uiLabel2.Size = new System.Drawing.Size(105, 29);
            this.uiLabel2.TabIndex = 2;
            this.uiLabel2.Text = "医疗类别";
            this.uiLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dblkcbxMedicalType
            // 
            this.dblkcbxMedicalType.DataSource = null;
            this.dblkcbxMedicalType.FillColor = System.Drawing.Color.White;
            this.dblkcbxMedicalType.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dblkcbxMedicalType.Location = new System.Drawing.Point(395, 40);
            this.dblkcbxMedicalType.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.dblkcbxMedicalType.MinimumSize = new System.Drawing.Size(63, 0);
            this.dblkcbxMedicalType.Name = "dblkcbxMedicalType";
            this.dblkcbxMedicalType.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.dblkcbxMedicalType.Size = new System.Drawing.Size(170, 29);
            this.dblkcbxMedicalType.TabIndex = 3;
            this.dblkcbxMedicalType.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.dblkcbxMedicalType.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.dblkcbxMedicalType.SelectedIndexChanged += new System.EventHandler(this.dblkcbxMedicalType_SelectedIndexChanged);
            // 
            // uiLabel3
            // 
            this.uiLabel3.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel3.Location = new System.Drawing.Point(580, 40);
            this.uiLabel3.Name = "uiLabel3";
            this.uiLabel3.Size = new System.Drawing.Size(105, 29);
            this.uiLabel3.TabIndex = 4;
            this.uiLabel3.Text = "结算方式";
            this.uiLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dblkcbxSettelmentWay
            // 
            this.dblkcbxSettelmentWay.DataSource = null;
            this.dblkcbxSettelmentWay.FillColor = System.Drawing.Color.White;
            this.dblkcbxSettelmentWay.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dblkcbxSettelmentWay.Location = new System.Drawing.Point(685, 40);
            this.dblkcbxSettelmentWay.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.dblkcbxSettelmentWay.MinimumSize = new System.Drawing.Size(63, 0);
            this.dblkcbxSettelmentWay.Name = "dblkcbxSettelmentWay";
            this.dblkcbxSettelmentWay.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.dblkcbxSettelmentWay.Size = new System.Drawing.Size(190, 29);
            this.dblkcbxSettelmentWay.TabIndex = 5;
            this.dblkcbxSettelmentWay.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.dblkcbxSettelmentWay.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.dblkcbxSettelmentWay.SelectedIndexChanged += new System.EventHandler(this.dblkcbxSettelmentWay_SelectedIndexChanged);
            // 
            // uiLabel4
            // 
            this.uiLabel4.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel4.Location = new System.Drawing.Point(10, 85);
            this.uiLabel4.Name = "uiLabel4";
            this.uiLabel4.Size = new System.Drawing.Size(105, 29);
            this.uiLabel4.TabIndex = 6;
            this.uiLabel4.Text = "病种编码";
            this.uiLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbDiseCodg
            // 
            this.tbDiseCodg.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbDiseCodg.Location = new System.Drawing.Point(115, 85);
            this.tbDiseCodg.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tbDiseCodg.MinimumSize = new System.Drawing.Size(1, 16);
            this.tbDiseCodg.Name = "tbDiseCodg";
            this.tbDiseCodg.ShowText = false;
            this.tbDiseCodg.Size = new System.Drawing.Size(170, 29);
            this.tbDiseCodg.TabIndex = 7;
            this.tbDiseCodg.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.tbDiseCodg.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel5
            // 
            this.uiLabel5.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel5.Location = new System.Drawing.Point(290, 85);
            this.uiLabel5.Name = "uiLabel5";
            this.uiLabel5.Size = new System.Drawing.Size(105, 29);
            this.uiLabel5.TabIndex = 8;
            this.uiLabel5.Text = "病种名称";
            this.uiLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbDiseName
            // 
            this.tbDiseName.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbDiseName.Location = new System.Drawing.Point(395, 85);
            this.tbDiseName.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tbDiseName.MinimumSize = new System.Drawing.Size(1, 16);
            this.tbDiseName.Name = "tbDiseName";
            this.tbDiseName.ShowText = false;
            this.tbDiseName.Size = new System.Drawing.Size(480, 29);
            this.tbDiseName.TabIndex = 9;
            this.tbDiseName.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.tbDiseName.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel6
            // 
            this.uiLabel6.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel6.Location = new System.Drawing.Point(10, 130);
            this.uiLabel6.Name = "uiLabel6";
            this.uiLabel6.Size = new System.Drawing.Size(105, 29);
            this.uiLabel6.TabIndex = 10;
            this.uiLabel6.Text = "手术操作代码";
            this.uiLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbOprnOprtCode
            // 
            this.tbOprnOprtCode.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbOprnOprtCode.Location = new System.Drawing.Point(115, 130);
            this.tbOprnOprtCode.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tbOprnOprtCode.MinimumSize = new System.Drawing.Size(1, 16);
            this.tbOprnOprtCode.Name = "tbOprnOprtCode";
            this.tbOprnOprtCode.ShowText = false;
            this.tbOprnOprtCode.Size = new System.Drawing.Size(170, 29);
            this.tbOprnOprtCode.TabIndex = 11;
            this.tbOprnOprtCode.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.tbOprnOprtCode.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel7
            // 
            this.uiLabel7.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel7.Location = new System.Drawing.Point(290, 130);
            this.uiLabel7.Name = "uiLabel7";
            this.uiLabel7.Size = new System.Drawing.Size(105, 29);
            this.uiLabel7.TabIndex = 12;
            this.uiLabel7.Text = "手术操作名称";
            this.uiLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbOprnOprtName
            // 
            this.tbOprnOprtName.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbOprnOprtName.Location = new System.Drawing.Point(395, 130);
            this.tbOprnOprtName.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tbOprnOprtName.MinimumSize = new System.Drawing.Size(1, 16);
            this.tbOprnOprtName.Name = "tbOprnOprtName";
            this.tbOprnOprtName.ShowText = false;
            this.tbOprnOprtName.Size = new System.Drawing.Size(170, 29);
            this.tbOprnOprtName.TabIndex = 13;
            this.tbOprnOprtName.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.tbOprnOprtName.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel8
            // 
            this.uiLabel8.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel8.Location = new System.Drawing.Point(580, 130);
            this.uiLabel8.Name = "uiLabel8";
            this.uiLabel8.Size = new System.Drawing.Size(105, 29);
            this.uiLabel8.TabIndex = 14;
            this.uiLabel8.Text = "就诊人群类型";
            this.uiLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbMdtrtGrpType
            // 
            this.tbMdtrtGrpType.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbMdtrtGrpType.Location = new System.Drawing.Point(685, 130);
            this.tbMdtrtGrpType.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tbMdtrtGrpType.MinimumSize = new System.Drawing.Size(1, 16);
            this.tbMdtrtGrpType.Name = "tbMdtrtGrpType";
            this.tbMdtrtGrpType.ShowText = false;
            this.tbMdtrtGrpType.Size = new System.Drawing.Size(190, 29);
            this.tbMdtrtGrpType.TabIndex = 15;
            this.tbMdtrtGrpType.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.tbMdtrtGrpType.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // gbDiagnose
            // 
            this.gbDiagnose.Controls.Add(this.dgvDiagnose);
            this.gbDiagnose.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbDiagnose.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gbDiagnose.Location = new System.Drawing.Point(0, 180);
            this.gbDiagnose.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.gbDiagnose.MinimumSize = new System.Drawing.Size(1, 1);
            this.gbDiagnose.Name = "gbDiagnose";
            this.gbDiagnose.Padding = new System.Windows.Forms.Padding(0, 32, 0, 0);
            this.gbDiagnose.Size = new System.Drawing.Size(884, 261);
            this.gbDiagnose.TabIndex = 1;
            this.gbDiagnose.Text = "诊断信息";
            this.gbDiagnose.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.gbDiagnose.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // dgvDiagnose
            // 
            this.dgvDiagnose.AllowUserToAddRows = false;
            this.dgvDiagnose.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDiagTypeName,
            this.colDiagSrtNo,
            this.colDiagCode,
            this.colDiagName,
            this.colMaindiagFlag});
            this.dgvDiagnose.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvDiagnose.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dgvDiagnose.Location = new System.Drawing.Point(0, 32);
            this.dgvDiagnose.Name = "dgvDiagnose";
            this.dgvDiagnose.ReadOnly = true;
            this.dgvDiagnose.RowTemplate.Height = 23;
            this.dgvDiagnose.Size = new System.Drawing.Size(884, 229);
            this.dgvDiagnose.TabIndex = 0;
            this.dgvDiagnose.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // colDiagTypeName
            // 
            this.colDiagTypeName.DataPropertyName = "diag_type_name";
            this.colDiagTypeName.HeaderText = "诊断类别";
            this.colDiagTypeName.Name = "colDiagTypeName";
            this.colDiagTypeName.Width = 120;
            // 
            // colDiagSrtNo
            // 
            this.colDiagSrtNo.DataPropertyName = "diag_srt_no";
            this.colDiagSrtNo.HeaderText = "序号";
            this.colDiagSrtNo.Name = "colDiagSrtNo";
            this.colDiagSrtNo.Width = 60;
            // 
            // colDiagCode
            // 
            this.colDiagCode.DataPropertyName = "diag_code";
            this.colDiagCode.HeaderText = "诊断代码";
            this.colDiagCode.Name = "colDiagCode";
            this.colDiagCode.Width = 150;
            // 
            // colDiagName
            // 
            this.colDiagName.DataPropertyName = "diag_name";
            this.colDiagName.HeaderText = "诊断名称";
            this.colDiagName.Name = "colDiagName";
            this.colDiagName.Width = 300;
            // 
            // colMaindiagFlag
            // 
            this.colMaindiagFlag.DataPropertyName = "maindiag_flag";
            this.colMaindiagFlag.HeaderText = "主诊断标志";
            this.colMaindiagFlag.Name = "colMaindiagFlag";
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btOK);
            this.pnlBottom.Controls.Add(this.btCancel);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.pnlBottom.Location = new System.Drawing.Point(0, 441);
            this.pnlBottom.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pnlBottom.MinimumSize = new System.Drawing.Size(1, 1);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(884, 60);
            this.pnlBottom.TabIndex = 2;
            this.pnlBottom.Text = null;
            this.pnlBottom.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.pnlBottom.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // btOK
            // 
            this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btOK.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btOK.Location = new System.Drawing.Point(652, 13);
            this.btOK.MinimumSize = new System.Drawing.Size(1, 1);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(100, 35);
            this.btOK.TabIndex = 0;
            this.btOK.Text = "确定";
            this.btOK.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btOK.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btCancel.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btCancel.Location = new System.Drawing.Point(772, 13);
            this.btCancel.MinimumSize = new System.Drawing.Size(1, 1);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(100, 35);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "取消";
            this.btCancel.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btCancel.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // OutpatientRegistration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 501);
            this.Controls.Add(this.gbDiagnose);
            this.Controls.Add(this.gbRegInfo);
            this.Controls.Add(this.pnlBottom);
            this.Name = "OutpatientRegistration";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "医保登记";
            this.gbRegInfo.ResumeLayout(false);
            this.gbDiagnose.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDiagnose)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private Sunny.UI.UIGroupBox gbRegInfo;
        private Sunny.UI.UILabel uiLabel1;
        private Sunny.UI.UILabel uiLabel2;
        private Sunny.UI.UILabel uiLabel3;
        private Sunny.UI.UILabel uiLabel4;
        private Sunny.UI.UILabel uiLabel5;
        private Sunny.UI.UILabel uiLabel6;
        private Sunny.UI.UILabel uiLabel7;
        private Sunny.UI.UILabel uiLabel8;
        public Sunny.UI.UIComboBox dblkcbxInsuranceType;
        public Sunny.UI.UIComboBox dblkcbxMedicalType;
        public Sunny.UI.UIComboBox dblkcbxSettelmentWay;
        private Sunny.UI.UITextBox tbDiseCodg;
        private Sunny.UI.UITextBox tbDiseName;
        private Sunny.UI.UITextBox tbOprnOprtCode;
        private Sunny.UI.UITextBox tbOprnOprtName;
        private Sunny.UI.UITextBox tbMdtrtGrpType;
        private Sunny.UI.UIGroupBox gbDiagnose;
        private Sunny.UI.UIDataGridView dgvDiagnose;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDiagTypeName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDiagSrtNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDiagCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDiagName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMaindiagFlag;
        private Sunny.UI.UIPanel pnlBottom;
        private Sunny.UI.UIButton btOK;
        private Sunny.UI.UIButton btCancel;
    }
}
