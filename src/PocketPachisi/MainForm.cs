using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using PocketLib.Forms;
using PocketPachisi.locale;
using ParcheesiGame;

namespace PocketPachisi {
	public class MainForm : System.Windows.Forms.Form {
		//registry key to store saved game
		private const string SAVE_KEY = @"Software\ZenbeRo\PocketPachisi";
		//registry value to store saved game
		private const string SAVE_VALUE = "SavedGame";
		//board size in pixels
		private const int TABLE_SIZE = 240;
		//board cell size in pixels
		private const int BOARDCELL_SIZE = 10;
		//pawn size
		private const int PAWN_SIZE = 9;
		//selected pawn size
		private const int PAWN_S_SIZE = 11;
		//token size on national flags
		private const int TOKEN_W = 15;
		private const int TOKEN_H = 24;
		//big pawn size on national flags
		private const int PAWN_INFO_BIG_SIZE_W = 17;
		private const int PAWN_INFO_BIG_SIZE_H = 28;
		//dice image top
		private const int DICE_Y = 260;
		//dice size
		private const int DICE_W = 30;
		private const int DICE_H = 34;
		//lot numbers draw rectangle left-top coordinate
		private const int LOT_DICES_X0 = 90;
		private const int LOT_DICES_Y0 = 241;
		//lot number size in the image file
		private const int LOT_DICE_W = 18;
		private const int LOT_DICE_H = 18;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem miMenu;
		private System.Windows.Forms.MenuItem miNewGame;
		private System.Windows.Forms.MenuItem miSeparator2;
		private System.Windows.Forms.MenuItem miExit;
		private System.Windows.Forms.MenuItem miAbout;
		private System.Windows.Forms.MenuItem miSeparator1;
		private System.Windows.Forms.MenuItem miOptions;
		private System.Windows.Forms.MenuItem miUndo;
		private System.Windows.Forms.MenuItem miLog;
		//stream that contains board image
		private Stream tableStream;
		//bitmap that contains board image
		private Bitmap tableBitmap;
		//memory image of the object to repaint efficiently
		private Bitmap imgMemory;
		//device context for memory bitmap
		private Graphics gImg;
		//device context for physical graphical card
		private Graphics gPhys;
		//client area of the form, minus menu and title bars
		private Rectangle tableRect;
		//first dice rectangle in client coordinates
		private Rectangle dice1Rect;
		//second dice rectangle in client coordinates
		private Rectangle dice2Rect;
		//rectangle of selected yellow pawn at home position
		//in the source bitmap
		private Rectangle selectedYellowHomeRectangle;
		//rectangle of selected green pawn at home position
		//in the source bitmap
		private Rectangle selectedGreenHomeRectangle;
		//rectangle of highlighted pawn that can be moved on board
		//in the source bitmap
		private Rectangle availableMovePawnRectangle;
		//rectangle of the horizontal selector on board
		//in the source bitmap
		private Rectangle hSelectorRectangle;
		//rectangle of the vertical selector on board
		//in the source bitmap
		private Rectangle vSelectorRectangle;
		//rectangle of the info area, which indicates current player turn
		//in the source bitmap
		private Rectangle infoRectangle;
		//rectangle of an mini-image of NEXT button on the source bitmap
		private Rectangle infoButtonRectangle;
		//rectangle of an inactive next button on the source bitmap
		private Rectangle buttonDisabledRectangle;
		//rectangle of an active next button on the source bitmap
		private Rectangle buttonEnabledRectangle;
		//rectangle of a +10 bonus rocket on the source bitmap
		private Rectangle bonus10Rectangle;
		//rectangle of a +20 bonus rocket on the source bitmap
		private Rectangle bonus20Rectangle;
		//map containing player color ant it's pawn rectangle
		//in source bitmap
		private Dictionary<PlayerColor,Rectangle> pawnRectangles = new Dictionary<PlayerColor,Rectangle>();
		//map contining player color and it's selected pawn rectangle
		//in the source bitmap
		private Dictionary<PlayerColor,Rectangle> selectedPawnRectangles = new Dictionary<PlayerColor,Rectangle>();
		//map contining player color and it's pawn rectangle in big size
		//in the source bitmap
		private Dictionary<PlayerColor,Rectangle> bigInfoPawnRectangles = new Dictionary<PlayerColor,Rectangle>();
		//map contining player color and it's selected pawn rectangle in big size
		//in the source bitmap
		private Dictionary<PlayerColor,Rectangle> bigInfoSelectedPawnRectangles = new Dictionary<PlayerColor,Rectangle>();
		//map containing player color and it's home (nation flag) coordinates
		//in board coordinates
		private Dictionary<PlayerColor,XY> playerHomeCoords = new Dictionary<PlayerColor,XY>();
		//map containing player color and it's disabled nation flag rectangle
		//in the source bitmap
		private Dictionary<PlayerColor,Rectangle> playerDisabledRectangles = new Dictionary<PlayerColor,Rectangle>();
		//map containing player color and it's disabled nation flag with mini pawn rectangle
		//in the source bitmap
		private Dictionary<PlayerColor,Rectangle> computerDisabledRectangles = new Dictionary<PlayerColor,Rectangle>();
		//map containing player color and it's active nation flag rectangle
		//in the source bitmap
		private Dictionary<PlayerColor,Rectangle> playerRectangles = new Dictionary<PlayerColor,Rectangle>();
		//map containing player color and it's active nation flag with mini pawn rectangle
		//in the source bitmap
		private Dictionary<PlayerColor,Rectangle> computerRectangles = new Dictionary<PlayerColor,Rectangle>();
		//map containing player color and it's lots rectangle coordinates
		//in board coordinates
		private Dictionary<PlayerColor,XY> lotsCoords = new Dictionary<PlayerColor,XY>();
		//map containing player color and it's background color
		//in RGB colors
		private Dictionary<PlayerColor,Color> playerBackgroundColor = new Dictionary<PlayerColor,Color>();
		//center area of the board containing lots in board coordinate system
		private Rectangle centerRectangle = new Rectangle(80, 80, 80, 80);
		//background color of the application
		private readonly Color BACK_COLOR = Color.FromArgb(0x39, 0xB5, 0x4A);
		//board area in the board bitmap image in pixels
		private readonly Rectangle TABLE_RECT = new Rectangle(0, 0, TABLE_SIZE, TABLE_SIZE);
		//normal board cell source rectangle in the bitmap image
		private readonly Rectangle NORMAL_CELL_RECT = new Rectangle(36, 240, 9, 9);
		//tower board cell source rectangle in the bitmap image
		private readonly Rectangle TOWER_CELL_RECT = new Rectangle(45, 240, 9, 9);
		//transparent color attribute for margenta color in the bitmap image
		private readonly System.Drawing.Imaging.ImageAttributes margentaTransparent = new System.Drawing.Imaging.ImageAttributes();
		//transparent color attribute for white color in the bitmap image
		private readonly System.Drawing.Imaging.ImageAttributes whiteTransparent = new System.Drawing.Imaging.ImageAttributes();
		private MenuItem miQuickGame;
		private Game game; //current game instance
		private locale.Locale locale; //currently selected locale
		private Options options; //current application options
		//log of game undo actions
		private Stack<byte[]> undoLog = new Stack<byte[]>();

