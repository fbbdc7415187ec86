namespace SolbeRix.Forms
{
    partial class ChooseCard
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
            this.rbgCardType = new Sunny.UI.UIRadioButtonGroup();
            this.btOK = new Sunny.UI.UIButton();
            this.SuspendLayout();
            // 
            // rbgCardType
            // 
            this.rbgCardType.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rbgCardType.Items.AddRange(new object[] {
            "医保电子凭证",
            "居民身份证",
            "社会保障卡"});
            this.rbgCardType.Location = new System.Drawing.Point(12, 12);
            this.rbgCardType.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rbgCardType.MinimumSize = new System.Drawing.Size(1, 1);
            this.rbgCardType.Name = "rbgCardType";
            this.rbgCardType.Padding = new System.Windows.Forms.Padding(0, 32, 0, 0);
            this.rbgCardType.Size = new System.Drawing.Size(360, 150);
            this.rbgCardType.TabIndex = 0;
            this.rbgCardType.Text = "卡类型";
            this.rbgCardType.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbgCardType.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // btOK
            // 
            this.btOK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btOK.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btOK.Location = new System.Drawing.Point(272, 175);
            this.btOK.MinimumSize = new System.Drawing.Size(1, 1);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(100, 35);
            this.btOK.TabIndex = 1;
            this.btOK.Text = "确定";
            this.btOK.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btOK.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // ChooseCard
            // 
            this.AcceptButton = this.btOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 222);
            this.Controls.Add(this.rbgCardType);
            this.Controls.Add(this.btOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChooseCard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "选择卡类型";
            this.ResumeLayout(false);

        }

        private Sunny.UI.UIRadioButtonGroup rbgCardType;
        private Sunny.UI.UIButton btOK;
    }
}
