/*
 * xUnit tests that drive Game without a form: an all-computer game played out through repeated
 * EndTurn calls, the three-doublets penalty with scripted dice, finishing places with the game-end
 * event, and a save and load round trip. Each setup assigns player types and moves pawns straight
 * on the Board before NewGame or ContinueGame. Helpers.SetDraws replaces DiceBox's static random
 * source, so every test that scripts dice restores it in a finally block.
 */
using System.IO;
using ParcheesiGame;
using Xunit;

namespace PocketPachisi.Tests
{
	public class GameTests
	{
		/// <summary>
		/// Up to 5000 EndTurn calls must end the game with three players counted as finished and
		/// Place at 4; the cap stops a stuck game from looping forever.
		/// </summary>
		[Fact]
		public void ComputersOfEveryLevelPlayAGameToItsEnd()
		{
			Game game = new Game();
			game.Board[PlayerColor.RED].Type = PlayerType.COMPUTER_EASY;
			game.Board[PlayerColor.YELLOW].Type = PlayerType.COMPUTER_NORMAL;
			game.Board[PlayerColor.BLUE].Type = PlayerType.COMPUTER_ADVANCED;
			game.Board[PlayerColor.GREEN].Type = PlayerType.COMPUTER_NORMAL;
			int finished = 0;
			// Returning true lets play go on; the place test shows that a false return makes
			// ContinueGame give -2.
			game.OnPlayerFinished += p => { finished++; return true; };
			bool ended = false;
			// ended takes the handler's argument, so only an end that asks for the dialog stops
			// the loop.
			game.OnGameEnd += showDialog => ended = showDialog;

			game.NewGame();
			for (int turn = 0; turn < 5000 && !ended; turn++) {
				game.EndTurn(true, false); // the next-turn button
			}
			Assert.True(ended);
			Assert.Equal(3, finished);
			Assert.Equal(4, game.Place);

			// A move is weighed on a copy of the very pawn, not on a home pawn with the same index.
			Game lane = new Game();
			Player red = lane.Board[PlayerColor.RED];
			red.Type = PlayerType.HUMAN;
			lane.NewGame();
			lane.Board.MovePawn(red.Pawns[1], -1);
			lane.Bonus = Bonus.NONE;
			lane.Dices = new Dice[] { new Dice(1, false), new Dice(2, false) };
			// The dice 1 and 2 with no bonus allow Move(-4, 3), which uses their sum 3 from the
			// lane cell -1. The weight taken before the move must equal CalculateWeight once
			// MovePawn has really made it.
			double weight = lane.WeightMove(lane, red.Pawns[1], new Move(-4, 3), false);
			lane.MovePawn(red.Pawns[1], new Move(-4, 3));
			Assert.Equal(lane.CalculateWeight(lane.Board, red.Pawns[1]), weight);
		}