		public MainForm() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Must precede InitializeGame and the first paint, because tableBitmap is needed by
			// every draw routine.
			MyInitializeComponent();
			// The log item is taken out of the menu at startup, so miLog_Click is unreachable
			// through the menu unless this line is removed.
			miMenu.MenuItems.Remove(miLog);
			// Options must be loaded before InitializeGame, since LoadAndInitializeGame calls
			// ApplyOptions, which reads options.AutoNextTurn.
			LoadOptions();
			InitializeGame();
			ApplyOptions();
			// ApplyLanguage sets locale, which event handlers such as game_OnPlayerFinished and
			// miNewGame_Click read; it has to run before any of them fire.
			ApplyLanguage();
			onInvalidate = new InvalidateDelegate(this.OnInvalidate);
		}

		//clean up any resources being used
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent() {
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.miMenu = new System.Windows.Forms.MenuItem();
			this.miLog = new System.Windows.Forms.MenuItem();
			this.miQuickGame = new System.Windows.Forms.MenuItem();
			this.miNewGame = new System.Windows.Forms.MenuItem();
			this.miSeparator1 = new System.Windows.Forms.MenuItem();
			this.miOptions = new System.Windows.Forms.MenuItem();
			this.miSeparator2 = new System.Windows.Forms.MenuItem();
			this.miAbout = new System.Windows.Forms.MenuItem();
			this.miExit = new System.Windows.Forms.MenuItem();
			this.miUndo = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			//
			// mainMenu
			//
			this.mainMenu.MenuItems.Add(this.miMenu);
			this.mainMenu.MenuItems.Add(this.miUndo);
			//
			// miMenu
			//
			this.miMenu.MenuItems.Add(this.miLog);
			this.miMenu.MenuItems.Add(this.miQuickGame);
			this.miMenu.MenuItems.Add(this.miNewGame);
			this.miMenu.MenuItems.Add(this.miSeparator1);
			this.miMenu.MenuItems.Add(this.miOptions);
			this.miMenu.MenuItems.Add(this.miSeparator2);
			this.miMenu.MenuItems.Add(this.miAbout);
			this.miMenu.MenuItems.Add(this.miExit);
			this.miMenu.Text = "Menu";
			//
			// miLog
			//
			this.miLog.Text = "Log";
			this.miLog.Click += new System.EventHandler(this.miLog_Click);
			//
			// miQuickGame
			//
			this.miQuickGame.Text = "Quick Game";
			this.miQuickGame.Click += new System.EventHandler(this.miQuickGame_Click);
			//
			// miNewGame
			//
			this.miNewGame.Text = "New Game";
			this.miNewGame.Click += new System.EventHandler(this.miNewGame_Click);
			//
			// miSeparator1
			//
			this.miSeparator1.Text = "-";
			//
			// miOptions
			//
			this.miOptions.Text = "Options";
			this.miOptions.Click += new System.EventHandler(this.miOptions_Click);
			//
			// miSeparator2
			//
			this.miSeparator2.Text = "-";
			//
			// miAbout
			//
			this.miAbout.Text = "About";
			this.miAbout.Click += new System.EventHandler(this.miAbout_Click);
			//
			// miExit
			//
			this.miExit.Text = "Exit";
			this.miExit.Click += new System.EventHandler(this.miExit_Click);
			//
			// miUndo
			//
			this.miUndo.Enabled = false;
			this.miUndo.Text = "Undo";
			this.miUndo.Click += new System.EventHandler(this.miUndo_Click);
			//
			// MainForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Menu = this.mainMenu;
			this.Name = "MainForm";
			this.Text = "Pocket Pachisi";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			this.ResumeLayout(false);
		}
		#endregion

		//initialize transparent colors and load bitmap resource
		private void MyInitializeComponent() {
			this.margentaTransparent.SetColorKey(Color.Magenta, Color.Magenta);
			this.whiteTransparent.SetColorKey(Color.White, Color.White);
			this.tableStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PocketPachisi.images.table.png");
			this.tableBitmap = new Bitmap(tableStream);
		}

