/*
 * Shows a small fixed-size dialog for editing a page name, with its title, label and button texts
 * taken from Language in the constructor. Both buttons close it after setting DialogResult, and OK
 * turns off once the edited text is blank. Each close, however it happens, calls onRenameDialogEnd
 * on the owning form, which can then read pageName, pageIndex and DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Common;

namespace Ui
{
	/// <summary>
	/// Summary description for DkbmRenameDialog.
	/// </summary>
	public class DkbmRenameDialog : Form
	{
		private int pageIndexValue;

		private TextBox textBox;

		private Button buttonOk;

		private Button buttonCancel;

		private Label label;

		protected DkbmForm dkbmForm;

		private System.ComponentModel.Container components;

		/// <summary>
		/// Read when the dialog ends to get the entered name.
		/// </summary>
		public string pageName => textBox.Text;

		public int pageIndex
		{
			get
			{
				return pageIndexValue;
			}
			set
			{
				pageIndexValue = value;
			}
		}

		public DkbmRenameDialog(DkbmForm dkbmForm, int pageIndex, string currentPageName)
		{
			InitializeComponent();
			this.dkbmForm = dkbmForm;
			this.pageIndex = pageIndex;
			textBox.Text = currentPageName;
			base.Text = Language.getInstance().getString("DKBM.RenameDialog.Title");
			label.Text = Language.getInstance().getString("DKBM.RenameDialog.Text");
			buttonOk.Text = Language.getInstance().getString("DKBM.RenameDialog.Button.Ok");
			buttonCancel.Text = Language.getInstance().getString("DKBM.RenameDialog.Button.Cancel");
		}

		private void InitializeComponent()
		{
			textBox = new System.Windows.Forms.TextBox();
			buttonOk = new System.Windows.Forms.Button();
			buttonCancel = new System.Windows.Forms.Button();
			label = new System.Windows.Forms.Label();
			SuspendLayout();
			textBox.Location = new System.Drawing.Point(15, 25);
			textBox.MaxLength = 50;
			textBox.Name = "textBox";
			textBox.Size = new System.Drawing.Size(229, 20);
			textBox.TabIndex = 0;
			textBox.TextChanged += new System.EventHandler(textBox_TextChanged);
			buttonOk.DialogResult = DialogResult.OK;
			buttonOk.Location = new System.Drawing.Point(88, 51);
			buttonOk.Name = "buttonOk";
			buttonOk.Size = new System.Drawing.Size(75, 23);
			buttonOk.TabIndex = 1;
			buttonOk.Text = "Ok";
			buttonOk.UseVisualStyleBackColor = true;
			buttonOk.Click += new System.EventHandler(buttonOk_Click);
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new System.Drawing.Point(169, 51);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Size = new System.Drawing.Size(75, 23);
			buttonCancel.TabIndex = 2;
			buttonCancel.Text = "Cancel";
			buttonCancel.UseVisualStyleBackColor = true;
			buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
			label.AutoSize = true;
			label.Location = new System.Drawing.Point(12, 9);
			label.Name = "label";
			label.Size = new System.Drawing.Size(114, 13);
			label.TabIndex = 3;
			label.Text = "Enter new page name:";
			AcceptButton = buttonOk;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = buttonCancel;
			ClientSize = new System.Drawing.Size(256, 86);
			Controls.Add(label);
			Controls.Add(buttonCancel);
			Controls.Add(buttonOk);
			Controls.Add(textBox);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "DkbmRenameDialog";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			base.Text = "DkbmRenameDialog";
			base.FormClosing += new System.Windows.Forms.FormClosingEventHandler(onFormClosing);
			ResumeLayout(false);
			PerformLayout();
		}

		private void onFormClosing(object sender, FormClosingEventArgs e)
		{
			// Runs on every close, by either button or the title bar, so the owning form always
			// hears of it; DialogResult tells OK from Cancel.
			dkbmForm.onRenameDialogEnd(this);
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void textBox_TextChanged(object sender, EventArgs e)
		{
			// A name made only of spaces also turns OK off.
			buttonOk.Enabled = textBox.Text.Trim().Length > 0;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
