/*
 * Settings form that copies a given Options into its controls and then localizes itself. On OK it
 * copies the controls into its own new Options object and sets DialogResult to OK; Cancel only
 * sets DialogResult. The caller reads the Options property after OK, and the object passed in is
 * never changed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PocketPachisi.locale;

namespace PocketPachisi
{
	public class OptionsDlg : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The index lines up with the cbLanguage items (Esperanto, Russian, English); reordering
		/// one list without the other maps each row to the wrong code.
		/// </summary>
		private readonly string[] languages = new string[] { "eo", "ru", "en" };
		private readonly string[] difficulties = new string[] { "easy", "medium", "hard" };

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem miOK;
		private System.Windows.Forms.MenuItem miCancel;
		private System.Windows.Forms.Label lLanguage;
		private System.Windows.Forms.ComboBox cbLanguage;
		private System.Windows.Forms.CheckBox cbAnimateDices;
		private System.Windows.Forms.CheckBox cbAutoNextTurn;

		private Options options = new Options();
		
		public OptionsDlg(Options o, locale.Locale locale)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must follow InitializeComponent, which creates the controls and fills the combo box.
			MyInitializeComponents(o);
			
			locale.LocalizeForm(this);
		}

		private void MyInitializeComponents(Options o) 
		{
			// An unknown or null language makes IndexOf return -1, and Math.Max turns that into 0,
			// the Esperanto row.
			cbLanguage.SelectedIndex = Math.Max(0, Array.IndexOf(languages, o.Language));
			cbAnimateDices.Checked = o.AnimateDices;
			cbAutoNextTurn.Checked = o.AutoNextTurn;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        
		private void miOK_Click(object sender, System.EventArgs e)
		{
			// Maps the chosen row back to its code through the languages array.
			options.Language = languages[cbLanguage.SelectedIndex];
			options.AnimateDices = cbAnimateDices.Checked;
			options.AutoNextTurn = cbAutoNextTurn.Checked;

			// Setting DialogResult closes a form shown with ShowDialog.
			this.DialogResult = DialogResult.OK;
		}

		private void miCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void InitializeComponent() {
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.miOK = new System.Windows.Forms.MenuItem();
			this.miCancel = new System.Windows.Forms.MenuItem();
			this.lLanguage = new System.Windows.Forms.Label();
			this.cbLanguage = new System.Windows.Forms.ComboBox();
			this.cbAnimateDices = new System.Windows.Forms.CheckBox();
			this.cbAutoNextTurn = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.miOK);
			this.mainMenu1.MenuItems.Add(this.miCancel);
			// 
			// miOK
			// 
			this.miOK.Text = "OK";
			this.miOK.Click += new System.EventHandler(this.miOK_Click);
			// 
			// miCancel
			// 
			this.miCancel.Text = "Cancel";
			this.miCancel.Click += new System.EventHandler(this.miCancel_Click);
			this.lLanguage.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
			this.lLanguage.Font = new System.Drawing.Font("Tahoma", 9f, FontStyle.Bold);
			this.lLanguage.Location = new System.Drawing.Point(3, 7);
			this.lLanguage.Name = "lLanguage";
			this.lLanguage.Size = new System.Drawing.Size(234, 20);
			this.lLanguage.Tag = "LANGUAGE";
			this.lLanguage.Text = "Language";
			this.cbLanguage.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
			this.cbLanguage.Items.Add("Esperanto");
			this.cbLanguage.Items.Add("Русский");
			this.cbLanguage.Items.Add("English");
			this.cbLanguage.Location = new System.Drawing.Point(3, 30);
			this.cbLanguage.Name = "cbLanguage";
			this.cbLanguage.Size = new System.Drawing.Size(234, 22);
			this.cbLanguage.TabIndex = 1;
			this.cbAnimateDices.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
			this.cbAnimateDices.Location = new System.Drawing.Point(3, 58);
			this.cbAnimateDices.Name = "cbAnimateDices";
			this.cbAnimateDices.Size = new System.Drawing.Size(234, 20);
			this.cbAnimateDices.TabIndex = 2;
			this.cbAnimateDices.Tag = "ANIMATE_DICES";
			this.cbAnimateDices.Text = "Animate dices";
			this.cbAutoNextTurn.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
			this.cbAutoNextTurn.Location = new System.Drawing.Point(3, 84);
			this.cbAutoNextTurn.Name = "cbAutoNextTurn";
			this.cbAutoNextTurn.Size = new System.Drawing.Size(234, 20);
			this.cbAutoNextTurn.TabIndex = 3;
			this.cbAutoNextTurn.Tag = "AUTO_NEXT_TURN";
			this.cbAutoNextTurn.Text = "Auto next turn";
			this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.cbAutoNextTurn);
			this.Controls.Add(this.cbAnimateDices);
			this.Controls.Add(this.cbLanguage);
			this.Controls.Add(this.lLanguage);
			this.Menu = this.mainMenu1;
			this.Name = "OptionsDlg";
			this.Text = "Options";
			this.ResumeLayout(false);
		}

        public Options Options
        {
            get { return options; }
        }
	}
}
