/*
 * Shows a fixed-size dialog that displays the Express ID built from the license's serial number
 * and level, and accepts an activation code. On load the ID is computed; if that throws, the error
 * text appears in the read-only ID box and only Cancel stays usable. Activate hands the typed code
 * to the shared ExportConnectorSettings instance, which validates it and then writes the settings
 * file. A failure keeps the dialog open with the error shown and focus back on the code box.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Kofax.Eclipse.Base;

namespace GALRANIA.Common
{
    /// <summary>
    /// アクティベーションダイアログ
    /// </summary>
    public class ActivationDialog : XtraForm
    {
        /// <summary>
        /// Source of the serial number and license level, used both for the displayed ID and for
        /// validating the typed code.
        /// </summary>
        private readonly IApplication m_LicenseData;

        private System.ComponentModel.IContainer components = null;
        private SimpleButton btnCancel;
        private SimpleButton btnActivate;
        private TextEdit txtActivationCode;
        private LabelControl lblActivationCode;
        private TextEdit txtExpressID;
        private LabelControl lblExpressID;

        /// <summary>
        /// ActivationDialog コンストラクタ
        /// </summary>
        /// <param name="licenseData">アクティベーションコード</param>
        internal ActivationDialog(IApplication licenseData)
        {
            m_LicenseData = licenseData;
            InitializeComponent();
        }

        /// <summary>
        /// アクティベーションコードを指定
        /// </summary>
        internal string ActivationCode
        {
            // Write-only so a caller can prefill the code box before the dialog is shown.
            set { txtActivationCode.Text = value; }
        }

        private void ActivationDialog_Load(object sender, EventArgs e)
        {
            bool isExpressId = false;
            try
            {
                txtExpressID.Text = Utilities.ExpressId(m_LicenseData.SerialNumber, m_LicenseData.LicenseLevel);
                isExpressId = true;
            }
            catch (Exception exception)
            {
                txtExpressID.Text = exception.Message;
            }
            // Enter triggers Activate only when an ID could be computed; otherwise Enter stays
            // mapped to Cancel, as set in InitializeComponent.
            btnActivate.Enabled = isExpressId;
            AcceptButton = (isExpressId ? btnActivate : btnCancel);
        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
            try
            {
                // Wait cursor
                Cursor cursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                // The pause blocks the UI thread for a fixed 2.5 seconds before any validation, so
                // the form does not repaint meanwhile.
                Thread.Sleep(2500);
                Cursor.Current = cursor;

                // Needs ExportConnectorSettings.CreateInstance to have run, or Instance throws;
                // Load throws on a malformed, mismatched or expired code, so Save is reached only
                // after validation passes.
                ExportConnectorSettings.Instance.Load(txtActivationCode.Text, m_LicenseData.SerialNumber, m_LicenseData.LicenseLevel);

                ExportConnectorSettings.Instance.Save();

                XtraMessageBox.Show("The export connector has been successfully activated.", this.Text);
                Close();
            }
            catch (Exception exception)
            {
                txtActivationCode.Focus();
                XtraMessageBox.Show(exception.Message, this.Text);
            }
        }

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
            this.btnCancel = new SimpleButton();
            this.btnActivate = new SimpleButton();
            this.txtActivationCode = new TextEdit();
            this.lblActivationCode = new LabelControl();
            this.txtExpressID = new TextEdit();
            this.lblExpressID = new LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.txtActivationCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExpressID.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(327, 70);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // btnActivate
            // 
            this.btnActivate.Enabled = false;
            this.btnActivate.Location = new System.Drawing.Point(246, 70);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Size = new System.Drawing.Size(75, 23);
            this.btnActivate.TabIndex = 2;
            this.btnActivate.Text = "Activate";
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
            // 
            // txtActivationCode
            // 
            this.txtActivationCode.Location = new System.Drawing.Point(122, 38);
            this.txtActivationCode.Name = "txtActivationCode";
            this.txtActivationCode.Size = new System.Drawing.Size(280, 20);
            this.txtActivationCode.TabIndex = 1;
            // 
            // lblActivationCode
            // 
            this.lblActivationCode.Location = new System.Drawing.Point(12, 41);
            this.lblActivationCode.Name = "lblActivationCode";
            this.lblActivationCode.Size = new System.Drawing.Size(80, 13);
            this.lblActivationCode.TabIndex = 0;
            this.lblActivationCode.Text = "&Activation Code:";
            // 
            // txtExpressID
            // 
            this.txtExpressID.Location = new System.Drawing.Point(122, 12);
            this.txtExpressID.Name = "txtExpressID";
            this.txtExpressID.Properties.ReadOnly = true;
            this.txtExpressID.Size = new System.Drawing.Size(280, 20);
            this.txtExpressID.TabIndex = 5;
            // 
            // lblExpressID
            // 
            this.lblExpressID.Location = new System.Drawing.Point(12, 15);
            this.lblExpressID.Name = "lblExpressID";
            this.lblExpressID.Size = new System.Drawing.Size(56, 13);
            this.lblExpressID.TabIndex = 4;
            this.lblExpressID.Text = "Express ID:";
            // 
            // ActivationDialog
            // 
            this.AcceptButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(414, 105);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnActivate);
            this.Controls.Add(this.txtActivationCode);
            this.Controls.Add(this.lblActivationCode);
            this.Controls.Add(this.txtExpressID);
            this.Controls.Add(this.lblExpressID);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivationDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Activate Export Connector";
            this.Load += new System.EventHandler(this.ActivationDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtActivationCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExpressID.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
