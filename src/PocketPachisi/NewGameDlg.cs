/*
 * Builds the new-game dialog: the checked colour's radio button marks the one human player, a
 * combo box picks the type of the other three colours, and a check box turns on the three-doublets
 * penalty. The constructor fills the combo box from the locale, preselects an item and localizes
 * the form. The two menu items end the dialog with OK or Cancel. The two read-only properties turn
 * the controls' current state into game settings.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ParcheesiGame;

namespace PocketPachisi
{
	public class NewGameDlg : System.Windows.Forms.Form
	{
		// Follows the order of the combo box items: EASY, NORMAL, ADVANCED, ALLHUMANS.
		private readonly PlayerType[] opponents = new PlayerType[] {
			PlayerType.COMPUTER_EASY, PlayerType.COMPUTER_NORMAL, PlayerType.COMPUTER_ADVANCED, PlayerType.HUMAN };

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem miStart;
		private System.Windows.Forms.MenuItem miContinueGame;
		private System.Windows.Forms.Label lSelectPlayers;
		private System.Windows.Forms.RadioButton rbRed;
		private System.Windows.Forms.RadioButton rbYellow;
		private System.Windows.Forms.RadioButton rbBlue;
		private System.Windows.Forms.RadioButton rbGreen;
		private System.Windows.Forms.Label lPlayersList;
		private System.Windows.Forms.ComboBox cbPlayers;
		private System.Windows.Forms.CheckBox cbThreeDoublesPenalty;

		public NewGameDlg(locale.Locale locale)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The items go in the same order as opponents, so SelectedIndex indexes that array
			// directly. Adding, removing or reordering an item on one side only gives wrong types
			// or an out-of-range index.
			cbPlayers.Items.Add(locale["EASY"]);
			cbPlayers.Items.Add(locale["NORMAL"]);
			cbPlayers.Items.Add(locale["ADVANCED"]);
			cbPlayers.Items.Add(locale["ALLHUMANS"]);
			// Index 1 (NORMAL) is preselected, so SelectedTypes has a valid index from the start;
			// an index of -1 would throw there.
			cbPlayers.SelectedIndex = 1;

			locale.LocalizeForm(this);
		}

		private void miStart_Click(object sender, System.EventArgs e)
		{
			// On a modal form, setting DialogResult closes it and makes ShowDialog return this
			// value.
			this.DialogResult = DialogResult.OK;
		}

		private void miContinueGame_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void InitializeComponent() {
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.miStart = new System.Windows.Forms.MenuItem();
			this.miContinueGame = new System.Windows.Forms.MenuItem();
			this.lSelectPlayers = new System.Windows.Forms.Label();
			this.rbRed = new System.Windows.Forms.RadioButton();
			this.rbYellow = new System.Windows.Forms.RadioButton();
			this.rbBlue = new System.Windows.Forms.RadioButton();
			this.rbGreen = new System.Windows.Forms.RadioButton();
			this.lPlayersList = new System.Windows.Forms.Label();
			this.cbPlayers = new System.Windows.Forms.ComboBox();
			this.cbThreeDoublesPenalty = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.miStart);
			this.mainMenu1.MenuItems.Add(this.miContinueGame);
			// 
			// miStart
			// 
			this.miStart.Text = "Start";
			this.miStart.Click += new System.EventHandler(this.miStart_Click);
			// 
			// miContinueGame
			// 
			this.miContinueGame.Text = "Continue game";
			this.miContinueGame.Click += new System.EventHandler(this.miContinueGame_Click);
			this.lSelectPlayers.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
			this.lSelectPlayers.Location = new System.Drawing.Point(3, 7);
			this.lSelectPlayers.Name = "lSelectPlayers";
			this.lSelectPlayers.Size = new System.Drawing.Size(234, 34);
			this.lSelectPlayers.Tag = "SELECT_PLAYERS";
			this.lSelectPlayers.Text = "Select players and their color, after that press Start";
			this.rbRed.Checked = true;
			this.rbRed.Location = new System.Drawing.Point(3, 45);
			this.rbRed.Name = "rbRed";
			this.rbRed.Size = new System.Drawing.Size(110, 20);
			this.rbRed.TabIndex = 1;
			this.rbRed.Tag = "RED";
			this.rbRed.Text = "Red";
			this.rbYellow.Location = new System.Drawing.Point(120, 45);
			this.rbYellow.Name = "rbYellow";
			this.rbYellow.Size = new System.Drawing.Size(110, 20);
			this.rbYellow.TabIndex = 2;
			this.rbYellow.Tag = "YELLOW";
			this.rbYellow.Text = "Yellow";
			this.rbBlue.Location = new System.Drawing.Point(120, 71);
			this.rbBlue.Name = "rbBlue";
			this.rbBlue.Size = new System.Drawing.Size(110, 20);
			this.rbBlue.TabIndex = 3;
			this.rbBlue.Tag = "BLUE";
			this.rbBlue.Text = "Blue";
			this.rbGreen.Location = new System.Drawing.Point(3, 71);
			this.rbGreen.Name = "rbGreen";
			this.rbGreen.Size = new System.Drawing.Size(110, 20);
			this.rbGreen.TabIndex = 4;
			this.rbGreen.Tag = "GREEN";
			this.rbGreen.Text = "Green";
			this.lPlayersList.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
			this.lPlayersList.Font = new System.Drawing.Font("Tahoma", 9f, FontStyle.Bold);
			this.lPlayersList.Location = new System.Drawing.Point(3, 99);
			this.lPlayersList.Name = "lPlayersList";
			this.lPlayersList.Size = new System.Drawing.Size(234, 20);
			this.lPlayersList.Tag = "PLAYERS_LIST";
			this.lPlayersList.Text = "Players list";
			this.cbPlayers.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
			this.cbPlayers.Location = new System.Drawing.Point(3, 122);
			this.cbPlayers.Name = "cbPlayers";
			this.cbPlayers.Size = new System.Drawing.Size(234, 22);
			this.cbPlayers.TabIndex = 5;
			this.cbThreeDoublesPenalty.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
			this.cbThreeDoublesPenalty.Location = new System.Drawing.Point(3, 150);
			this.cbThreeDoublesPenalty.Name = "cbThreeDoublesPenalty";
			this.cbThreeDoublesPenalty.Size = new System.Drawing.Size(234, 20);
			this.cbThreeDoublesPenalty.TabIndex = 6;
			this.cbThreeDoublesPenalty.Tag = "THREE_DOUBLES_PENALTY";
			this.cbThreeDoublesPenalty.Text = "Three doubles penalty";
			this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.cbThreeDoublesPenalty);
			this.Controls.Add(this.cbPlayers);
			this.Controls.Add(this.lPlayersList);
			this.Controls.Add(this.rbGreen);
			this.Controls.Add(this.rbBlue);
			this.Controls.Add(this.rbYellow);
			this.Controls.Add(this.rbRed);
			this.Controls.Add(this.lSelectPlayers);
			this.Menu = this.mainMenu1;
			this.Name = "NewGameDlg";
			this.Text = "New game";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// False until the check box is ticked, since InitializeComponent never sets Checked.
		/// </summary>
		public bool PenaltyFor3Doublets
		{
			get { return cbThreeDoublesPenalty.Checked; }
		}

		/// <summary>
		/// The chosen colour is HUMAN; the other three take the type chosen in the combo box.
		/// </summary>
		public Dictionary<PlayerColor, PlayerType> SelectedTypes
		{
			get
			{
				// Indexed by the PlayerColor values RED, YELLOW, BLUE, GREEN.
				RadioButton[] colors = new RadioButton[] { rbRed, rbYellow, rbBlue, rbGreen };
				// A new dictionary is built on each read, so changing it does not touch the
				// dialog.
				Dictionary<PlayerColor, PlayerType> types = new Dictionary<PlayerColor, PlayerType>();
				// Example: with rbBlue checked and index 0, Blue maps to HUMAN and Red, Yellow and
				// Green to COMPUTER_EASY. With index 3 (HUMAN), all four are HUMAN whichever
				// button is checked.
				for (int i = 0; i < colors.Length; i++)
				{
					types[(PlayerColor)i] = colors[i].Checked ? PlayerType.HUMAN : opponents[cbPlayers.SelectedIndex];
				}
				return types;
			}
		}
	}
}
