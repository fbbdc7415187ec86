namespace MedicalInsurance.Forms
{
    partial class HandleException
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
            this.btClose = new Sunny.UI.UIButton();
            this.SuspendLayout();
            // 
            // btClose
            // 
            this.btClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btClose.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btClose.Location = new System.Drawing.Point(472, 315);
            this.btClose.MinimumSize = new System.Drawing.Size(1, 1);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(100, 35);
            this.btClose.TabIndex = 0;
            this.btClose.Text = "关闭";
            this.btClose.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btClose.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.btClose.Click += new System.EventHandler(this.btClose_Click);
            // 
            // HandleException
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btClose;
            this.ClientSize = new System.Drawing.Size(584, 362);
            this.Controls.Add(this.btClose);
            this.Name = "HandleException";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "异常处理";
            this.ResumeLayout(false);

        }

        private Sunny.UI.UIButton btClose;
    }
}
