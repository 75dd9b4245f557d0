// Stand-in for the maker's separate forms library, which can't be had: a plain About dialog that
// shows the program's title and version and closes from an OK menu item.
using System.Drawing;
using System.Windows.Forms;

namespace PocketLib.Forms
{
	public class AboutDlgQVGA : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem miOK;
		private System.Windows.Forms.Label lTitle;
		private System.Windows.Forms.Label lVersion;

		public AboutDlgQVGA(string title, string version)
		{
			InitializeComponent();
			this.Text = title;
			this.lTitle.Text = title;
			this.lVersion.Text = version;
		}

		private void miOK_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.miOK = new System.Windows.Forms.MenuItem();
			this.lTitle = new System.Windows.Forms.Label();
			this.lVersion = new System.Windows.Forms.Label();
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
			// lTitle
			// 
			this.lTitle.Font = new System.Drawing.Font("Tahoma", 12f, FontStyle.Bold);
			this.lTitle.Location = new System.Drawing.Point(3, 7);
			this.lTitle.Name = "lTitle";
			this.lTitle.Size = new System.Drawing.Size(234, 24);
			// 
			// lVersion
			// 
			this.lVersion.Location = new System.Drawing.Point(3, 35);
			this.lVersion.Name = "lVersion";
			this.lVersion.Size = new System.Drawing.Size(234, 20);
			// 
			// AboutDlgQVGA
			// 
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.lVersion);
			this.Controls.Add(this.lTitle);
			this.Menu = this.mainMenu1;
			this.Name = "AboutDlgQVGA";
			this.ResumeLayout(false);
		}
	}
}
