// Stand-in for the maker's separate forms library, which can't be had: a dialog that shows a text
// read-only and scrollable, and closes from an OK menu item.
using System.Text;
using System.Windows.Forms;

namespace PocketLib.Forms
{
	public class LogDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem miOK;
		private System.Windows.Forms.TextBox tbLog;

		public LogDlg(StringBuilder log)
		{
			InitializeComponent();
			this.tbLog.Text = log.ToString();
		}

		private void miOK_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.miOK = new System.Windows.Forms.MenuItem();
			this.tbLog = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.miOK);
			// 
			// miOK
			// 
			this.miOK.Text = "OK";
			this.miOK.Click += new System.EventHandler(this.miOK_Click);
			// 
			// tbLog
			// 
			this.tbLog.Dock = DockStyle.Fill;
			this.tbLog.Multiline = true;
			this.tbLog.Name = "tbLog";
			this.tbLog.ReadOnly = true;
			this.tbLog.ScrollBars = ScrollBars.Both;
			// 
			// LogDlg
			// 
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.tbLog);
			this.Menu = this.mainMenu1;
			this.Name = "LogDlg";
			this.Text = "Log";
			this.ResumeLayout(false);
		}
	}
}