		//initialize rectangles
		private void InitializeConstants() {
			// The board is always drawn at the client origin at its bitmap size, so board
			// coordinates equal client coordinates.
			tableRect = new Rectangle(0, 0, TABLE_RECT.Width, TABLE_RECT.Height);
			//if landscape mode then dices are hidden, no need to calculate their locations
			if (Width <= Height) {
				// Dice are anchored to the form's bottom-right corner: with the designer size of
				// 240 the first dice starts at x 172 and the second at 206, two pixels above the
				// bottom edge.
				dice1Rect = new Rectangle(this.Width - 68, this.Height - DICE_H - 2, DICE_W, DICE_H);
				dice2Rect = new Rectangle(this.Width - DICE_W - 4, this.Height - DICE_H - 2, DICE_W, DICE_H);
			}

			//initialize normal pawns 
			pawnRectangles[PlayerColor.RED] = new Rectangle(0, TABLE_SIZE, PAWN_SIZE, PAWN_SIZE);
			pawnRectangles[PlayerColor.GREEN] = new Rectangle(PAWN_SIZE, TABLE_SIZE, PAWN_SIZE, PAWN_SIZE);
			pawnRectangles[PlayerColor.BLUE] = new Rectangle(18, TABLE_SIZE, PAWN_SIZE, PAWN_SIZE);
			pawnRectangles[PlayerColor.YELLOW] = new Rectangle(27, TABLE_SIZE, PAWN_SIZE, PAWN_SIZE);

			availableMovePawnRectangle = new Rectangle(54, TABLE_SIZE, PAWN_SIZE, PAWN_SIZE);
			hSelectorRectangle = new Rectangle(63, TABLE_SIZE, PAWN_SIZE, PAWN_SIZE);
			vSelectorRectangle = new Rectangle(72, TABLE_SIZE, PAWN_SIZE, PAWN_SIZE);

			//initialize selected pawns
			selectedPawnRectangles[PlayerColor.RED] = new Rectangle(0, 249, PAWN_S_SIZE, PAWN_S_SIZE);
			selectedPawnRectangles[PlayerColor.GREEN] = new Rectangle(11, 249, PAWN_S_SIZE, PAWN_S_SIZE);
			selectedPawnRectangles[PlayerColor.BLUE] = new Rectangle(22, 249, PAWN_S_SIZE, PAWN_S_SIZE);
			selectedPawnRectangles[PlayerColor.YELLOW] = new Rectangle(33, 249, PAWN_S_SIZE, PAWN_S_SIZE);

			//initialize selected home pawns
			selectedYellowHomeRectangle = new Rectangle(44, 249, PAWN_S_SIZE, PAWN_S_SIZE);
			selectedGreenHomeRectangle = new Rectangle(55, 249, PAWN_S_SIZE, PAWN_S_SIZE);

			//initialize information area rectangles
			infoRectangle = new Rectangle(0, 328, 170, PAWN_INFO_BIG_SIZE_H);
			infoButtonRectangle = new Rectangle(93, TABLE_SIZE, 55, PAWN_INFO_BIG_SIZE_H);
			buttonDisabledRectangle = new Rectangle(0, 356, infoButtonRectangle.Width, infoButtonRectangle.Height);
			buttonEnabledRectangle = new Rectangle(57, buttonDisabledRectangle.Y, infoButtonRectangle.Width, infoButtonRectangle.Height);

			//board big size pawns
			bigInfoPawnRectangles[PlayerColor.RED] = new Rectangle(172, 328, PAWN_INFO_BIG_SIZE_W, PAWN_INFO_BIG_SIZE_H);
			bigInfoPawnRectangles[PlayerColor.GREEN] = new Rectangle(189, 328, PAWN_INFO_BIG_SIZE_W, PAWN_INFO_BIG_SIZE_H);
			bigInfoPawnRectangles[PlayerColor.BLUE] = new Rectangle(206, 328, PAWN_INFO_BIG_SIZE_W, PAWN_INFO_BIG_SIZE_H);
			bigInfoPawnRectangles[PlayerColor.YELLOW] = new Rectangle(223, 328, PAWN_INFO_BIG_SIZE_W, PAWN_INFO_BIG_SIZE_H);

			//selected board big size pawns
			bigInfoSelectedPawnRectangles[PlayerColor.RED] = new Rectangle(172, 356, PAWN_INFO_BIG_SIZE_W, PAWN_INFO_BIG_SIZE_H);
			bigInfoSelectedPawnRectangles[PlayerColor.GREEN] = new Rectangle(189, 356, PAWN_INFO_BIG_SIZE_W, PAWN_INFO_BIG_SIZE_H);
			bigInfoSelectedPawnRectangles[PlayerColor.BLUE] = new Rectangle(206, 356, PAWN_INFO_BIG_SIZE_W, PAWN_INFO_BIG_SIZE_H);
			bigInfoSelectedPawnRectangles[PlayerColor.YELLOW] = new Rectangle(223, 356, PAWN_INFO_BIG_SIZE_W, PAWN_INFO_BIG_SIZE_H);

			//bonus rectangles
			bonus10Rectangle = new Rectangle(219, 265, 14, 22);
			bonus20Rectangle = new Rectangle(219, 298, 14, 22);

			//nation flags disabled
			playerDisabledRectangles[PlayerColor.RED] = new Rectangle(0, 386, TOKEN_W, TOKEN_H);
			playerDisabledRectangles[PlayerColor.GREEN] = new Rectangle(15, 386, TOKEN_W, TOKEN_H);
			playerDisabledRectangles[PlayerColor.BLUE] = new Rectangle(30, 386, TOKEN_W, TOKEN_H);
			playerDisabledRectangles[PlayerColor.YELLOW] = new Rectangle(45, 386, TOKEN_W, TOKEN_H);
			computerDisabledRectangles[PlayerColor.RED] = new Rectangle(60, 386, TOKEN_W, TOKEN_H);
			computerDisabledRectangles[PlayerColor.GREEN] = new Rectangle(75, 386, TOKEN_W, TOKEN_H);
			computerDisabledRectangles[PlayerColor.BLUE] = new Rectangle(90, 386, TOKEN_W, TOKEN_H);
			computerDisabledRectangles[PlayerColor.YELLOW] = new Rectangle(105, 386, TOKEN_W, TOKEN_H);

			//nation flags active
			playerRectangles[PlayerColor.RED] = new Rectangle(120, 386, TOKEN_W, TOKEN_H);
			playerRectangles[PlayerColor.GREEN] = new Rectangle(135, 386, TOKEN_W, TOKEN_H);
			playerRectangles[PlayerColor.BLUE] = new Rectangle(150, 386, TOKEN_W, TOKEN_H);
			playerRectangles[PlayerColor.YELLOW] = new Rectangle(165, 386, TOKEN_W, TOKEN_H);
			computerRectangles[PlayerColor.RED] = new Rectangle(180, 386, TOKEN_W, TOKEN_H);
			computerRectangles[PlayerColor.GREEN] = new Rectangle(195, 386, TOKEN_W, TOKEN_H);
			computerRectangles[PlayerColor.BLUE] = new Rectangle(210, 386, TOKEN_W, TOKEN_H);
			computerRectangles[PlayerColor.YELLOW] = new Rectangle(225, 386, TOKEN_W, TOKEN_H);


			//lots home
			playerHomeCoords[PlayerColor.RED] = new XY(38, 33);
			playerHomeCoords[PlayerColor.GREEN] = new XY(38, 183);
			playerHomeCoords[PlayerColor.BLUE] = new XY(188, 183);
			playerHomeCoords[PlayerColor.YELLOW] = new XY(188, 33);

			//lots centers
			lotsCoords[PlayerColor.RED] = new XY(112, 84);
			lotsCoords[PlayerColor.GREEN] = new XY(84, 112);
			lotsCoords[PlayerColor.BLUE] = new XY(112, 138);
			lotsCoords[PlayerColor.YELLOW] = new XY(138, 112);

			//background colors
			playerBackgroundColor[PlayerColor.RED] = Color.FromArgb(0xF3, 0x6C, 0x4F);
			playerBackgroundColor[PlayerColor.GREEN] = Color.FromArgb(0xAC, 0xD4, 0x73);
			playerBackgroundColor[PlayerColor.BLUE] = Color.FromArgb(0x44, 0x8C, 0xCB);
			playerBackgroundColor[PlayerColor.YELLOW] = Color.FromArgb(0xFF, 0xF5, 0x68);
		}

