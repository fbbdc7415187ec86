namespace MedicalInsurance.Forms
{
    partial class MutualAidChooser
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
            this.uiLabel1 = new Sunny.UI.UILabel();
            this.cbxInterface = new Sunny.UI.UIComboBox();
            this.uiLabel2 = new Sunny.UI.UILabel();
            this.tbMutualAidPay = new Sunny.UI.UITextBox();
            this.rbgRelation = new Sunny.UI.UIRadioButtonGroup();
            this.rbgSetFlag = new Sunny.UI.UIRadioButtonGroup();
            this.btOK = new Sunny.UI.UIButton();
            this.btCancel = new Sunny.UI.UIButton();
            this.SuspendLayout();
            // 
            // uiLabel1
            // 
            this.uiLabel1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel1.Location = new System.Drawing.Point(12, 20);
            this.uiLabel1.Name = "uiLabel1";
            this.uiLabel1.Size = new System.Drawing.Size(110, 29);
            this.uiLabel1.TabIndex = 0;
            this.uiLabel1.Text = "共济接口";
            this.uiLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbxInterface
            // 
            this.cbxInterface.DataSource = null;
            this.cbxInterface.FillColor = System.Drawing.Color.White;
            this.cbxInterface.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbxInterface.Location = new System.Drawing.Point(130, 20);
            this.cbxInterface.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cbxInterface.MinimumSize = new System.Drawing.Size(63, 0);
            this.cbxInterface.Name = "cbxInterface";
            this.cbxInterface.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.cbxInterface.Size = new System.Drawing.Size(260, 29);
            this.cbxInterface.TabIndex = 1;
            this.cbxInterface.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbxInterface.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel2
            // 
            this.uiLabel2.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel2.Location = new System.Drawing.Point(12, 65);
            this.uiLabel2.Name = "uiLabel2";
            this.uiLabel2.Size = new System.Drawing.Size(110, 29);
            this.uiLabel2.TabIndex = 2;
            this.uiLabel2.Text = "共济支付金额";
            this.uiLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbMutualAidPay
            // 
            this.tbMutualAidPay.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbMutualAidPay.Location = new System.Drawing.Point(130, 65);
            this.tbMutualAidPay.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tbMutualAidPay.MinimumSize = new System.Drawing.Size(1, 16);
            this.tbMutualAidPay.Name = "tbMutualAidPay";
            this.tbMutualAidPay.ShowText = false;
            this.tbMutualAidPay.Size = new System.Drawing.Size(260, 29);
            this.tbMutualAidPay.TabIndex = 3;
            this.tbMutualAidPay.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.tbMutualAidPay.Watermark = "帐户共济支付金额";
            this.tbMutualAidPay.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // rbgRelation
            // 
            this.rbgRelation.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rbgRelation.Items.AddRange(new object[] {
            "否",
            "是"});
            this.rbgRelation.Location = new System.Drawing.Point(20, 110);
            this.rbgRelation.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rbgRelation.MinimumSize = new System.Drawing.Size(1, 1);
            this.rbgRelation.Name = "rbgRelation";
            this.rbgRelation.Padding = new System.Windows.Forms.Padding(0, 32, 0, 0);
            this.rbgRelation.Size = new System.Drawing.Size(180, 80);
            this.rbgRelation.TabIndex = 4;
            this.rbgRelation.Text = "同省市";
            this.rbgRelation.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbgRelation.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // rbgSetFlag
            // 
            this.rbgSetFlag.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rbgSetFlag.Items.AddRange(new object[] {
            "否",
            "是"});
            this.rbgSetFlag.Location = new System.Drawing.Point(210, 110);
            this.rbgSetFlag.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rbgSetFlag.MinimumSize = new System.Drawing.Size(1, 1);
            this.rbgSetFlag.Name = "rbgSetFlag";
            this.rbgSetFlag.Padding = new System.Windows.Forms.Padding(0, 32, 0, 0);
            this.rbgSetFlag.Size = new System.Drawing.Size(180, 80);
            this.rbgSetFlag.TabIndex = 5;
            this.rbgSetFlag.Text = "同单位";
            this.rbgSetFlag.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbgSetFlag.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // btOK
            // 
            this.btOK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btOK.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btOK.Location = new System.Drawing.Point(170, 210);
            this.btOK.MinimumSize = new System.Drawing.Size(1, 1);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(100, 35);
            this.btOK.TabIndex = 6;
            this.btOK.Text = "确定";
            this.btOK.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btOK.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btCancel.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btCancel.Location = new System.Drawing.Point(290, 210);
            this.btCancel.MinimumSize = new System.Drawing.Size(1, 1);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(100, 35);
            this.btCancel.TabIndex = 7;
            this.btCancel.Text = "取消";
            this.btCancel.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btCancel.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // MutualAidChooser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(410, 260);
            this.Controls.Add(this.uiLabel1);
            this.Controls.Add(this.cbxInterface);
            this.Controls.Add(this.uiLabel2);
            this.Controls.Add(this.tbMutualAidPay);
            this.Controls.Add(this.rbgRelation);
            this.Controls.Add(this.rbgSetFlag);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MutualAidChooser";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "共济结算";
            this.ResumeLayout(false);

        }

        private Sunny.UI.UILabel uiLabel1;
        public Sunny.UI.UIComboBox cbxInterface;
        private Sunny.UI.UILabel uiLabel2;
        private Sunny.UI.UITextBox tbMutualAidPay;
        private Sunny.UI.UIRadioButtonGroup rbgRelation;
        private Sunny.UI.UIRadioButtonGroup rbgSetFlag;
        private Sunny.UI.UIButton btOK;
        private Sunny.UI.UIButton btCancel;
    }
}
