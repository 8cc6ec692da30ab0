/*
 * A modal setup dialog that edits a caller-supplied ProgressSettings object in place. The
 * constructor copies the settings into the controls. The location radio group's change handler
 * enables only the margin editors that apply to the chosen corner. On OK, every control value is
 * written back into the same settings object and DialogResult is set; Cancel leaves the object
 * unchanged.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using GALRANIA.Common;

namespace TaltaZa.Dialog
{
	internal class ProgressSetupDialog : XtraForm
	{
		private System.ComponentModel.IContainer components;
		private LabelControl lblMarginBottomUnit;
		private SpinEdit txtMarginBottom;
		private LabelControl lblMarginTopUnit;
		private SpinEdit txtMarginTop;
		private LabelControl lblMarginRight;
		private LabelControl lblMarginBottom;
		private LabelControl lblMargin;
		private LabelControl lblMarginLeft;
		private LabelControl lblMarginTop;
		private LabelControl lblMarginLeftUnit;
		private SpinEdit txtMarginLeft;
		private LabelControl lblMarginRightUnit;
		private SpinEdit txtMarginRight;
		private RadioGroup radLocation;
		private SimpleButton btnCancel;
		private SimpleButton btnOK;
		private LabelControl lblMaximum;
		private LabelControl lblLines;
		private SpinEdit txtLines;
		private LabelControl lblLocation;
		private CheckEdit chkCloseDuringValidation;
		/// <summary>
		/// The caller's own settings instance, so changes made on OK are visible to the caller
		/// without being returned.
		/// </summary>
		private readonly ProgressSettings m_ProgressSettings;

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
			this.lblMarginBottomUnit = new DevExpress.XtraEditors.LabelControl();
			this.txtMarginBottom = new DevExpress.XtraEditors.SpinEdit();
			this.lblMarginTopUnit = new DevExpress.XtraEditors.LabelControl();
			this.txtMarginTop = new DevExpress.XtraEditors.SpinEdit();
			this.lblMarginRight = new DevExpress.XtraEditors.LabelControl();
			this.lblMarginBottom = new DevExpress.XtraEditors.LabelControl();
			this.lblMargin = new DevExpress.XtraEditors.LabelControl();
			this.lblMarginLeft = new DevExpress.XtraEditors.LabelControl();
			this.lblMarginTop = new DevExpress.XtraEditors.LabelControl();
			this.lblMarginLeftUnit = new DevExpress.XtraEditors.LabelControl();
			this.txtMarginLeft = new DevExpress.XtraEditors.SpinEdit();
			this.lblMarginRightUnit = new DevExpress.XtraEditors.LabelControl();
			this.txtMarginRight = new DevExpress.XtraEditors.SpinEdit();
			this.radLocation = new DevExpress.XtraEditors.RadioGroup();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.btnOK = new DevExpress.XtraEditors.SimpleButton();
			this.lblMaximum = new DevExpress.XtraEditors.LabelControl();
			this.lblLines = new DevExpress.XtraEditors.LabelControl();
			this.txtLines = new DevExpress.XtraEditors.SpinEdit();
			this.lblLocation = new DevExpress.XtraEditors.LabelControl();
			this.chkCloseDuringValidation = new DevExpress.XtraEditors.CheckEdit();
			((System.ComponentModel.ISupportInitialize)(this.txtMarginBottom.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMarginTop.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMarginLeft.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMarginRight.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radLocation.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtLines.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCloseDuringValidation.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// lblMarginBottomUnit
			// 
			this.lblMarginBottomUnit.Enabled = false;
			this.lblMarginBottomUnit.Location = new System.Drawing.Point(293, 126);
			this.lblMarginBottomUnit.Name = "lblMarginBottomUnit";
			this.lblMarginBottomUnit.Size = new System.Drawing.Size(27, 13);
			this.lblMarginBottomUnit.TabIndex = 18;
			this.lblMarginBottomUnit.Text = "pixels";
			// 
			// txtMarginBottom
			// 
			this.txtMarginBottom.EditValue = new decimal(new int[] {
            40,
            0,
            0,
            0});
			this.txtMarginBottom.Enabled = false;
			this.txtMarginBottom.Location = new System.Drawing.Point(232, 123);
			this.txtMarginBottom.Name = "txtMarginBottom";
			this.txtMarginBottom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.txtMarginBottom.Properties.Mask.EditMask = "###0";
			this.txtMarginBottom.Properties.MaxValue = new decimal(new int[] {
            9999,
            0,
            0,
            0});
			this.txtMarginBottom.Size = new System.Drawing.Size(55, 20);
			this.txtMarginBottom.TabIndex = 17;
			// 
			// lblMarginTopUnit
			// 
			this.lblMarginTopUnit.Enabled = false;
			this.lblMarginTopUnit.Location = new System.Drawing.Point(293, 80);
			this.lblMarginTopUnit.Name = "lblMarginTopUnit";
			this.lblMarginTopUnit.Size = new System.Drawing.Size(27, 13);
			this.lblMarginTopUnit.TabIndex = 9;
			this.lblMarginTopUnit.Text = "pixels";
			// 
			// txtMarginTop
			// 
			this.txtMarginTop.EditValue = new decimal(new int[] {
            15,
            0,
            0,
            0});
			this.txtMarginTop.Enabled = false;
			this.txtMarginTop.Location = new System.Drawing.Point(232, 77);
			this.txtMarginTop.Name = "txtMarginTop";
			this.txtMarginTop.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.txtMarginTop.Properties.Mask.EditMask = "###0";
			this.txtMarginTop.Properties.MaxValue = new decimal(new int[] {
            9999,
            0,
            0,
            0});
			this.txtMarginTop.Size = new System.Drawing.Size(55, 20);
			this.txtMarginTop.TabIndex = 8;
			// 
			// lblMarginRight
			// 
			this.lblMarginRight.Enabled = false;
			this.lblMarginRight.Location = new System.Drawing.Point(272, 103);
			this.lblMarginRight.Name = "lblMarginRight";
			this.lblMarginRight.Size = new System.Drawing.Size(29, 13);
			this.lblMarginRight.TabIndex = 13;
			this.lblMarginRight.Text = "&Right:";
			// 
			// lblMarginBottom
			// 
			this.lblMarginBottom.Enabled = false;
			this.lblMarginBottom.Location = new System.Drawing.Point(172, 126);
			this.lblMarginBottom.Name = "lblMarginBottom";
			this.lblMarginBottom.Size = new System.Drawing.Size(38, 13);
			this.lblMarginBottom.TabIndex = 16;
			this.lblMarginBottom.Text = "&Bottom:";
			// 
			// lblMargin
			// 
			this.lblMargin.Location = new System.Drawing.Point(12, 80);
			this.lblMargin.Name = "lblMargin";
			this.lblMargin.Size = new System.Drawing.Size(41, 13);
			this.lblMargin.TabIndex = 6;
			this.lblMargin.Text = "Margins:";
			// 
			// lblMarginLeft
			// 
			this.lblMarginLeft.Enabled = false;
			this.lblMarginLeft.Location = new System.Drawing.Point(72, 103);
			this.lblMarginLeft.Name = "lblMarginLeft";
			this.lblMarginLeft.Size = new System.Drawing.Size(23, 13);
			this.lblMarginLeft.TabIndex = 10;
			this.lblMarginLeft.Text = "&Left:";
			// 
			// lblMarginTop
			// 
			this.lblMarginTop.Enabled = false;
			this.lblMarginTop.Location = new System.Drawing.Point(172, 80);
			this.lblMarginTop.Name = "lblMarginTop";
			this.lblMarginTop.Size = new System.Drawing.Size(22, 13);
			this.lblMarginTop.TabIndex = 7;
			this.lblMarginTop.Text = "&Top:";
			// 
			// lblMarginLeftUnit
			// 
			this.lblMarginLeftUnit.Enabled = false;
			this.lblMarginLeftUnit.Location = new System.Drawing.Point(193, 103);
			this.lblMarginLeftUnit.Name = "lblMarginLeftUnit";
			this.lblMarginLeftUnit.Size = new System.Drawing.Size(27, 13);
			this.lblMarginLeftUnit.TabIndex = 12;
			this.lblMarginLeftUnit.Text = "pixels";
			// 
			// txtMarginLeft
			// 
			this.txtMarginLeft.EditValue = new decimal(new int[] {
            15,
            0,
            0,
            0});
			this.txtMarginLeft.Enabled = false;
			this.txtMarginLeft.Location = new System.Drawing.Point(132, 100);
			this.txtMarginLeft.Name = "txtMarginLeft";
			this.txtMarginLeft.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.txtMarginLeft.Properties.Mask.EditMask = "###0";
			this.txtMarginLeft.Properties.MaxValue = new decimal(new int[] {
            9999,
            0,
            0,
            0});
			this.txtMarginLeft.Size = new System.Drawing.Size(55, 20);
			this.txtMarginLeft.TabIndex = 11;
			// 
			// lblMarginRightUnit
			// 
			this.lblMarginRightUnit.Enabled = false;
			this.lblMarginRightUnit.Location = new System.Drawing.Point(393, 103);
			this.lblMarginRightUnit.Name = "lblMarginRightUnit";
			this.lblMarginRightUnit.Size = new System.Drawing.Size(27, 13);
			this.lblMarginRightUnit.TabIndex = 15;
			this.lblMarginRightUnit.Text = "pixels";
			// 
			// txtMarginRight
			// 
			this.txtMarginRight.EditValue = new decimal(new int[] {
            15,
            0,
            0,
            0});
			this.txtMarginRight.Enabled = false;
			this.txtMarginRight.Location = new System.Drawing.Point(332, 100);
			this.txtMarginRight.Name = "txtMarginRight";
			this.txtMarginRight.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.txtMarginRight.Properties.Mask.EditMask = "###0";
			this.txtMarginRight.Properties.MaxValue = new decimal(new int[] {
            9999,
            0,
            0,
            0});
			this.txtMarginRight.Size = new System.Drawing.Size(55, 20);
			this.txtMarginRight.TabIndex = 14;
			// 
			// radLocation
			// 
			this.radLocation.Location = new System.Drawing.Point(68, 27);
			this.radLocation.Name = "radLocation";
			this.radLocation.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.radLocation.Properties.Appearance.Options.UseBackColor = true;
			this.radLocation.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.radLocation.Properties.Columns = 3;
			this.radLocation.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Top left"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Bottom left"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Top right"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Bottom right")});
			this.radLocation.Size = new System.Drawing.Size(488, 55);
			this.radLocation.TabIndex = 5;
			this.radLocation.SelectedIndexChanged += new System.EventHandler(this.radLocation_SelectedIndexChanged);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(345, 158);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 20;
			this.btnCancel.Text = "Cancel";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnOK.Location = new System.Drawing.Point(264, 158);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 19;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// lblMaximum
			// 
			this.lblMaximum.Location = new System.Drawing.Point(12, 11);
			this.lblMaximum.Name = "lblMaximum";
			this.lblMaximum.Size = new System.Drawing.Size(48, 13);
			this.lblMaximum.TabIndex = 0;
			this.lblMaximum.Text = "&Maximum:";
			// 
			// lblLines
			// 
			this.lblLines.Location = new System.Drawing.Point(133, 11);
			this.lblLines.Name = "lblLines";
			this.lblLines.Size = new System.Drawing.Size(21, 13);
			this.lblLines.TabIndex = 2;
			this.lblLines.Text = "lines";
			// 
			// txtLines
			// 
			this.txtLines.EditValue = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.txtLines.Location = new System.Drawing.Point(72, 8);
			this.txtLines.Name = "txtLines";
			this.txtLines.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.txtLines.Properties.Mask.EditMask = "#0";
			this.txtLines.Properties.MaxValue = new decimal(new int[] {
            50,
            0,
            0,
            0});
			this.txtLines.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.txtLines.Size = new System.Drawing.Size(55, 20);
			this.txtLines.TabIndex = 1;
			// 
			// lblLocation
			// 
			this.lblLocation.Location = new System.Drawing.Point(12, 34);
			this.lblLocation.Name = "lblLocation";
			this.lblLocation.Size = new System.Drawing.Size(44, 13);
			this.lblLocation.TabIndex = 4;
			this.lblLocation.Text = "&Location:";
			// 
			// chkCloseDuringValidation
			// 
			this.chkCloseDuringValidation.Location = new System.Drawing.Point(230, 9);
			this.chkCloseDuringValidation.Name = "chkCloseDuringValidation";
			this.chkCloseDuringValidation.Properties.Caption = "Close progress during validation";
			this.chkCloseDuringValidation.Size = new System.Drawing.Size(200, 19);
			this.chkCloseDuringValidation.TabIndex = 3;
			// 
			// ProgressSetupDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(432, 193);
			this.Controls.Add(this.chkCloseDuringValidation);
			this.Controls.Add(this.lblMarginBottomUnit);
			this.Controls.Add(this.lblLocation);
			this.Controls.Add(this.txtMarginBottom);
			this.Controls.Add(this.lblMaximum);
			this.Controls.Add(this.lblMarginTopUnit);
			this.Controls.Add(this.lblLines);
			this.Controls.Add(this.txtMarginTop);
			this.Controls.Add(this.lblMarginRight);
			this.Controls.Add(this.txtLines);
			this.Controls.Add(this.lblMarginBottom);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblMargin);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblMarginLeft);
			this.Controls.Add(this.lblMarginTop);
			this.Controls.Add(this.radLocation);
			this.Controls.Add(this.lblMarginLeftUnit);
			this.Controls.Add(this.txtMarginRight);
			this.Controls.Add(this.txtMarginLeft);
			this.Controls.Add(this.lblMarginRightUnit);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProgressSetupDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Show Progress - Setup";
			((System.ComponentModel.ISupportInitialize)(this.txtMarginBottom.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMarginTop.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMarginLeft.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMarginRight.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radLocation.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtLines.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCloseDuringValidation.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Setting radLocation.SelectedIndex here runs radLocation_SelectedIndexChanged, because
		/// InitializeComponent has already wired the handler, so the margin editors' enabled states
		/// match the loaded location.
		/// </summary>
		public ProgressSetupDialog(ProgressSettings progressSettings)
		{
			m_ProgressSettings = progressSettings;
			InitializeComponent();

			this.txtLines.Value = m_ProgressSettings.MaxLines;
			this.chkCloseDuringValidation.Checked = m_ProgressSettings.CloseDuringValidation;
			// The table maps the enum's integer value to a radio index: values 2, 6 and 8 map to
			// indexes 2, 6→1 and 8→3, and every other value up to 8 falls back to 0 ("Top left").
			// A value above 8 throws IndexOutOfRangeException.
			this.radLocation.SelectedIndex = new[] {0, 0, 2, 0, 0, 0, 1, 0, 3}[(int) m_ProgressSettings.Location];
			this.txtMarginTop.Value = m_ProgressSettings.TopMargin;
			this.txtMarginLeft.Value = m_ProgressSettings.LeftMargin;
			this.txtMarginRight.Value = m_ProgressSettings.RightMargin;
			this.txtMarginBottom.Value = m_ProgressSettings.BottomMargin;
		}

		private void radLocation_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The top and bottom margins are exclusive: bottom is enabled exactly when top is not,
			// so each corner enables one vertical margin and one horizontal margin.
			bool topEnabled = ProgressSettings.PopupLocation.TopLeft == PopupLocation ||
								 ProgressSettings.PopupLocation.TopCenter == PopupLocation ||
								 ProgressSettings.PopupLocation.TopRight == PopupLocation;
			bool leftEnabled = ProgressSettings.PopupLocation.TopLeft == PopupLocation ||
									 ProgressSettings.PopupLocation.BottomLeft == PopupLocation;
			bool rightEnabled = ProgressSettings.PopupLocation.TopRight == PopupLocation ||
									  ProgressSettings.PopupLocation.BottomRight == PopupLocation;

			foreach (Control control in new Control[] { lblMarginTop, txtMarginTop, lblMarginTopUnit })
				control.Enabled = topEnabled;
			foreach (Control control in new Control[] { lblMarginLeft, txtMarginLeft, lblMarginLeftUnit })
				control.Enabled = leftEnabled;
			foreach (Control control in new Control[] { lblMarginBottom, txtMarginBottom, lblMarginBottomUnit })
				control.Enabled = !topEnabled;
			foreach (Control control in new Control[] { lblMarginRight, txtMarginRight, lblMarginRightUnit })
				control.Enabled = rightEnabled;
		}

		/// <summary>
		/// The array order must match the order of the radio items added in InitializeComponent; a
		/// SelectedIndex of -1 would throw here.
		/// </summary>
		private ProgressSettings.PopupLocation PopupLocation
		{
			get
			{
				return
					new[]
						{
							ProgressSettings.PopupLocation.TopLeft, ProgressSettings.PopupLocation.BottomLeft,
							ProgressSettings.PopupLocation.TopRight, ProgressSettings.PopupLocation.BottomRight
						}[radLocation.SelectedIndex];
			}
		}

		/// <summary>
		/// Margins from disabled editors are still saved. The decimal casts cannot overflow because
		/// the spin editors cap lines at 50 and margins at 9999.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			m_ProgressSettings.MaxLines = (int) txtLines.Value;
			m_ProgressSettings.CloseDuringValidation = chkCloseDuringValidation.Checked;
			m_ProgressSettings.Location = this.PopupLocation;
			m_ProgressSettings.TopMargin = (int)txtMarginTop.Value;
			m_ProgressSettings.LeftMargin = (int) txtMarginLeft.Value;
			m_ProgressSettings.RightMargin = (int) txtMarginRight.Value;
			m_ProgressSettings.BottomMargin = (int)txtMarginBottom.Value;

			DialogResult = DialogResult.OK;
		}
	}
}