		//create in-memory graphical device context
		private void InitializeGraphic() {
			// The previous buffer and its Graphics are disposed before they are replaced on each resize.
			if (gImg != null) {
				gImg.Dispose();
				imgMemory.Dispose();
				gPhys.Dispose();
			}
			imgMemory = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
			gImg = Graphics.FromImage(imgMemory);
			gPhys = this.CreateGraphics();
		}

		//initialize game, load saved game if exists
		private void InitializeGame() {
			// Any failure while reading or restoring the saved state, including an absent registry
			// key, ends up here and starts an empty game instead.
			try {
				LoadGame();
			} catch (Exception) {
				// A fresh Game gets listeners here, but NewGame is not called, so no turn starts
				// until the user picks a game from the menu.
				game = new Game(); //initialize new game
				InitializeGameListeners();
			}
		}

		//initializes logic event listeners from Game instance
		private void InitializeGameListeners() {
			game.OnTurnStart += new Game.TurnEventDelegate(game_OnTurnStart);
			game.OnTurnEnd += new Game.TurnEndEventDelegate(game_OnTurnEnd);
			game.OnDicesChanged += new Game.DicesChangedDelegate(game_OnDicesChanged);
			game.OnBonusChanged += new Game.GameEventDelegate(game_OnBonusChanged);
			game.OnBeforeMove += new Game.PawnMovedDelegate(game_OnBeforeMove);
			game.OnAfterMove += new Game.PawnMovedDelegate(game_OnPawnMoved);
			game.OnPlayerFinished += new Game.PlayerEventDelegate(game_OnPlayerFinished);
			game.OnGameEnd += new Game.GameEndEventDelegate(game_OnGameEnd);
			game.OnPenalty += new Game.PlayerEventDelegate(game_OnPenalty);
			game.OnDrawLots += new Game.GameEventDelegate(game_OnDrawLots);
		}

		//event invoked whenever lots are cast for the 
		//first time
		private void game_OnDrawLots() {
			Invalidate();
			Update();
			Application.DoEvents();
			if (!game.IsExit) {
				System.Threading.Thread.Sleep(500);
			}
		}

		//event invoked whenever game is ended
		private void game_OnGameEnd(bool showDialog) {
			if (showDialog) {
				MessageBox.Show(locale["GAME_OVER"]);
			}

			//create new game
			game = new Game();
			Invalidate();
			Update();

			// SaveGame swallows its own failures by deleting the stored value, so a bad save
			// leaves no stale state rather than crashing.
			SaveGame();
		}

		private bool game_OnPenalty(Player p) {
			Invalidate();
			Update();
			if (!game.IsExit) {
				System.Threading.Thread.Sleep(500);
			}
			return true;
		}

		//event invoked whenever player finishes
		private bool game_OnPlayerFinished(Player p) {
			if (MessageBox.Show(locale[p.Color.ToString()] + " " + locale["PLAYER_FINISHED"], game.Place + " " + locale["PLACE"], MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Yes) {
				return true;
			} else {
				return false;
			}
		}

		//disable background erasing and do all the work here
		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e) {
		}


		//draw all the table and perform background erasing
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {
			//draw background to erase previous graphic content
			gImg.Clear(BACK_COLOR);

			drawTable();
			drawInfoArea();
			drawPlayers();
			drawDicesAndBonus();
			drawAllPawns(game.AllPawns);
			drawAvailableMoves();

			//draw memory image
			e.Graphics.DrawImage(imgMemory, 0, 0);
		}

		//draw board portion of game client area
		private void drawTable() {
			gImg.DrawImage(tableBitmap, tableRect, TABLE_RECT, GraphicsUnit.Pixel);
		}

		//draw information area of current status and next-to-next turn buttons
		private void drawInfoArea() {
			gImg.DrawImage(tableBitmap, 0, TABLE_SIZE, infoRectangle, GraphicsUnit.Pixel);
			Rectangle r;
			if (game.CanProceedToNextTurn) {
				r = this.buttonEnabledRectangle;
			} else {
				r = this.buttonDisabledRectangle;
			}
			gImg.DrawImage(tableBitmap, this.infoButtonRectangle,
				r.X, r.Y, r.Width, r.Height, GraphicsUnit.Pixel, margentaTransparent);
		}

