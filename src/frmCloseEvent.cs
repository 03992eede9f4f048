using System;
using System.Drawing;
using System.Windows.Forms;

namespace GMusicBox
{
    /// <summary>
    /// 关闭主窗口时询问：退出程序还是最小化到托盘
    /// </summary>
    public class frmCloseEvent : Form
    {
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.rdoClose = new System.Windows.Forms.RadioButton();
            this.rdoNotify = new System.Windows.Forms.RadioButton();
            this.chkNotAgain = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Text = "您点击了关闭按钮，您希望：";
            // 
            // rdoClose
            // 
            this.rdoClose.AutoSize = true;
            this.rdoClose.Location = new System.Drawing.Point(24, 36);
            this.rdoClose.Name = "rdoClose";
            this.rdoClose.TabIndex = 0;
            this.rdoClose.Text = "退出谷歌音乐盒";
            // 
            // rdoNotify
            // 
            this.rdoNotify.AutoSize = true;
            this.rdoNotify.Location = new System.Drawing.Point(24, 60);
            this.rdoNotify.Name = "rdoNotify";
            this.rdoNotify.TabIndex = 1;
            this.rdoNotify.Text = "最小化到系统托盘区，不退出程序";
            // 
            // chkNotAgain
            // 
            this.chkNotAgain.AutoSize = true;
            this.chkNotAgain.Location = new System.Drawing.Point(14, 96);
            this.chkNotAgain.Name = "chkNotAgain";
            this.chkNotAgain.TabIndex = 2;
            this.chkNotAgain.Text = "不再提示";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(146, 92);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(70, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "确定";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(222, 92);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(70, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消";
            // 
            // frmCloseEvent
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(304, 127);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.rdoClose);
            this.Controls.Add(this.rdoNotify);
            this.Controls.Add(this.chkNotAgain);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCloseEvent";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "关闭谷歌音乐盒";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        internal System.Windows.Forms.RadioButton rdoClose;
        internal System.Windows.Forms.RadioButton rdoNotify;
        internal System.Windows.Forms.CheckBox chkNotAgain;
        internal System.Windows.Forms.Button btnOK;
        internal System.Windows.Forms.Button btnCancel;

        public frmCloseEvent()
        {
            InitializeComponent();
        }
    }
}
