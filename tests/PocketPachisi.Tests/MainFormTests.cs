/*
 * UI tests that build MainForm and NewGameDlg directly and reach their private fields and menu
 * items by reflection through Helpers. The starting state comes from the registry: ClearRegistry
 * gives a first start, and SaveHumanTurn stores a game with Red to play a 5 and a 3, which a new
 * MainForm picks up. Modal dialogs are answered by a timer that AnswerDialog sets up before the
 * click that opens them. Board clicks go straight to OnMouseDown. The tests share one registry
 * key, so parallel runs are turned off for the assembly.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using ParcheesiGame;
using PocketPachisi.locale;
using Xunit;

namespace PocketPachisi.Tests
{
	public class MainFormTests
	{
		private static Game GameOf(MainForm form)
		{
			return Helpers.Field<Game>(form, "game");
		}

		/// <summary>
		/// Menu items are private fields fetched by name, so the name must match the field exactly
		/// or the reflection call throws.
		/// </summary>
		private static MenuItem Item(Form form, string name)
		{
			return Helpers.Field<MenuItem>(form, name);
		}

		[Fact]
		public void StartShowsRussianMenusAndNoGame()
		{
			// An empty registry means no saved game and no stored language, so the defaults show.
			Helpers.ClearRegistry();
			using (MainForm form = new MainForm()) {
				Assert.Equal("Меню", Item(form, "miMenu").Text);
				Assert.Equal("Быстрая игра", Item(form, "miQuickGame").Text);
				Assert.DoesNotContain(Item(form, "miLog"), Item(form, "miMenu").MenuItems.Cast<MenuItem>());
				Assert.Null(GameOf(form).TurnPlayer);
			}
		}

		[Fact]
		public void QuickGamePutsRedAgainstThreeNormalComputers()
		{
			Helpers.ClearRegistry();
			using (MainForm form = new MainForm()) {
				// PerformClick runs the Click handler at once, so the game is set up before the
				// assertions read it.
				Item(form, "miQuickGame").PerformClick();
				Game game = GameOf(form);
				Assert.Equal(PlayerType.HUMAN, game.Board[PlayerColor.RED].Type);
				Assert.Equal(PlayerType.COMPUTER_NORMAL, game.Board[PlayerColor.YELLOW].Type);
				Assert.Equal(PlayerType.COMPUTER_NORMAL, game.Board[PlayerColor.BLUE].Type);
				Assert.Equal(PlayerType.COMPUTER_NORMAL, game.Board[PlayerColor.GREEN].Type);
				Assert.NotNull(game.TurnPlayer);
			}
		}

		[Fact]
		public void NewGameDialogChoosesTheGameOrKeepsTheCurrentOne()
		{
			// The dialog is first checked on its own, with its controls set directly and no
			// ShowDialog.
			using (NewGameDlg dlg = new NewGameDlg(Locale.Get("en"))) {
				Helpers.Field<RadioButton>(dlg, "rbBlue").Checked = true;
				Helpers.Field<ComboBox>(dlg, "cbPlayers").SelectedIndex = 0;
				Assert.Equal(PlayerType.HUMAN, dlg.SelectedTypes[PlayerColor.BLUE]);
				Assert.Equal(PlayerType.COMPUTER_EASY, dlg.SelectedTypes[PlayerColor.RED]);
				Assert.Equal(PlayerType.COMPUTER_EASY, dlg.SelectedTypes[PlayerColor.YELLOW]);
				Assert.Equal(PlayerType.COMPUTER_EASY, dlg.SelectedTypes[PlayerColor.GREEN]);
				Helpers.Field<ComboBox>(dlg, "cbPlayers").SelectedIndex = 3;
				Assert.All(dlg.SelectedTypes.Values, t => Assert.Equal(PlayerType.HUMAN, t));
				// The penalty box starts unchecked.
				Assert.False(dlg.PenaltyFor3Doublets);
				Helpers.Field<CheckBox>(dlg, "cbThreeDoublesPenalty").Checked = true;
				Assert.True(dlg.PenaltyFor3Doublets);
			}

			Helpers.ClearRegistry();
			using (MainForm form = new MainForm()) {
				// Set up before the click, because ShowDialog blocks this thread; the timer's tick
				// runs inside the dialog's modal loop and answers it.
				Helpers.AnswerDialog<NewGameDlg>(dlg => {
					Helpers.Field<RadioButton>(dlg, "rbGreen").Checked = true;
					// Index 2 is ADVANCED, which the three colours other than Green must get.
					Helpers.Field<ComboBox>(dlg, "cbPlayers").SelectedIndex = 2;
					Helpers.Field<CheckBox>(dlg, "cbThreeDoublesPenalty").Checked = true;
					Item(dlg, "miStart").PerformClick();
				});
				Item(form, "miNewGame").PerformClick();
				Game game = GameOf(form);
				Assert.Equal(PlayerType.HUMAN, game.Board[PlayerColor.GREEN].Type);
				Assert.Equal(PlayerType.COMPUTER_ADVANCED, game.Board[PlayerColor.RED].Type);
				Assert.Equal(PlayerType.COMPUTER_ADVANCED, game.Board[PlayerColor.YELLOW].Type);
				Assert.Equal(PlayerType.COMPUTER_ADVANCED, game.Board[PlayerColor.BLUE].Type);
				Assert.True(game.PenaltyFor3Doublets);
				Assert.NotNull(game.TurnPlayer);

				// Continue game answers Cancel, and the form must keep the very same Game object.
				Helpers.AnswerDialog<NewGameDlg>(dlg => Item(dlg, "miContinueGame").PerformClick());
				Item(form, "miNewGame").PerformClick();
				Assert.Same(game, GameOf(form));
			}
		}

		[Fact]
		public void HumanEntersWithAFiveMovesWithTheThreeAndEndsTheTurnByClicks()
		{
			Helpers.SaveHumanTurn();
			using (MainForm form = new MainForm()) {
				Game game = GameOf(form);
				Pawn pawn = game.Board[PlayerColor.RED].Pawns[0];
				Helpers.Click(form, 20, 46); // the pawn in its home slot -1 (15,41)
				Assert.True(pawn.IsSelected);
				Helpers.Click(form, 88, 46); // Red's entry cell 0 (83,41)
				Assert.Equal(BoardPosition.BOARD, pawn.BoardPosition);
				Assert.Equal(0, pawn.Index);
				// The 5 brought the pawn out, so only the first die is used up.
				Assert.True(game.Dices[0].IsDisabled);
				Assert.False(game.Dices[1].IsDisabled);

				Helpers.Click(form, 93, 46); // the pawn on cell 0, middle slot (89,41)
				Helpers.Click(form, 88, 76); // cell 3 (83,71), reached with the 3
				Assert.Equal(3, pawn.Index);
				Assert.True(game.Dices[1].IsDisabled);
				Assert.True(game.CanProceedToNextTurn);

				Helpers.Click(form, 120, 254); // the next-turn button
				Assert.False(game.CanProceedToNextTurn);
				Assert.False(game.Dices[0].IsDisabled || game.Dices[1].IsDisabled);

				// A bonus change repaints the strip below the board, where the rocket is drawn.
				Rectangle repainted = Rectangle.Empty;
				form.Invalidated += (s, e) => repainted = e.InvalidRect;
				// Reading Handle creates the window; Invalidate on a control without a handle
				// raises no Invalidated event.
				Assert.NotEqual(IntPtr.Zero, form.Handle);
				// The private handler takes no arguments. The last rectangle reported to
				// Invalidated must cover the given area.
				typeof(MainForm).GetMethod("game_OnBonusChanged", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
				Assert.True(repainted.Contains(new Rectangle(153, 243, 14, 22)));
			}
		}

		[Fact]
		public void UndoTakesBackOneHumanMovePerClick()
		{
			Helpers.SaveHumanTurn();
			using (MainForm form = new MainForm()) {
				Game game = GameOf(form);
				Pawn pawn = game.TurnPlayer.Pawns[0];
				// Moves go through the Game directly, not through clicks. Taking the first
				// available move each time brings the pawn out with the 5 and then to index 3 with
				// the 3.
				game.MovePawn(pawn, game.GetAvailableMoves(pawn)[0]);
				game.MovePawn(pawn, game.GetAvailableMoves(pawn)[0]);
				Assert.Equal(3, pawn.Index);

				// The form's game may be replaced by an undo, so GameOf is read again after each
				// click rather than reusing game.
				Item(form, "miUndo").PerformClick();
				Assert.Equal(0, GameOf(form).TurnPlayer.Pawns[0].Index);
				Assert.True(Item(form, "miUndo").Enabled);

				Item(form, "miUndo").PerformClick();
				game = GameOf(form);
				Assert.Equal(BoardPosition.HOME, game.TurnPlayer.Pawns[0].BoardPosition);
				Assert.False(game.Dices[0].IsDisabled || game.Dices[1].IsDisabled);
				// With no move left to undo, the menu item is disabled.
				Assert.False(Item(form, "miUndo").Enabled);
			}
		}

		[Fact]
		public void OptionsAreStoredAndAppliedAtOnce()
		{
			Helpers.ClearRegistry();
			using (MainForm form = new MainForm()) {
				Helpers.AnswerDialog<OptionsDlg>(dlg => {
					// Index 1 is the default language, and choosing index 2 stores en.
					Assert.Equal(1, Helpers.Field<ComboBox>(dlg, "cbLanguage").SelectedIndex);
					Helpers.Field<ComboBox>(dlg, "cbLanguage").SelectedIndex = 2;
					Helpers.Field<CheckBox>(dlg, "cbAnimateDices").Checked = false;
					Helpers.Field<CheckBox>(dlg, "cbAutoNextTurn").Checked = true;
					Item(dlg, "miOK").PerformClick();
				});
				// OK must apply the new language and auto-next-turn to the open form at once; the
				// registry values are checked after the form is disposed.
				Item(form, "miOptions").PerformClick();
				Assert.Equal("Menu", Item(form, "miMenu").Text);
				Assert.True(GameOf(form).AutoNextTurn);
			}
			RegistryKey k = Registry.CurrentUser.OpenSubKey(Helpers.SAVE_KEY);
			Assert.Equal("en", k.GetValue("Language"));
			// The flags are stored as the strings of the bool values.
			Assert.Equal("False", k.GetValue("AnimateDices"));
			Assert.Equal("True", k.GetValue("AutoNextTurn"));
		}

		[Fact]
		public void ClosingDuringAHumanTurnSavesTheGameForTheNextStart()
		{
			Helpers.SaveHumanTurn();
			using (MainForm form = new MainForm()) {
				Game game = GameOf(form);
				Pawn pawn = game.TurnPlayer.Pawns[0];
				game.MovePawn(pawn, game.GetAvailableMoves(pawn)[0]);
				// Closing during Red's turn, after one move, is expected to store the game; the
				// next MainForm must restore the turn with the first die still used.
				form.Close();
			}
			using (MainForm form = new MainForm()) {
				Game game = GameOf(form);
				Assert.Equal(PlayerColor.RED, game.TurnPlayer.Color);
				Assert.Equal(BoardPosition.BOARD, game.TurnPlayer.Pawns[0].BoardPosition);
				Assert.True(game.Dices[0].IsDisabled);
				Assert.False(game.Dices[1].IsDisabled);
				// A saved game is no stored option: the defaults still hold.
				Assert.Equal("Меню", Item(form, "miMenu").Text);
				Assert.True(Helpers.Field<Options>(form, "options").AnimateDices);
			}
		}
	}
}