		//draw players rectangle in information area
		private void drawPlayers() {
			int i = 0;
			for (int k = 0; k < 4; k++) {
				PlayerColor color = (PlayerColor)k;
				Player p = game.Board[color];
				if (p.Type != PlayerType.NONE) {
					//draw lots
					if (p.Lot > 0) {
						XY lot = lotsCoords[p.Color];
						// Lot faces sit side by side in the bitmap starting at x 90; a lot of 3 is
						// taken from x 90 + 2*18 = 126.
						gImg.DrawImage(tableBitmap, new Rectangle(lot.X, lot.Y, LOT_DICE_W, LOT_DICE_H),
							LOT_DICES_X0 + (p.Lot - 1) * LOT_DICE_W, LOT_DICES_Y0, LOT_DICE_W, LOT_DICE_H,
							GraphicsUnit.Pixel, margentaTransparent);
					}
					// Before the first turn TurnPlayer is null and no player is highlighted.
					bool active = game.TurnPlayer != null ? color == game.TurnPlayer.Color : false;
					
					//draw big pawn
					if (!p.IsFinished) {
						Rectangle srcBigPawnRectangle = active ? bigInfoSelectedPawnRectangles[color] : bigInfoPawnRectangles[color];
						// Big pawns of unfinished players are packed left to right, 17 pixels
						// apart from x 2, so a finished player leaves no gap.
						gImg.DrawImage(tableBitmap, 2 + (i * PAWN_INFO_BIG_SIZE_W), TABLE_SIZE, srcBigPawnRectangle, GraphicsUnit.Pixel);
						i++;
					}

					//draw nation flag
					Rectangle srcRectangle;
					if (active) {
						srcRectangle = game.Board[color].IsHuman ? playerRectangles[color] : computerRectangles[color];
					} else {
						srcRectangle = game.Board[color].IsHuman ? playerDisabledRectangles[color] : computerDisabledRectangles[color];
					}

					XY homeCoords = playerHomeCoords[color];
					gImg.DrawImage(tableBitmap, homeCoords.X, homeCoords.Y, srcRectangle, GraphicsUnit.Pixel);

					//draw computer strategy indicator
					PlayerType pt = game.Board[color].Type;
					// The range test depends on the enum order of PlayerType, with computer levels
					// lying between COMPUTER_EASY and HUMAN.
					if (pt >= PlayerType.COMPUTER_EASY && pt < PlayerType.HUMAN) {
						// Easy computers get an outlined marker, advanced ones a filled marker,
						// and any other computer level gets no marker.
						if (pt == PlayerType.COMPUTER_EASY) {
							using (Pen pen = new Pen(active ? Color.White : playerBackgroundColor[color])) {
								gImg.DrawRectangle(pen, homeCoords.X + 3, homeCoords.Y + 3, 8, 6);
							}
						} else if (pt == PlayerType.COMPUTER_ADVANCED) {
							using (Brush brush = new SolidBrush(playerBackgroundColor[color])) {
								gImg.FillRectangle(brush, homeCoords.X + 3, homeCoords.Y + 3, 9, 6);
							}
						}
					}
				}
			}
		}

		//draw pawn's graphic representation by pawn's state
		private void drawPawn(Pawn pawn) {
			Rectangle srcRect;

			if (pawn.IsSelected) {
				// Yellow and green pawns at home use their own selected images instead of the
				// common selected image.
				if (pawn.Color == PlayerColor.YELLOW && pawn.BoardPosition == BoardPosition.HOME) {
					srcRect = selectedYellowHomeRectangle;
				} else if (pawn.Color == PlayerColor.GREEN && pawn.BoardPosition == BoardPosition.HOME) {
					srcRect = selectedGreenHomeRectangle;
				} else {
					srcRect = selectedPawnRectangles[pawn.Color];
				}
			} else {
				srcRect = pawnRectangles[pawn.Color];
			}

			Rectangle destRect;
			
			//draw pawn position
			//draw escaped pawn
			if (pawn.BoardPosition == BoardPosition.ESCAPE) {
				destRect = pawnEscapeRect(pawn.Index, pawn.Color, pawn.CellPosition, pawn.IsSelected);
			//draw finished pawn
			} else if (pawn.BoardPosition == BoardPosition.EXIT) {
				destRect = pawnExitRect(pawn.Index, pawn.Color);
			} else {
				destRect = pawnDestRect(pawn.Index, pawn.Color, pawn.BoardPosition, pawn.CellPosition, pawn.IsSelected);
			}

			drawPawn(srcRect, destRect);
		}

		//overload: draw actual pawn image
		private void drawPawn(Rectangle srcRect, Rectangle destRect) {
			gImg.DrawImage(tableBitmap, destRect, srcRect.X, srcRect.Y, srcRect.Width, srcRect.Height, GraphicsUnit.Pixel, margentaTransparent);
		}

		//return screen rectangle by board coordinate
		private Rectangle pawnRect(XY xy, bool selected) {
			if (selected) {
				// A selected pawn image is 11 pixels against 9 for a normal one, so it is shifted
				// up and left by one pixel to stay centred on the same cell.
				return new Rectangle(tableRect.X + xy.X - 1, TABLE_RECT.Y + xy.Y - 1, PAWN_S_SIZE, PAWN_S_SIZE);
			} else {
				return new Rectangle(tableRect.X + xy.X, TABLE_RECT.Y + xy.Y, PAWN_SIZE, PAWN_SIZE);
			}
		}

		//return deastnation rectangle by pawn to be drawn
		private Rectangle pawnDestRect(Pawn pawn, bool selected) {
			return pawnDestRect(pawn.Index, pawn.Color, pawn.BoardPosition, pawn.CellPosition, selected);
		}

		//returns destination rectangle by paramteres defined as function parameters
		private Rectangle pawnDestRect(int index, PlayerColor pawnColor, BoardPosition boardPosition, CellPosition position, bool selected) {
			XY xy;			
			//when pawn is at home
			if (boardPosition == BoardPosition.HOME) {
				xy = GraphicBoard.Home(pawnColor, index);
			//when pawn is on board	
			} else {
				xy = GraphicBoard.XY(index, position);
			}
			return pawnRect(xy, selected);
		}

		//return destination rectangle by a pawn that has escaped
		private Rectangle pawnEscapeRect(int index, PlayerColor pawnColor, CellPosition cellPosition, bool selected) {
			//get escape direction
			int[] escapeDirection = Board.EscapeDirections(pawnColor);
			//get pawn rectangle
			Rectangle destRect = pawnDestRect(escapeDirection[0], pawnColor, BoardPosition.BOARD, cellPosition, false);
			//calculate offset
			destRect.X -= index * escapeDirection[1] * BOARDCELL_SIZE;
			destRect.Y -= index * escapeDirection[2] * BOARDCELL_SIZE;

			return destRect;
		}

		//returns destination rectangle by a pawn that has exited the game successfully
		private Rectangle pawnExitRect(int index, PlayerColor pawnColor) {
			return pawnRect(GraphicBoard.Exit(pawnColor, index), false);
		}

