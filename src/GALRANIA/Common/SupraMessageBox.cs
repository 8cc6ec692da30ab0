/*
 * Shows DevExpress message boxes that stay above other windows. A box is either a Yes/No question
 * with the question icon, or a single OK button with a given icon, which is the error icon by
 * default. Each call builds a new box, runs InitializeComponent and returns the button the user
 * picked.
 */
namespace GALRANIA.Common
{
    using DevExpress.LookAndFeel;
    using DevExpress.XtraEditors;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class SupraMessageBox : XtraMessageBoxForm
    {
        private System.ComponentModel.IContainer components;

        internal static DialogResult Show(UserLookAndFeel lookAndFeel, string text, string caption)
        {
            return Show(lookAndFeel, text, caption, 1);
        }

        /// <summary>
        /// defaultButton is passed to XtraMessageBoxArgs as the index of the default button in the
        /// Yes/No pair; the shorter overload passes 1, which makes No the default.
        /// </summary>
        internal static DialogResult Show(UserLookAndFeel lookAndFeel, string text, string caption, int defaultButton)
        {
            SupraMessageBox box = new SupraMessageBox();
            box.InitializeComponent();
            return box.ShowMessageBoxDialog(new XtraMessageBoxArgs(lookAndFeel, null, text, caption, new DialogResult[] { DialogResult.Yes, DialogResult.No }, SystemIcons.Question, defaultButton));
        }

        internal static DialogResult Show(UserLookAndFeel lookAndFeel, string text, string caption, bool question)
        {
            if (question)
            {
                return Show(lookAndFeel, text, caption);
            }
            return Show(lookAndFeel, text, caption, question, SystemIcons.Error);
        }

        /// <summary>
        /// When question is true the icon argument is ignored and the Yes/No box with No as default
        /// is shown instead.
        /// </summary>
        internal static DialogResult Show(UserLookAndFeel lookAndFeel, string text, string caption, bool question, Icon icon)
        {
            if (question)
            {
                return Show(lookAndFeel, text, caption);
            }
            SupraMessageBox box = new SupraMessageBox();
            box.InitializeComponent();
            return box.ShowMessageBoxDialog(new XtraMessageBoxArgs(lookAndFeel, null, text, caption, new DialogResult[] { DialogResult.OK }, icon, 0));
        }

        /// <summary>
        /// Passes the window handle, which exists by the time Load fires, to
        /// Utilities.SetWindowTopMost.
        /// </summary>
        private void SupraMessageBox_Load(object sender, EventArgs e)
        {
            Utilities.SetWindowTopMost(base.Handle);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each Show path calls this explicitly because no constructor does; without it TopMost
        /// stays unset and the Load handler is never attached.
        /// </summary>
        private void InitializeComponent()
        {
            base.SuspendLayout();
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(284, 262);
            base.Name = "SupraMessageBox";
            this.Text = "SupraMessageBox";
            base.TopMost = true;
            this.Load += new EventHandler(this.SupraMessageBox_Load);
            base.ResumeLayout(false);
        }
    }
}
