/*
 * A fixed-size modal dialog for editing a DigitalClockSettings object. The caller copies values
 * into the controls with SetSettings, shows the dialog, and, when it returns OK, copies them back
 * with GetSettings. The docklet keeps one instance and reuses it for each Configure request. The
 * hour and minute parts come from drop-down lists, and the label format is free text.
 */
#region Using Directives

using System;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace DigitalClockDocklet
{
	public class Configure : System.Windows.Forms.Form
	{
		const string msdnlink = "http://msdn.microsoft.com/library/default.asp?url=/library/en-us/cpref/html/frlrfsystemglobalizationdatetimeformatinfoclasstopic.asp";
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.ComboBox cboHour;
		private System.Windows.Forms.ComboBox cboMinute;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox chkIncludeSeparator;
		private System.Windows.Forms.TextBox txtLabelFormat;
		private System.Windows.Forms.ColorDialog colorDialog1;
		private System.ComponentModel.Container components = null;
		
		public Configure()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on explicit disposal, not when called from a finalizer.
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
			this.txtLabelFormat = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.cboHour = new System.Windows.Forms.ComboBox();
			this.cboMinute = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.chkIncludeSeparator = new System.Windows.Forms.CheckBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtLabelFormat
			// 
			this.txtLabelFormat.Location = new System.Drawing.Point(8, 18);
			this.txtLabelFormat.Name = "txtLabelFormat";
			this.txtLabelFormat.Size = new System.Drawing.Size(240, 20);
			this.txtLabelFormat.TabIndex = 0;
			this.txtLabelFormat.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(56, 200);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// cboHour
			// 
			this.cboHour.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboHour.Items.AddRange(new object[] {
														 "",
														 "HH",
														 "H",
														 "hh",
														 "h"});
			this.cboHour.Location = new System.Drawing.Point(96, 24);
			this.cboHour.Name = "cboHour";
			this.cboHour.Size = new System.Drawing.Size(56, 21);
			this.cboHour.TabIndex = 2;
			// 
			// cboMinute
			// 
			this.cboMinute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboMinute.Items.AddRange(new object[] {
														   "",
														   "mm",
														   "m"});
			this.cboMinute.Location = new System.Drawing.Point(96, 48);
			this.cboMinute.Name = "cboMinute";
			this.cboMinute.Size = new System.Drawing.Size(56, 21);
			this.cboMinute.TabIndex = 3;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(52, 51);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(38, 16);
			this.label1.TabIndex = 4;
			this.label1.Text = "Minute";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(61, 28);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(29, 16);
			this.label2.TabIndex = 5;
			this.label2.Text = "Hour";
			// 
			// chkIncludeSeparator
			// 
			this.chkIncludeSeparator.Location = new System.Drawing.Point(24, 80);
			this.chkIncludeSeparator.Name = "chkIncludeSeparator";
			this.chkIncludeSeparator.Size = new System.Drawing.Size(192, 24);
			this.chkIncludeSeparator.TabIndex = 8;
			this.chkIncludeSeparator.Text = "Include Hour / Minute Separator";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(152, 200);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new System.Drawing.Point(8, 40);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(93, 16);
			this.linkLabel1.TabIndex = 10;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Format Specifiers";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.txtLabelFormat);
			this.groupBox1.Controls.Add(this.linkLabel1);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(8, 128);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(264, 64);
			this.groupBox1.TabIndex = 11;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Label Format";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.chkIncludeSeparator);
			this.groupBox2.Controls.Add(this.cboHour);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.cboMinute);
			this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox2.Location = new System.Drawing.Point(8, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(264, 112);
			this.groupBox2.TabIndex = 12;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Time Format";
			// 
			// Configure
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(278, 229);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Configure";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Configure Time Formats";
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

        public void SetSettings(DigitalClockSettings dcs)
        {
            // The hour and minute lists include an empty entry, so an empty stored format matches
            // a selectable item.
            cboHour.Text = dcs.HourFormat;
            cboMinute.Text = dcs.MinuteFormat;
            chkIncludeSeparator.Checked = dcs.IncludeTimeSeparator;
            txtLabelFormat.Text = dcs.LabelFormat;
        }

        public void GetSettings(DigitalClockSettings dcs)
        {
            // Writes into the caller's object in place, so it is meant to follow a ShowDialog call
            // that returned OK.
            dcs.HourFormat = cboHour.Text;
            dcs.MinuteFormat = cboMinute.Text;
            dcs.IncludeTimeSeparator = chkIncludeSeparator.Checked;
            dcs.LabelFormat = txtLabelFormat.Text;
        }
		#region Event Handlers

		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			Process.Start("iexplore", msdnlink);
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult on a modal form closes it, and this value becomes what
			// ShowDialog returns.
			DialogResult = DialogResult.OK;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		#endregion
    }

}