		//draw list of pawns
		private void drawAllPawns(List<Pawn> pawns) {
			int i;
			for (i = 0; i < pawns.Count; i++) {
				Pawn p = pawns[i];
				//draw empty board cells
				if (p.BoardPosition == BoardPosition.BOARD) {
					this.drawPawn(Board.IsTower(p.Index) ? TOWER_CELL_RECT : NORMAL_CELL_RECT,
						pawnDestRect(p.Index, p.Color, BoardPosition.BOARD, CellPosition.MIDDLE, false));
				}
			}

			//draw pawns
			for (i = 0; i < pawns.Count; i++) {
				this.drawPawn(pawns[i]);
			}
		}

		//draw selector and movement indicator
		private void drawAvailableMoves() {
			if (game.TurnPlayer != null) {
				// Moves are shown only for the selected pawn; GetAvailableMoves receives null when
				// nothing is selected.
				Move[] moves = game.GetAvailableMoves(selectedPawn);
				if (moves != null && moves.Length > 0) {
					foreach (Move move in moves) {
						if (move.IsEscape) {
							int[] escapeDirection = Board.EscapeDirections(selectedPawn.Color);
							Rectangle pawnLeftRect = pawnDestRect(escapeDirection[0], game.TurnPlayer.Color, BoardPosition.BOARD, CellPosition.LEFT, false);
							Rectangle pawnRightRect = pawnDestRect(escapeDirection[0], game.TurnPlayer.Color, BoardPosition.BOARD, CellPosition.RIGHT, false);
							// If the left and right slots of a cell share an X the cell is laid
							// out vertically, so the vertical selector is used, otherwise the
							// horizontal one.
							Rectangle destRect = pawnLeftRect.X == pawnRightRect.X ? vSelectorRectangle : hSelectorRectangle;
							pawnLeftRect.X -= move.Index * escapeDirection[1] * BOARDCELL_SIZE;
							pawnLeftRect.Y -= move.Index * escapeDirection[2] * BOARDCELL_SIZE;
							gImg.DrawImage(tableBitmap, pawnLeftRect, destRect.X, destRect.Y, destRect.Width, destRect.Height, GraphicsUnit.Pixel, margentaTransparent);
						} else {
							//draw selector on the target board cell
							Rectangle pawnLeftRect = pawnDestRect(move.Index, game.TurnPlayer.Color, BoardPosition.BOARD, CellPosition.LEFT, false);
							Rectangle pawnRightRect = pawnDestRect(move.Index, game.TurnPlayer.Color, BoardPosition.BOARD, CellPosition.RIGHT, false);
							Rectangle destRect = pawnLeftRect.X == pawnRightRect.X ? vSelectorRectangle : hSelectorRectangle;
							gImg.DrawImage(tableBitmap, pawnLeftRect, destRect.X, destRect.Y, destRect.Width, destRect.Height, GraphicsUnit.Pixel, margentaTransparent);
						}
					}
				}
			}
		}

		//called when player turn starts
		private void game_OnTurnStart(Player p, bool manual) {
			// Undo history is per turn: snapshots from the previous turn are discarded so undo
			// cannot reach into another player's moves.
			undoLog.Clear();
			this.miUndo.Enabled = false;
			SaveGame();
			Invalidate();
			Update();
		}

		//called whenever single pawn gets moved before finishes move
		private void game_OnBeforeMove(Pawn p, Move move) {
			// Only human moves are snapshotted for undo; computer moves are persisted instead and
			// slowed down with a pause so they can be followed on screen.
			if (game.Board[p.Color].IsHuman) {
				// The snapshot is taken before the move is applied, so popping it returns the
				// board to the state the player saw when choosing.
				undoLog.Push(game.Save());
				this.miUndo.Enabled = true;
			} else {
				SaveGame();
				// Pauses are skipped once IsExit is set so the game thread can wind down promptly
				// during close or exit.
				if (!game.IsExit) {
					System.Threading.Thread.Sleep(500);
				}
			}
		}

		//called whenever single pawn gets moved with animation completion
		private void game_OnPawnMoved(Pawn p, Move move) {
			selectedPawn = null;
			Invalidate();
			Update();
		}

		//called wheneve player turn ends
		private void game_OnTurnEnd(Player p, bool manual, bool noMoves) {
			SaveGame();
			selectedPawn = null;
			Invalidate();
			Update();
			// When the turn ended on its own, pending window messages are pumped so the repaint
			// and input are handled before the pause.
			if (!manual) {
				System.Windows.Forms.Application.DoEvents();
			}
			// The longer 700 ms pause when no move was possible lets the player see why the turn
			// passed; computer turns that ended on their own get 500 ms.
			if (noMoves || (!p.IsHuman && !manual)) {
				if (!game.IsExit) {
					System.Threading.Thread.Sleep(noMoves ? 700 : 500);
				}
			}
		}

		//called whenever bonus is applied to game
		private void game_OnBonusChanged() {
			// Redraws just the strip below the board, where the bonus rocket is drawn.
			this.Invalidate(new Rectangle(0, TABLE_SIZE, this.Width, this.Height - TABLE_SIZE));
			this.Update();
		}

		//called whenever dices are cast
		//tells whether to proceed animation
		private bool game_OnDicesChanged(Dice[] dices, int attempt) {
			// Only the union of both dice rectangles is repainted, keeping each animation frame
			// cheap.
			Invalidate(Rectangle.Union(dice1Rect, dice2Rect));
			Update();

			// A negative attempt only refreshes the dice area and tells the caller to continue,
			// without touching their disabled state or sleeping.
			if (attempt < 0) {
				return true;
			}

			// With animation on, the game rolls five frames (attempts 0 to 4); without it there is
			// a single frame, attempt 0.
			int animation = options.AnimateDices ? 5 : 1;

			// Dice stay greyed for every frame but the last; for 5 frames attempts 0-3 return true
			// and attempt 4 enables them and returns false, ending the animation.
			bool dicesDisabled = attempt == animation - 1 ? false : true;
			// The returned value doubles as the continue flag, so true means more frames follow.
			dices[0].IsDisabled = dices[1].IsDisabled = dicesDisabled;

			if (!game.IsExit) {
				System.Threading.Thread.Sleep(50);
			}

			return dicesDisabled;
		}

