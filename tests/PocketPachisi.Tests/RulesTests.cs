/*
 * Unit tests of the rule code with no form: DiceBox.AllMoves listing the step counts that a dice
 * pair and a bonus allow, Board move lists, blockades, captures and exits, and Locale lookups with
 * their fallback. Each case places pawns with MovePawn, then queries the board, so each assertion
 * pins the expected result of one rule.
 */
using ParcheesiGame;
using PocketPachisi.locale;
using Xunit;

namespace PocketPachisi.Tests
{
	public class RulesTests
	{
		private static Dice[] Dices(int a, bool aUsed, int b, bool bUsed)
		{
			return new Dice[] { new Dice(a, aUsed), new Dice(b, bUsed) };
		}

		[Fact]
		public void DiceBoxOffersEachDieTheirSumAndTheBonus()
		{
			// Unused dice each offer their value and then their sum: (2, 5) gives 2, 5, 7. A
			// doublet offers 3 and 6 but not 3 twice, and a used die drops out along with the sum.
			// A bonus comes first: DICE10 with only the 5 free gives 10, 5, 15, and DICE20 with
			// both dice used gives 20 alone.
			Assert.Equal(new int[] { 2, 5, 7 }, DiceBox.AllMoves(Dices(2, false, 5, false), Bonus.NONE));
			Assert.Equal(new int[] { 3, 6 }, DiceBox.AllMoves(Dices(3, false, 3, false), Bonus.NONE));
			Assert.Equal(new int[] { 3 }, DiceBox.AllMoves(Dices(3, true, 3, false), Bonus.NONE));
			Assert.Equal(new int[] { 10, 5, 15 }, DiceBox.AllMoves(Dices(2, true, 5, false), Bonus.DICE10));
			Assert.Equal(new int[] { 20 }, DiceBox.AllMoves(Dices(2, true, 5, true), Bonus.DICE20));
		}

		[Fact]
		public void BoardMovesLeaveHomeWithAFiveAndNeedAnExactCountToExit()
		{
			Board board = new Board();
			Pawn pawn = board[PlayerColor.GREEN].Pawns[0];
			// A home pawn can only leave with a 5: steps 3, 4, 7 give nothing, and from 2, 3, 5
			// only the 5 is offered, landing on cell 17.
			Assert.Empty(board.AllMoves(pawn, new int[] { 3, 4, 7 }));
			Assert.Equal(new Move[] { new Move(17, 5) }, board.AllMoves(pawn, new int[] { 2, 3, 5 }));

			// RelativeToAbsolute turns a count along Green's track into a board cell; from
			// relative 60 a 5 must reach lane cell -2.
			board.MovePawn(pawn, Board.RelativeToAbsolute(60, PlayerColor.GREEN));
			Assert.Contains(new Move(-2, 5), board.AllMoves(pawn, new int[] { 5 }));

			board.MovePawn(pawn, -5);
			// From lane cell -5, only an exact 3 exits; the 4 gives no move.
			Assert.Equal(new Move[] { new Move(Board.BOARD_EXIT_INDEX, 3) }, board.AllMoves(pawn, new int[] { 3, 4 }));
		}

		[Fact]
		public void BlockadesStopPawnsAndTowersAndHomeCellsGuardTheirPawns()
		{
			Board board = new Board();
			Pawn[] red = board[PlayerColor.RED].Pawns;
			Pawn[] green = board[PlayerColor.GREEN].Pawns;
			board.MovePawn(green[0], 20);
			board.MovePawn(green[1], 20);
			// Two green pawns on 20 make a blockade: red may go from 15 to 19, but not to 20 or
			// past it to 22.
			Assert.True(board.CanMoveRelative(red[0], 15, 19, false));
			Assert.False(board.CanMoveRelative(red[0], 15, 20, false));
			Assert.False(board.CanMoveRelative(red[0], 15, 22, false));

			board.MovePawn(green[2], 24);
			// A single green pawn on 24 is also expected to stop red there, while one on Red's
			// entry cell 0 does not.
			Assert.False(board.CanMoveRelative(red[0], 21, 24, false));
			board.MovePawn(green[3], 0);
			Assert.True(board.CanMoveRelative(red[0], 0, 0, false));

			board = new Board();
			red = board[PlayerColor.RED].Pawns;
			board.MovePawn(red[0], 0);
			board.MovePawn(red[1], 17);
			// Red's own pawn on 0 does not stop another red pawn, but a red pawn on 17 stops a red
			// move that ends there.
			Assert.True(board.CanMoveRelative(red[2], 0, 0, false));
			Assert.False(board.CanMoveRelative(red[3], 12, 17, false));
		}

		[Fact]
		public void MovePawnCapturesBuildsBlockadesAndExits()
		{
			Board board = new Board();
			Pawn[] red = board[PlayerColor.RED].Pawns;
			Pawn green = board[PlayerColor.GREEN].Pawns[0];
			board.MovePawn(green, 5);

			// Landing on the lone green pawn at 5 sends it home and returns the DICE20 bonus.
			Assert.Equal(Bonus.DICE20, board.MovePawn(red[0], 5));
			Assert.Equal(BoardPosition.HOME, green.BoardPosition);

			// A second red pawn on 5 makes a blockade and gives no bonus; moving it away clears
			// the list and leaves one pawn in cell 5.
			Assert.Equal(Bonus.NONE, board.MovePawn(red[1], 5));
			Assert.Equal(new int[] { 5 }, board.Blockades);
			board.MovePawn(red[1], 8);
			Assert.Empty(board.Blockades);
			Assert.Single(board[5]);

			// Reaching the exit returns DICE10.
			Assert.Equal(Bonus.DICE10, board.MovePawn(red[1], Board.BOARD_EXIT_INDEX));
			Assert.Equal(BoardPosition.EXIT, red[1].BoardPosition);
		}

		[Fact]
		public void LocaleFallsBackToEnglish()
		{
			// A null name gives English, and an unknown code falls back to English text, while
			// each known code gives its own translation.
			Assert.Equal("en", Locale.Get(null).Name);
			Assert.Equal("Menu", Locale.Get("xx")["miMenu"]);
			Assert.Equal("Меню", Locale.Get("ru")["miMenu"]);
			Assert.Equal("Menuo", Locale.Get("eo")["miMenu"]);
		}
	}
}