		/// <summary>
		/// Runs once with the penalty on and once off. With it on, the third 6 + 6 is expected to
		/// send the pawn on 30 home, not the one on 10, fire OnPenalty once and leave the next 1 +
		/// 2 showing. With it off, the pawn stays on 30 and the second die still shows 6.
		/// </summary>
		[Fact]
		public void ThirdDoubletInARowSendsTheMostAdvancedPawnHomeWhenTheOptionIsOn()
		{
			foreach (bool penalty in new bool[] { true, false }) {
				// Draws: the constructor's throw, the lot, then three 6 + 6 and a 1 + 2.
				Helpers.SetDraws(1, 0, 35, 35, 35);
				// The finally resets the static random source, so a failed assertion leaves no
				// scripted draws for later tests.
				try {
					Game game = new Game();
					Player red = game.Board[PlayerColor.RED];
					red.Type = PlayerType.HUMAN;
					game.Board.MovePawn(red.Pawns[0], 10);
					game.Board.MovePawn(red.Pawns[1], 30);
					game.PenaltyFor3Doublets = penalty;
					int penalties = 0;
					game.OnPenalty += p => { penalties++; return true; };

					game.NewGame();
					// The scripted draws are counted against these two EndTurn calls; adding or
					// removing one shifts which throw the assertions see.
					game.EndTurn(true, false);
					game.EndTurn(true, false);

					Assert.Equal(penalty ? 1 : 0, penalties);
					Assert.Equal(penalty ? BoardPosition.HOME : BoardPosition.BOARD, red.Pawns[1].BoardPosition);
					Assert.Equal(!penalty, game.Board.HasPawn(30));
					Assert.Equal(BoardPosition.BOARD, red.Pawns[0].BoardPosition);
					Assert.Equal(penalty ? 2 : 6, game.Dices[1].Value);
				} finally {
					Helpers.ResetDraws();
				}
			}
			// The only pawn out, in the lane on -1, goes back to home slot -1 beside the other three.
			Helpers.SetDraws(1, 0, 35, 35, 35);
			try {
				Game game = new Game();
				Player red = game.Board[PlayerColor.RED];
				red.Type = PlayerType.HUMAN;
				game.Board.MovePawn(red.Pawns[0], -1);
				game.PenaltyFor3Doublets = true;

				game.NewGame();
				game.EndTurn(true, false);
				game.EndTurn(true, false);

				Assert.Equal(BoardPosition.HOME, red.Pawns[0].BoardPosition);
				Assert.Equal(-1, red.Pawns[0].Index);
			} finally {
				Helpers.ResetDraws();
			}
		}

		[Fact]
		public void FinishedPlayerGetsAPlaceAndTheGameEndsWhenAllAreOut()
		{
			Game game = new Game();
			Player red = game.Board[PlayerColor.RED];
			Player green = game.Board[PlayerColor.GREEN];
			red.Type = PlayerType.HUMAN;
			green.Type = PlayerType.COMPUTER_EASY;
			foreach (Pawn p in red.Pawns) {
				game.Board.MovePawn(p, Board.BOARD_EXIT_INDEX);
			}
			bool goOn = true;
			// The handler reads goOn on each call, so setting it to false later changes what
			// ContinueGame returns without re-subscribing.
			game.OnPlayerFinished += p => goOn;

			Assert.Equal(1, game.ContinueGame(green));
			Assert.Equal(2, game.ContinueGame(red));
			Assert.Equal(2, game.Place);
			goOn = false;
			Assert.Equal(-2, game.ContinueGame(red));

			foreach (Pawn p in green.Pawns) {
				game.Board.MovePawn(p, Board.BOARD_EXIT_INDEX);
			}
			Assert.Equal(-1, game.ContinueGame(green));
			bool? gameOverShown = null;
			// Subscribed after the last ContinueGame, so only the EndTurn below can set it; null
			// would mean the event never fired.
			game.OnGameEnd += showDialog => gameOverShown = showDialog;
			game.EndTurn(true, false);
			Assert.True(gameOverShown);
			// After the game ends, no player holds the turn.
			Assert.Null(game.TurnPlayer);
		}

		/// <summary>
		/// Two red pawns on cell 5 make a blockade before saving; the loaded board must list 5 as
		/// the only blockade, with both pawns in that cell.
		/// </summary>
		[Fact]
		public void SaveAndLoadKeepTheTurnAndRebuildBlockades()
		{
			Game game = new Game();
			Player red = game.Board[PlayerColor.RED];
			red.Type = PlayerType.HUMAN;
			game.Board.MovePawn(red.Pawns[0], 5);
			game.Board.MovePawn(red.Pawns[1], 5);
			game.NewGame();

			// Save gives a byte array, which is read back through a MemoryStream.
			Game loaded = Game.Load(new MemoryStream(game.Save()));
			Assert.Equal(PlayerColor.RED, loaded.TurnPlayer.Color);
			Assert.Equal(new int[] { 5 }, loaded.Board.Blockades);
			Assert.Equal(2, loaded.Board[5].Length);
			Assert.Equal(game.Dices[0].Value, loaded.Dices[0].Value);
		}
	}
}