		//draw dices and their states
		//draw bonus rockets
		private void drawDicesAndBonus() {
			Dice[] dices = game.Dices;
			drawDice(dices[0].Value, dice1Rect, dices[0].IsDisabled);
			drawDice(dices[1].Value, dice2Rect, dices[1].IsDisabled);

			Bonus b = game.Bonus;

			//draw bonus only when more than zero and is casting the current player
			if (game.TurnPlayer != null && b > Bonus.NONE) {
				if (b == Bonus.DICE10) {
					gImg.DrawImage(tableBitmap, DICE_W + 123, 243, bonus10Rectangle, GraphicsUnit.Pixel);
				} else if (b == Bonus.DICE20) {
					gImg.DrawImage(tableBitmap, DICE_W + 123, 243, bonus20Rectangle, GraphicsUnit.Pixel);
				}
			}
		}

		//draw actual dice graphics
		private void drawDice(int dice, Rectangle destRect, bool disabled) {
			gImg.DrawImage(tableBitmap, destRect, dice * DICE_W, DICE_Y + (disabled ? DICE_H : 0), DICE_W, DICE_H, GraphicsUnit.Pixel, margentaTransparent);
		}

		//asynchronous method to perform invalidate
		private delegate void InvalidateDelegate(Rectangle rect);

		//call invalidate method on render thread
		private void OnInvalidate(Rectangle rect) {
			this.Invalidate(rect);
			this.Update();
		}

		//indicate available moves
		private Pawn selectedPawn;
		private System.Delegate onInvalidate;

		//perform mouse operations within form
		protected override void OnMouseDown(MouseEventArgs e) {
			//forward turn button clicked
			if (game.CanProceedToNextTurn && infoButtonRectangle.Contains(e.X, e.Y)) {
				//proceed to next turn
				game.EndTurn(true, false);
				return;
			}

			// Clicks on move targets are matched before pawn selection, so a target over a pawn
			// performs the move rather than reselecting.
			Move[] moves = game.GetAvailableMoves(selectedPawn);
			if (moves != null && moves.Length > 0) {
				foreach (Move move in moves) {
					Rectangle rect1, rect2;
					if (move.IsEscape) {
						rect1 = pawnEscapeRect(move.Index, game.TurnPlayer.Color, CellPosition.LEFT, false);
						rect2 = pawnEscapeRect(move.Index, game.TurnPlayer.Color, CellPosition.RIGHT, false);
					} else {
						rect1 = pawnDestRect(move.Index, game.TurnPlayer.Color, BoardPosition.BOARD, CellPosition.LEFT, false);
						rect2 = pawnDestRect(move.Index, game.TurnPlayer.Color, BoardPosition.BOARD, CellPosition.RIGHT, false);
					}
					// The target area is the union of the cell's left and right slots, so a click
					// anywhere across the cell makes the move.
					if (Rectangle.Union(rect1, rect2).Contains(e.X, e.Y)) {
						//proceed pawn movement
						game.MovePawn(selectedPawn, move);
						selectedPawn = null;
						return; //handled
					}
				}
			}

			//select pawn for movement
			if (game.TurnPlayer != null) {
				Pawn[] pawns = game.TurnPlayer.Pawns;
				foreach (Pawn pawn in pawns) {
					// Pawns that have exited and pawns with no legal move cannot be selected.
					if (pawn.BoardPosition == BoardPosition.EXIT) {
						continue;
					}

					Move[] pawnMoves = game.GetAvailableMoves(pawn);
					if (pawnMoves == null || pawnMoves.Length == 0) {
						continue;
					}

					Rectangle rect;

					//escaped pawn, calculate rectangle differently
					if (pawn.BoardPosition == BoardPosition.ESCAPE) {
						rect = pawnEscapeRect(pawn.Index, pawn.Color, pawn.CellPosition, true);
					} else {
						rect = pawnDestRect(pawn, true);
					}
					if (rect.Contains(e.X, e.Y)) {
						if (selectedPawn != null) {
							selectedPawn.IsSelected = false;
						}
						// Clicking the selected pawn again deselects it; clicking another moves
						// the selection.
						if (selectedPawn == pawn) {
							selectedPawn = null;
						} else {
							selectedPawn = pawn;
							selectedPawn.IsSelected = true;
						}
						Invalidate();
						Update();
						break;
					}
				}
			}
		}

		//event handler for new game menu item	
		private void miNewGame_Click(object sender, System.EventArgs e) {
			//get selected player types
			using (NewGameDlg newGameDlg = new NewGameDlg(locale)) {
				if (newGameDlg.ShowDialog() == DialogResult.OK) {
					// The game is replaced only when the dialog is confirmed; cancelling keeps the
					// current game running.
					game = new Game(); //initialize new game

					game.PenaltyFor3Doublets = newGameDlg.PenaltyFor3Doublets;
					//initialize players and their properties
					//and start the game (and new thread to perform computer operations)
					Dictionary<PlayerColor, PlayerType> types = newGameDlg.SelectedTypes;
					game.Board[PlayerColor.RED].Type = types[PlayerColor.RED];
					game.Board[PlayerColor.GREEN].Type = types[PlayerColor.GREEN];
					game.Board[PlayerColor.BLUE].Type = types[PlayerColor.BLUE];
					game.Board[PlayerColor.YELLOW].Type = types[PlayerColor.YELLOW];

					InitializeGameListeners();
					ApplyOptions();
					Invalidate();
					Update();

					// The short pause lets the cleared board show before NewGame starts, which may
					// begin a computer turn at once.
					System.Threading.Thread.Sleep(200);
					game.NewGame();
				}
			}
		}

		//exit the application
		private void miExit_Click(object sender, System.EventArgs e) {
			if (game != null) {
				//signaling the game
				game.IsExit = true;
			}
			Application.Exit();
		}

		//handle window graphical resize event
		protected override void OnResize(EventArgs e) {
			// Rectangles and the back buffer depend on form size, so both are rebuilt on every
			// resize; the back buffer is sized to the client area.
			InitializeConstants();
			InitializeGraphic();
		}

		//event handler for about menu item
		private void miAbout_Click(object sender, System.EventArgs e) {
			using (Form about = new PocketLib.Forms.AboutDlgQVGA("Pocket Pachisi", "1.11 240x320")) {
				about.ShowDialog();
			}
		}

