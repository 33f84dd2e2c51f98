namespace StartComp.Forms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    public sealed class WaitForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private ProgressBar progressBar1;
        private Label label1;
        private bool mustWait;

        public WaitForm()
        {
            this.InitializeComponent();
            this.mustWait = true;
        }

        public String Content
        {
            get
            {
                return this.label1.Text;
            }

            set
            {
                this.label1.Text = value;
            }
        }

        public ProgressBar ProgressBar
        {
            get
            {
                return this.progressBar1;
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                const Int32 CsNoClose = 0x200;

                CreateParams cp = base.CreateParams;
                cp.ClassStyle |= CsNoClose;
                return cp;
            }
        }

        private bool MustWait
        {
            get
            {
                return this.mustWait;
            }

            set
            {
                this.mustWait = value;
            }
        }

        public void CloseWait()
        {
            this.DialogResult = DialogResult.OK;
            this.MustWait = false;
            this.Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (this.MustWait)
            {
                e.Cancel = true;
            }

            base.OnFormClosing(e);
        }

        protected override void WndProc(ref Message m)
        {
            const int WmSyscommand = 0x0112;
            const int ScMove = 0xF010;

            if (m.Msg == WmSyscommand)
            {
                int command = m.WParam.ToInt32() & 0xfff0;
                if (command == ScMove)
                {
                    return;
                }
            }

            base.WndProc(ref m);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();

            // progressBar1
            this.progressBar1.Location = new System.Drawing.Point(12, 38);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(448, 16);
            this.progressBar1.TabIndex = 0;

            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 13);
            this.label1.TabIndex = 1;

            // WaitForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new System.Drawing.Size(472, 66);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WaitForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "WaitForm";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
