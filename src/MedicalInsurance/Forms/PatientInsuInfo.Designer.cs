namespace MedicalInsurance.Forms
{
    partial class PatientInsuInfo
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
            this.gbBaseInfo = new Sunny.UI.UIGroupBox();
            this.lblBaseInfo = new Sunny.UI.UILabel();
            this.gbInsuInfo = new Sunny.UI.UIGroupBox();
            this.dgvInsuInfo = new Sunny.UI.UIDataGridView();
            this.colInsutype = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPsnType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colInsuplcAdmdvs = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBalc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPsnInsuStas = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colEmpName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlBottom = new Sunny.UI.UIPanel();
            this.btOK = new Sunny.UI.UIButton();
            this.btCancel = new Sunny.UI.UIButton();
            this.gbBaseInfo.SuspendLayout();
            this.gbInsuInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvInsuInfo)).BeginInit();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbBaseInfo
            // 
            this.gbBaseInfo.Controls.Add(this.lblBaseInfo);
            this.gbBaseInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbBaseInfo.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gbBaseInfo.Location = new System.Drawing.Point(0, 0);
            this.gbBaseInfo.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.gbBaseInfo.MinimumSize = new System.Drawing.Size(1, 1);
            this.gbBaseInfo.Name = "gbBaseInfo";
            this.gbBaseInfo.Padding = new System.Windows.Forms.Padding(0, 32, 0, 0);
            this.gbBaseInfo.Size = new System.Drawing.Size(784, 110);
            this.gbBaseInfo.TabIndex = 0;
            this.gbBaseInfo.Text = "人员基本信息";
            this.gbBaseInfo.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.gbBaseInfo.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // lblBaseInfo
            // 
            this.lblBaseInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblBaseInfo.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblBaseInfo.Location = new System.Drawing.Point(0, 32);
            this.lblBaseInfo.Name = "lblBaseInfo";
            this.lblBaseInfo.Size = new System.Drawing.Size(784, 78);
            this.lblBaseInfo.TabIndex = 0;
            this.lblBaseInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbInsuInfo
            // 
            this.gbInsuInfo.Controls.Add(this.dgvInsuInfo);
            this.gbInsuInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbInsuInfo.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gbInsuInfo.Location = new System.Drawing.Point(0, 110);
            this.gbInsuInfo.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.gbInsuInfo.MinimumSize = new System.Drawing.Size(1, 1);
            this.gbInsuInfo.Name = "gbInsuInfo";
            this.gbInsuInfo.Padding = new System.Windows.Forms.Padding(0, 32, 0, 0);
            this.gbInsuInfo.Size = new System.Drawing.Size(784, 231);
            this.gbInsuInfo.TabIndex = 1;
            this.gbInsuInfo.Text = "参保信息（请选择本次就诊使用的参保信息）";
            this.gbInsuInfo.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.gbInsuInfo.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // dgvInsuInfo
            // 
            this.dgvInsuInfo.AllowUserToAddRows = false;
            this.dgvInsuInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colInsutype,
            this.colPsnType,
            this.colInsuplcAdmdvs,
            this.colBalc,
            this.colPsnInsuStas,
            this.colEmpName});
            this.dgvInsuInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvInsuInfo.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dgvInsuInfo.Location = new System.Drawing.Point(0, 32);
            this.dgvInsuInfo.MultiSelect = false;
            this.dgvInsuInfo.Name = "dgvInsuInfo";
            this.dgvInsuInfo.ReadOnly = true;
            this.dgvInsuInfo.RowTemplate.Height = 23;
            this.dgvInsuInfo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvInsuInfo.Size = new System.Drawing.Size(784, 199);
            this.dgvInsuInfo.TabIndex = 0;
            this.dgvInsuInfo.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // colInsutype
            // 
            this.colInsutype.DataPropertyName = "insutype";
            this.colInsutype.HeaderText = "险种类型";
            this.colInsutype.Name = "colInsutype";
            this.colInsutype.Width = 200;
            // 
            // colPsnType
            // 
            this.colPsnType.DataPropertyName = "psn_type";
            this.colPsnType.HeaderText = "人员类别";
            this.colPsnType.Name = "colPsnType";
            // 
            // colInsuplcAdmdvs
            // 
            this.colInsuplcAdmdvs.DataPropertyName = "insuplc_admdvs";
            this.colInsuplcAdmdvs.HeaderText = "参保地";
            this.colInsuplcAdmdvs.Name = "colInsuplcAdmdvs";
            // 
            // colBalc
            // 
            this.colBalc.DataPropertyName = "balc";
            this.colBalc.HeaderText = "余额";
            this.colBalc.Name = "colBalc";
            // 
            // colPsnInsuStas
            // 
            this.colPsnInsuStas.DataPropertyName = "psn_insu_stas";
            this.colPsnInsuStas.HeaderText = "参保状态";
            this.colPsnInsuStas.Name = "colPsnInsuStas";
            // 
            // colEmpName
            // 
            this.colEmpName.DataPropertyName = "emp_name";
            this.colEmpName.HeaderText = "单位名称";
            this.colEmpName.Name = "colEmpName";
            this.colEmpName.Width = 180;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btOK);
            this.pnlBottom.Controls.Add(this.btCancel);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.pnlBottom.Location = new System.Drawing.Point(0, 341);
            this.pnlBottom.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pnlBottom.MinimumSize = new System.Drawing.Size(1, 1);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(784, 60);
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
            this.btOK.Location = new System.Drawing.Point(552, 13);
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
            this.btCancel.Location = new System.Drawing.Point(672, 13);
            this.btCancel.MinimumSize = new System.Drawing.Size(1, 1);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(100, 35);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "取消";
            this.btCancel.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btCancel.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // PatientInsuInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 401);
            this.Controls.Add(this.gbInsuInfo);
            this.Controls.Add(this.gbBaseInfo);
            this.Controls.Add(this.pnlBottom);
            this.Name = "PatientInsuInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "参保信息选择";
            this.gbBaseInfo.ResumeLayout(false);
            this.gbInsuInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvInsuInfo)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private Sunny.UI.UIGroupBox gbBaseInfo;
        private Sunny.UI.UILabel lblBaseInfo;
        private Sunny.UI.UIGroupBox gbInsuInfo;
        private Sunny.UI.UIDataGridView dgvInsuInfo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colInsutype;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPsnType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colInsuplcAdmdvs;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBalc;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPsnInsuStas;
        private System.Windows.Forms.DataGridViewTextBoxColumn colEmpName;
        private Sunny.UI.UIPanel pnlBottom;
        private Sunny.UI.UIButton btOK;
        private Sunny.UI.UIButton btCancel;
    }
}