		//save game state
		private void SaveGame() {
			try {
				byte[] gs = game.Save();
				using (RegistryKey k = Registry.CurrentUser.CreateSubKey(SAVE_KEY)) {
					k.SetValue(SAVE_VALUE, gs, RegistryValueKind.Binary);
				}
			} catch (Exception) {
				// On any save failure the stored value is removed so the next start does not
				// restore a partial or outdated game; the false flag keeps DeleteValue from
				// throwing when it is already absent.
				RegistryKey k = Registry.CurrentUser.OpenSubKey(SAVE_KEY, true);
				if (k != null) {
					k.DeleteValue(SAVE_VALUE, false);
					k.Close();
				}
			}
		}
		
		//load given game state
		private void LoadAndInitializeGame(Stream ms) {
			// The restored game is a new object, so selectedPawn must be re-bound to one of its
			// pawns; a reference to a pawn of the old game would no longer match anything it
			// reports.
			game = Game.Load(ms);
			foreach (Pawn p in game.AllPawns) {
				if (p.IsSelected) {
					selectedPawn = p;
					break;
				}
			}
			// Listeners are attached to each new Game instance; forgetting this after loading
			// would leave the form blind to turn, dice and move events.
			InitializeGameListeners();
			ApplyOptions();
		}

		//read game state saved local and initialize it
		private void LoadGame() {
			// LoadGame throws when no key or value is stored (null key dereference or a null
			// buffer for the stream); InitializeGame relies on that exception to fall back to a
			// fresh game.
			byte[] gs = (byte[])Registry.CurrentUser.OpenSubKey(SAVE_KEY).GetValue(SAVE_VALUE, null);
			MemoryStream ms = new MemoryStream(gs);
			
			LoadAndInitializeGame(ms);
		}

		//ensure state gets saved for any abnormal close
		~MainForm() {
			// The finalizer runs on the finalizer thread, possibly after the form is disposed;
			// SaveGame's catch keeps any failure there from escaping.
			SaveGame();
		}

		//event handler for undo move menu item
		private void miUndo_Click(object sender, System.EventArgs e) {
			// Pop throws on an empty stack; the menu item is only enabled after a push in
			// game_OnBeforeMove and disabled when the stack empties or a new turn starts.
			MemoryStream ms = new MemoryStream(undoLog.Pop());
			LoadAndInitializeGame(ms);
			this.Invalidate();
			this.Update();
			// Each undo restores the snapshot taken before the latest human move, so repeated
			// undos walk back move by move within the current turn only.
			if (undoLog.Count == 0) {
				//disable undo menu item when no actions  are available
				this.miUndo.Enabled = false;
			}
		}

		//load application options from registry
		private void LoadOptions() {
			options = new Options();
			// Defaults hold for every value that is not stored; with a key, any missing or
			// unconvertible value keeps the default set here.
			options.AnimateDices = true;
			options.Language = "ru";
			options.AutoNextTurn = false;
			RegistryKey k = Registry.CurrentUser.OpenSubKey(SAVE_KEY);
			if (k == null) {
				return;
			}

			Type t = typeof(Options);
			System.Reflection.PropertyInfo[] props = t.GetProperties();
			foreach (System.Reflection.PropertyInfo prop in props) {
				// Options are stored as strings under the same key as the saved game, one value
				// per public property of Options, and converted back by property type.
				object v = k.GetValue(prop.Name, null);
				if (v == null) {
					continue;
				}
				try {
					object nv = Convert.ChangeType(v, prop.PropertyType);
					prop.SetValue(options, nv, null);
				} catch (Exception) {
				}
			}
		}

		//save application options to registry
		private void SaveOptions() {
			RegistryKey k = Registry.CurrentUser.CreateSubKey(SAVE_KEY);
			Type t = typeof(Options);
			System.Reflection.PropertyInfo[] props = t.GetProperties();
			foreach (System.Reflection.PropertyInfo prop in props) {
				object v = prop.GetValue(options, null);
				if (v != null) {
					// Each property is written as its string form; a null property has its value
					// removed instead, and DeleteValue throws if that value is absent.
					k.SetValue(prop.Name, v.ToString());
				} else {
					k.DeleteValue(prop.Name);
				}
			}
			// ApplyOptions also runs again in miOptions_Click after this call; both simply copy
			// AutoNextTurn to the game.
			ApplyOptions();
		}

		//apply opnthe options to game at runtime
		private void ApplyOptions() {
			game.AutoNextTurn = options.AutoNextTurn;
		}

		//apply language from options to form
		private void ApplyLanguage() {
			locale = Locale.Get(options.Language);
			locale.LocalizeForm(this);
		}

		//on form close signal the game thread to exit as soon as possible and save the game
		private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			if (game != null) {
				game.IsExit = true;
				SaveGame();
			}
		}

		//event handler for options menu item
		private void miOptions_Click(object sender, System.EventArgs e) {
			using (OptionsDlg optionsDlg = new OptionsDlg(options, locale)) {
				if (optionsDlg.ShowDialog() == DialogResult.OK) {
					options = optionsDlg.Options;
					SaveOptions();
					ApplyOptions();
					ApplyLanguage();
				}
			}
		}

		//event handler for menu log item invokes dialog to view game log
		private void miLog_Click(object sender, System.EventArgs e) {
			if (game == null) {
				return;
			}
			using (LogDlg logDlg = new LogDlg(game.log)) {
				logDlg.ShowDialog();
			}
		}

		//event handler for quick game menu item
		private void miQuickGame_Click(object sender, EventArgs e) {
			//initialize new game
			game = new Game();

			//players and their properties
			game.Board[PlayerColor.RED].Type = PlayerType.HUMAN;
			game.Board[PlayerColor.GREEN].Type = PlayerType.COMPUTER_NORMAL;
			game.Board[PlayerColor.BLUE].Type = PlayerType.COMPUTER_NORMAL;
			game.Board[PlayerColor.YELLOW].Type = PlayerType.COMPUTER_NORMAL;

			InitializeGameListeners();
			ApplyOptions();
			Invalidate();
			Update();

			System.Threading.Thread.Sleep(200);
			game.NewGame();
		}

		public class ExitException : ApplicationException {
			public ExitException() {}
		}
	}
}
