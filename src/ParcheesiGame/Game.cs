/*
 * Runs a Parcheesi match and plays its computer opponents. NewGame draws lots for the first
 * player. NextTurn, processNextTurn and EndTurn then cycle the turns: each turn throws the dice,
 * applies the three-doublet penalty, and either waits for a human to call MovePawn and EndTurn or
 * lets computerTurn play. Computer moves are chosen by MostWeightedMove. It scores each candidate
 * with WeightMove, which copies the game through Save and Load, plays the move on the copy and
 * explores the remaining dice, rating positions with CalculateWeight. turnPlayer, the dice, bonus
 * and canProceedToNextTurn are the shared turn state; UI code follows it through events, and some
 * event return values change the flow.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ParcheesiGame
{
    public class Game
    {

        #region weights
        /// <summary>
        /// Multipliers applied in CalculateWeight to counts, distances and chances for the scored
        /// colour; positive values reward a feature and negative values penalise it.
        /// </summary>
        public const double PlayerPawnsOnBoardWeight = 50;
        public const double PlayerPawnsOnEscapeWeight = 80;
        public const double PlayerPawnsOnExitWeight = 100;
        public const double OpponentsPawnsOnBoardWeight = -10;
        public const double FreeToExitPawnsWeight = 2;
        public const double ChanceToHitOpponentsPawnWeight = 1;
        public const double ChanceToBeHitByOpponentsPawnWeight = -1.5;
        public const double OpponentsPawnsBlockedWeight = 3;
        public const double MaxDistanceToEscapeWeight = -0.1;
        public const double MoveOnOpponentsHomeWeight = -20;
        public const double MoveThroughExitWeight = -100;
        #endregion
        /// <summary>
        /// Null before the first turn, while lots are drawn, after EndGame, and when NextTurn finds
        /// no player left to move; Save refuses to run while it is null.
        /// </summary>
        private Player turnPlayer = null;
        /// <summary>
        /// Consecutive doublets thrown by the current player; reset when a non-doublet is thrown or
        /// the turn passes to another player.
        /// </summary>
        private int doubletsInARow = 0;
        /// <summary>
        /// Extra steps granted by the last board move; processDices spends it, MovePawn replaces it
        /// with the board's result, and clearTurn resets it.
        /// </summary>
        Bonus bonus = Bonus.NONE;

        #region events
        public delegate void TurnEventDelegate(Player p, bool manual);
        public event TurnEventDelegate OnTurnStart;

        public delegate void TurnEndEventDelegate(Player p, bool manual, bool noMoves);
        public event TurnEndEventDelegate OnTurnEnd;

        public event TurnEventDelegate OnPlayerTurn;
        /// <summary>
        /// OnPenalty ignores the returned value, but for OnPlayerFinished it decides whether play
        /// goes on (see ContinueGame).
        /// </summary>
        public delegate bool PlayerEventDelegate(Player p);
        public event PlayerEventDelegate OnPenalty;
        public event TurnEventDelegate OnComputerTurn;
        /// <summary>
        /// Returning true makes ThrowDices throw again; attempt counts the throws from 0.
        /// </summary>
        public delegate bool DicesChangedDelegate(Dice[] dices, int attempt);
        public event DicesChangedDelegate OnDicesChanged;
        public delegate void GameEventDelegate();
        public event GameEventDelegate OnBonusChanged;
        public event GameEventDelegate OnDrawLots;
        public delegate void PawnMovedDelegate(Pawn p, Move move);
        public event PawnMovedDelegate OnBeforeMove, OnAfterMove;
        public event PlayerEventDelegate OnPlayerFinished;
        public delegate void GameEndEventDelegate(bool showDialog);
        public event GameEndEventDelegate OnGameEnd;
        #endregion

        /// <summary>
        /// Replaced by a fresh Board in EndGame and by the loaded board in Load, so references to
        /// old players and pawns stop reflecting the game.
        /// </summary>
        private Board board = new Board();


        /// <summary>
        /// Held only while ThrowDices builds and assigns a new dice array; other reads of dices do
        /// not take it.
        /// </summary>
        private readonly Object dicesLock = new Object();
        /// <summary>
        /// Two dice per throw; a die marked IsDisabled has been spent and processDices skips it.
        /// </summary>
        private Dice[] dices = new Dice[2];

        /// <summary>
        /// When false, a computer turn that ends normally does not start the next turn; a caller
        /// must call NextTurn.
        /// </summary>
        bool autoNextTurn = false;

        /// <summary>
        /// Cleared at the start of each turn and set by MovePawn and EndTurn; MostWeightedMove uses
        /// it to spare the first move of a turn from rejection, and processNextTurn uses it when
        /// reporting noMoves.
        /// </summary>
        private bool canProceedToNextTurn = false;

        private bool penaltyFor3Doublets = false;

        /// <summary>
        /// Finishing place for the next player to complete; starts at 1 and grows each time
        /// OnPlayerFinished accepts a finished player.
        /// </summary>
        private int place = 1;

        /// <summary>
        /// Decision trace for the current computer turn; processTurn replaces it before each
        /// computer turn and MostWeightedMove appends to it.
        /// </summary>
        public System.Text.StringBuilder log = new System.Text.StringBuilder();

        /// <summary>
        /// Orders players by ascending lot, so after sorting the lowest throw comes first.
        /// </summary>
        private class PlayerByLotComparer : System.Collections.Generic.IComparer<Player>
        {
            public int Compare(Player x, Player y)
            {
                return x.Lot - y.Lot;
            }
        }

        #region get/set
        public Board Board
        {
            get { return board; }
        }

        public bool PenaltyFor3Doublets
        {
            get { return penaltyFor3Doublets; }
            set { penaltyFor3Doublets = value; }
        }

        /// <summary>
        /// Builds a new list on every call, holding the pawns of every player whose type is not
        /// NONE.
        /// </summary>
        public List<Pawn> AllPawns
        {
            get
            {
                List<Pawn> res = new List<Pawn>();
                foreach (Player p in board.Players)
                {
                    if (p.Type != PlayerType.NONE)
                    {
                        res.AddRange(p.Pawns);
                    }
                }
                return res;
            }
        }

        public Player TurnPlayer
        {
            get { return turnPlayer; }
        }

        public bool CanProceedToNextTurn
        {
            get { return canProceedToNextTurn; }
        }

        public bool AutoNextTurn
        {
            set { autoNextTurn = value; }
            get { return autoNextTurn; }
        }

        public int Place
        {
            get { return place; }
        }
        #endregion

        /// <summary>
        /// Throws once so that dices holds two Dice before NextTurn compares their values; no
        /// OnDicesChanged handler can be attached yet, so there is no rethrow.
        /// </summary>
        public Game()
        {
            ThrowDices();
        }

        /// <summary>
        /// Only the active players take part; DrawLots reads players[0], so at least one player
        /// must have a type other than NONE.
        /// </summary>
        public void NewGame()
        {
            place = 1;
            List<Player> players = new List<Player>();
            foreach (Player p in board.Players)
            {
                if (p.Type != PlayerType.NONE)
                {
                    players.Add(p);
                }
            }

            Player firstTurn = DrawLots(players);
            // clearLots also sets turnPlayer to null, which is what makes NextTurn take firstTurn
            // instead of rotating.
            clearLots();
            NextTurn(firstTurn);
        }

        /// <summary>
        /// return first turn player
        /// </summary>
        /// <param name="players"></param>
        /// <returns></returns>
        private Player DrawLots(List<Player> players)
        {
            // Each player's lot is the first die of a fresh throw, and turnPlayer is set so
            // OnDrawLots handlers can show who is throwing.
            foreach (Player p in players)
            {
                turnPlayer = p;
                int[] dices = DiceBox.Throw();
                p.Lot = dices[0];
                if (OnDrawLots != null) OnDrawLots();
            }

            // Sorts the caller's list in place; ties at the lowest lot are collected below.
            players.Sort(new PlayerByLotComparer());
            List<Player> minimumLots = new List<Player>();
            minimumLots.Add(players[0]);
            int i;
            for (i = 1; i < players.Count; i++)
            {
                if (players[i].Lot == players[0].Lot)
                {
                    minimumLots.Add(players[i]);
                }
            }
            clearLots();
            if (OnDrawLots != null) OnDrawLots();
            // The lowest lot wins; on a tie only the tied players draw again, e.g. lots 2, 5, 2
            // send the two players who threw 2 into another round.
            if (minimumLots.Count == 1)
            {
                return minimumLots[0];
            }
            else
            {
                return DrawLots(minimumLots);
            }
        }

        /// <summary>
        /// Resets every board player, including those of type NONE; -1 marks that no lot has been
        /// drawn.
        /// </summary>
        private void clearLots()
        {
            turnPlayer = null;
            foreach (Player p in board.Players)
            {
                p.Lot = -1;
            }
        }

        /// <summary>
        /// Starts a fresh board and stops turn flow before OnGameEnd runs; the flag only tells
        /// handlers whether to show the end dialog.
        /// </summary>
        public void EndGame(bool showEndGameDialog)
        {
            board = new Board();
            turnPlayer = null;
            canProceedToNextTurn = false;
            if (OnGameEnd != null)
                OnGameEnd(showEndGameDialog);
        }

        /// <summary>
        /// The argument matters only when there is no current player, e.g. right after NewGame; a
        /// null argument then gives the turn to RED.
        /// </summary>
        public void NextTurn(Player firstTurnPlayer)
        {
            clearTurnPlayer();
            if (turnPlayer == null)
            {
                if (firstTurnPlayer != null)
                {
                    turnPlayer = firstTurnPlayer;
                }
                else
                {
                    turnPlayer = board[PlayerColor.RED];
                }
            }
            else if (dices[0].Value != dices[1].Value || turnPlayer.IsFinished || turnPlayer.GotPenalty)
            {
                turnPlayer.GotPenalty = false;
                doubletsInARow = 0;
                int _tries = 0;
                // Steps through colours from the current one, wrapping from GREEN to RED, skipping
                // players of type NONE and finished players.
                do
                {
                    if (turnPlayer == board[PlayerColor.GREEN])
                    {
                        turnPlayer = board[PlayerColor.RED];
                    }
                    else
                    {
                        turnPlayer = board[turnPlayer.Color + 1];
                    }
                    _tries++;
                    if (turnPlayer.Type != PlayerType.NONE && !turnPlayer.IsFinished) break;
                } while (_tries < 5);
                // After five steps without an eligible player the turn state is cleared and
                // nothing starts, with no events fired.
                if (_tries >= 5)
                {
                    clearTurn();
                    turnPlayer = null;
                    return;
                }
            }
            processNextTurn();
        }   

        /// <summary>
        /// Runs one turn from the throw onward; for computers it may recurse through EndTurn into
        /// the next turn on the same call stack.
        /// </summary>
        private void processNextTurn()
        {
            clearTurn();

            canProceedToNextTurn = false;
            if (OnTurnStart != null)
                OnTurnStart(turnPlayer, false);
            ThrowDices();

            if (dices[0].Value == dices[1].Value)
            { // ak dve rovnake tak penalizujem
                doubletsInARow++;
                // The third doublet in a row only matters when PenaltyFor3Doublets is on;
                // otherwise the count keeps rising and play goes on.
                if (doubletsInARow == 3)
                {
                    if (penaltyFor3Doublets)
                    {
                        clearTurn();
                        board.PenaltyFor3Doublets(turnPlayer);
                        if (OnPenalty != null) OnPenalty(turnPlayer);
                        // Passes manual as true, so EndTurn moves on even without autoNextTurn;
                        // because the dice still show a doublet, NextTurn rotates only if the
                        // player is marked penalised or finished.
                        EndTurn(true, true);
                        return;
                    }
                }
            }
            else
            {
                doubletsInARow = 0;
            }

            bool hasMoves = hasAvailableMoves(turnPlayer);
            // A human turn makes processTurn return false, leaving the turn open for MovePawn and
            // EndTurn calls; with no moves at all the turn ends at once, and since
            // canProceedToNextTurn was cleared above, noMoves is normally true.
            if (!hasMoves || processTurn())
            {
                EndTurn(false, !hasMoves && !canProceedToNextTurn);
            }
        }

        /// <summary>
        /// Setting it stops EndTurn right after OnTurnEnd, so no game-end check and no next turn
        /// follow; it is only checked when OnTurnEnd has a handler.
        /// </summary>
        public bool IsExit
        {
            set { exitGame = value; }
            get { return exitGame; }
        }

        /// <summary>
        /// Ends the current turn: dice and bonus are cleared before OnTurnEnd, then ContinueGame
        /// picks what follows.
        /// </summary>
        public void EndTurn(bool manual, bool noMoves)
        {
            canProceedToNextTurn = true;
            clearTurn();
            if (OnTurnEnd != null)
            {
                OnTurnEnd(turnPlayer, manual, noMoves);
                if (exitGame) return;
            }
            int cont = ContinueGame(turnPlayer);
            if (cont > 0)
            {
                // With cont 1 the next turn starts only for a manual end or with autoNextTurn;
                // cont 2, a player just finished and accepted, always moves on.
                if (autoNextTurn || manual || cont == 2)
                {
                    NextTurn(null);
                }
            }
            else
            {
                // cont -1 (every active pawn at EXIT) ends with the dialog, cont -2 (finish
                // refused by the handler) ends without it.
                EndGame(!(cont == -2));
            }
        }

        /// <summary>
        /// a positive value means the game should continue, otherwise the game ends
        /// </summary>
        /// <returns></returns>
        public int ContinueGame(Player p)
        {
            // The game is over only when every pawn of every active player is at EXIT; the break
            // leaves just the inner loop.
            bool weWon = true;
            foreach (Player player in board.Players)
            {
                if (player.Type != PlayerType.NONE)
                {
                    foreach (Pawn pawn in player.Pawns)
                    {
                        if (pawn.BoardPosition != BoardPosition.EXIT)
                        {
                            weWon = false;
                            break;
                        }
                    }
                }
            }
            if (weWon)
            {
                return -1;
            }
            else
            {
                bool playerFinished = true;
                foreach (Pawn pawn in p.Pawns)
                {
                    if (pawn.BoardPosition != BoardPosition.EXIT)
                    {
                        playerFinished = false;
                        break;
                    }
                }
                // Without an OnPlayerFinished handler a finished player still yields 1, so place
                // is not advanced.
                if (playerFinished)
                {
                    if (OnPlayerFinished != null)
                    {
                        if (OnPlayerFinished(p))
                        {
                            place++;
                            return 2;
                        }
                        return -2;
                    }
                }
                return 1;
            }
        }

        /// <summary>
        /// Deselects the current player's pawns and resets CurseIndex to int.MinValue.
        /// </summary>
        private void clearTurnPlayer()
        {
            if (turnPlayer != null)
            {
                foreach (Pawn p in turnPlayer.Pawns)
                {
                    p.IsSelected = false;
                    p.CurseIndex = int.MinValue;
                }
            }
        }

        /// <summary>
        /// Besides clearing the player's pawns, spends both dice and the bonus so no further moves
        /// come from this throw until the next ThrowDices.
        /// </summary>
        private void clearTurn()
        {
            clearTurnPlayer();
            bonus = Bonus.NONE;
            if (OnBonusChanged != null)
                OnBonusChanged();
            foreach (Dice d in dices)
            {
                d.IsDisabled = true;
            }
        }

        /// <summary>
        /// Returns false for a human so the turn stays open; for any other active player the moves
        /// are played here and OnComputerTurn fires after them, returning true so processNextTurn
        /// ends the turn.
        /// </summary>
        private bool processTurn()
        {
            if (turnPlayer.IsHuman)
            {
                if (OnPlayerTurn != null)
                    OnPlayerTurn(turnPlayer, true);
                return false;
            }

            if (turnPlayer.Type != PlayerType.NONE)
            {
                log = new StringBuilder();
                computerTurn();
                if (OnComputerTurn != null)
                    OnComputerTurn(turnPlayer, false);
            }

            return true;
        }

        /// <summary>
        /// Plays moves until none are left or MostWeightedMove returns NaN; each MovePawn spends
        /// dice or bonus, which is what ends the loop.
        /// </summary>
        private void computerTurn()
        {
            while (hasAvailableMoves(turnPlayer))
            {
                Pawn selectedPawn = null;
                Move selectedMove = null;

                // NaN covers both a rejected move and having no candidate at all, e.g. when every
                // available move passes through the exit.
                double res = MostWeightedMove(turnPlayer, out selectedPawn
                    , out selectedMove);
                if (double.IsNaN(res)) break; //the not accepted
                if (selectedPawn != null)
                {
                    MovePawn(selectedPawn, selectedMove);
                }
            }
        }

        /// <summary>
        /// Picks the best move across all the player's pawns by lookahead score; selectedPawn and
        /// selectedMove stay null when nothing qualifies.
        /// </summary>
        public double MostWeightedMove(Player player, out Pawn selectedPawn,
            out Move selectedMove)
        {
            double weight = double.NaN;
            selectedPawn = null;
            selectedMove = null;
            log.Append("Weighting ").Append(player.ToString()).Append("\r\n");


            foreach (Pawn pawn in player.Pawns)
            {
                log.Append("WeightMove for pawn ").Append(pawn.ToString()).Append("\r\n");
                Move[] moves = GetAvailableMoves(pawn);
                if (moves != null && moves.Length > 0)
                {
                    log.Append("\t").Append(moves.Length).Append(" moves").Append("\r\n");
                    foreach (Move move in moves)
                    {
                        // Moves that the board reports as passing through the exit are never
                        // candidates for the computer.
                        if (!board.MoveThroughExit(pawn, move)) 
                        {
                            double currentWeight = WeightMove(this, pawn, move, true);
                            int currentRel = Board.AbsoluteToRelative(move.Index,pawn.Color);
                            int selectedRel = selectedMove == null ? 0 :
                                Board.AbsoluteToRelative(selectedMove.Index,pawn.Color);
                            // Ties go to the target farther along the player's own track, e.g. two
                            // moves scoring 150 with relative targets 20 and 35 pick 35; before
                            // any selection selectedRel is 0.
                            if (double.IsNaN(weight) || 
                                currentWeight > weight ||
                                ((currentWeight == weight) && (currentRel > selectedRel)))
                            {
                                weight = currentWeight;
                                selectedPawn = pawn;
                                selectedMove = move;
                            }
                            log.Append("\tmove ").Append(move.ToString()).
                                Append("=").Append(currentWeight).Append("\r\n");
                            log.Append("\t=======\r\n");
                        }
                    }
                }
                else
                {
                    log.Append("\t No moves\r\n");
                }
            }
            // Only types above COMPUTER_NORMAL reject moves. The check also needs
            // canProceedToNextTurn, which MovePawn sets, so the first move of a turn is always
            // accepted. For example, if the position scores 100 before moving, a follow-up move
            // below 75 is refused.
            if (selectedPawn != null && player.Type > PlayerType.COMPUTER_NORMAL)
            {//check if preffered move is accpetable..., not for first try
                // Scores the board as it stands before the chosen move, from the selected pawn's
                // colour.
                double prefWeight = CalculateWeight(board, selectedPawn);
                if (canProceedToNextTurn && weight < RejectMoveMultiplier * prefWeight)
                {
                    log.Append("*unaccepted: ").Append(prefWeight).Append(" vs ").Append(weight).Append("\r\n");
                    return double.NaN; //try again...
                }
            }
            log.Append("*accepted: ").Append(selectedPawn).Append(" to [").Append(weight).Append("]\r\n");
            return weight;
        }

        /// <summary>
        /// Used only in MostWeightedMove's acceptance check.
        /// </summary>
        double RejectMoveMultiplier = 0.75;

        /// <summary>
        /// algorithm for computerMove
        /// </summary>
        /// <param name="originalGame"></param>
        /// <param name="originalPawn"></param>
        /// <param name="originalMove"></param>
        /// <returns></returns>
        public double WeightMove(Game originalGame, Pawn originalPawn,
            Move originalMove, bool logging)
        {
            // The copy comes from Save and Load, so it has no event handlers and needs a current
            // turn player; moving on it leaves the real game untouched.
            Game game = originalGame.copy();

            // The original pawn belongs to the original board, so its counterpart in the copy must
            // be found before moving.
            Pawn pawn = game.Board.findPawn(originalPawn);
            game.MovePawn(pawn, originalMove);

            // Score of the position right after this move; only this top-level call logs, and the
            // recursive calls pass false.
            double weight = CalculateWeight(game.Board, pawn, logging);

            // Lookahead: every further move of the same colour with the dice left in the copy is
            // tried recursively, and the best score reached replaces this one, so a move is worth
            // the best position it can lead to this turn.
            foreach (Pawn currentPawn in game.Board[pawn.Color].Pawns)
            {
                Move[] moves = game.GetAvailableMoves(currentPawn);
                if (moves != null && moves.Length > 0)
                {
                    foreach (Move move in moves)
                    {
                        double currentWeight = WeightMove(game, currentPawn, move, false);
                        if (currentWeight > weight)
                        {
                            weight = currentWeight;
                        }
                    }
                }
            }
            return weight;
        }

        public double CalculateWeight(Board board, Pawn p)
        {
            return CalculateWeight(board, p, false);
        }

        /// <summary>
        /// Scores the board for p's colour only; the pawn itself just supplies the colour. For
        /// example, two pawns on the board, one on escape, five opponent pawns on the board and one
        /// free to exit give 100 + 80 - 50 + 2 = 132 before the tier terms.
        /// </summary>
        public double CalculateWeight(Board board, Pawn p, bool logging)
        {
            PlayerType ourType = board[p.Color].Type;
            double weight = 0;


            double playerPawnsOnBoard = getPlayerPawnsOnBoard(board, p.Color)
                * PlayerPawnsOnBoardWeight;
            weight += playerPawnsOnBoard;

            double playerPawnsOnEscape = getPlayerPawnsOnEscape(board, p.Color)
                * PlayerPawnsOnEscapeWeight;
            weight += playerPawnsOnEscape;

            double playerPawnsOnExit = getPlayerPawnsOnExit(board, p.Color)
                * PlayerPawnsOnExitWeight;
            weight += playerPawnsOnExit;

            double opponentsPawnsOnBoard = getOpponentsPawnsOnBoard(board, p.Color)
                * OpponentsPawnsOnBoardWeight;
            weight += opponentsPawnsOnBoard;

            double freeToExitPawns = getFreeToExitPawns(board, p.Color)
                * FreeToExitPawnsWeight;
            weight += freeToExitPawns;

            double opponentsPawnsBlocked = getOpponentsPawnsBlockedWeight(board, p.Color)
                * OpponentsPawnsBlockedWeight;
            weight += opponentsPawnsBlocked;


            // COMPUTER_NORMAL and above add distance and risk terms; COMPUTER_ADVANCED and above
            // also add attack chances and the home-square penalty. Easier types weigh only the
            // pawn counts.
            if (ourType >= PlayerType.COMPUTER_NORMAL)
            {
                double minDistanceToEscape = getMinDistanceToEscape(board, p.Color)
                    * MaxDistanceToEscapeWeight;
                weight += minDistanceToEscape;

                double chanceToBeHitByOpponentsPawn = getChanceToBeHitByOpponentsPawn(
                    board, p.Color) * ChanceToBeHitByOpponentsPawnWeight;
                weight += chanceToBeHitByOpponentsPawn;
            }

            if (ourType >= PlayerType.COMPUTER_ADVANCED)
            {
                double chanceToHitOpponentsPawn = getChanceToHitOpponentsPawn(board,
                    p.Color) * ChanceToHitOpponentsPawnWeight;
                weight += chanceToHitOpponentsPawn;

                double onOpponentsMoveCount = getOnOpponentsMoveCount(board,
                    p.Color) * MoveOnOpponentsHomeWeight;
                weight += onOpponentsMoveCount;
            }


            return weight;
        }

        /// <summary>
        /// Only pawns on BOARD are examined.
        /// </summary>
        public int getOnOpponentsMoveCount(Board board, PlayerColor color)
        {
            int cnt = 0;
            foreach (Pawn p in board[color].Pawns)
            {
                if (p.BoardPosition == BoardPosition.BOARD)
                {
                    // Counts our pawns resting on another colour's home square; COMPUTER_ADVANCED
                    // players are penalised for them.
                    if (Board.IsHome(p.Index) && p.Index != Board.Home(color))
                    {
                        cnt++;
                    }
                }
            }
            return cnt;
        }

        public double getMinDistanceToEscape(Board board, PlayerColor color)
        {
            // A player with no pawns on the board reports RELATIVE_ESCAPE_INDEX, which the negative
            // weight scores as the worst distance.
            int minDist = Board.RELATIVE_ESCAPE_INDEX;
            foreach (Pawn p in board[color].Pawns)
            {
                if (p.BoardPosition == BoardPosition.BOARD)
                {
                    int relIndex = Board.AbsoluteToRelative(p.Index, color);
                    // Distance left along the player's own track; for a pawn five squares short of
                    // escape this is 5, scored as -0.5.
                    int distance = Board.RELATIVE_ESCAPE_INDEX - relIndex;
                    if (distance < minDist)
                    {
                        minDist = distance;
                    }
                }
            }
            return minDist;
        }

        public int getPlayerPawnsOnBoard(Board board, PlayerColor color)
        {
            return getPlayerPawnsOnPosition(board, color, BoardPosition.BOARD);
        }

        public int getPlayerPawnsOnEscape(Board board, PlayerColor color)
        {
            return getPlayerPawnsOnPosition(board, color, BoardPosition.ESCAPE);
        }

        public int getPlayerPawnsOnExit(Board board, PlayerColor color)
        {
            return getPlayerPawnsOnPosition(board, color, BoardPosition.EXIT);
        }

        /// <summary>
        /// Counts the colour's pawns whose BoardPosition equals the given one.
        /// </summary>
        private int getPlayerPawnsOnPosition(Board board, PlayerColor color, 
            BoardPosition position)
        {
            int cnt = 0;
            foreach (Pawn p in board[color].Pawns)
            {
                if (p.BoardPosition == position)
                {
                    cnt++;
                }
            }
            return cnt;
        }

        /// <summary>
        /// Counts pawns of every other colour on the board, without checking player type.
        /// </summary>
        public int getOpponentsPawnsOnBoard(Board board, PlayerColor color)
        {
            int cnt = 0;
            foreach (Player p in board.Players)
            {
                if (p.Color != color)
                {
                    foreach (Pawn pawn in p.Pawns)
                    {
                        if (pawn.BoardPosition == BoardPosition.BOARD)
                        {
                            cnt++;
                        }
                    }
                }
            }
            return cnt;
        }

        /// <summary>
        /// Counts the colour's board pawns for which board.CanMoveRelative allows a move from their
        /// current relative index to the escape index.
        /// </summary>
        public int getFreeToExitPawns(Board board, PlayerColor color)
        {
            int cnt = 0;
            foreach (Pawn p in board[color].Pawns)
            {
                if (p.BoardPosition == BoardPosition.BOARD)
                {
                    int relIndex = Board.AbsoluteToRelative(p.Index, color);
                    if (board.CanMoveRelative(p, relIndex, Board.RELATIVE_ESCAPE_INDEX, false))
                    {
                        cnt++;
                    }
                }
            }
            return cnt;
        }

        /// <summary>
        /// Collects the distances, 1 to 12 ahead of each own pawn, at which a lone opponent pawn
        /// not on a tower square stands; the scan stops at a square holding two pawns. Distances
        /// are merged across pawns, so the same distance counts once.
        /// </summary>
        public double getChanceToHitOpponentsPawn(Board board, PlayerColor color)
        {
            List<int> moves = new List<int>();
            foreach (Pawn p in board[color].Pawns)
            {
                if (p.BoardPosition == BoardPosition.BOARD)
                {
                    for (int i = 1; i <= 12; i++)
                    {
                        int absIndex = Board.RelativeToAbsolute(Board.AbsoluteToRelative(p.Index, color) + i, color);
                        Pawn[] otherPawns = board[absIndex];
                        if (otherPawns != null)
                        {
                            if (otherPawns.Length == 2)
                            {
                                break; //nemozem pokracovat...
                            }
                            else 
                            {
                                if (otherPawns[0].Color != color
                                    && !Board.IsTower(otherPawns[0].Index)
                                    && !moves.Contains(i))
                                {
                                    moves.Add(i);
                                }
                            }
                        }
                    }
                }
            }
            return getChanceForMoves(moves);
        }

        /// <summary>
        /// Mirror of the hit search: looks 1 to 12 squares ahead of every opponent pawn along that
        /// opponent's track for a lone pawn of ours not on a tower square, stopping at two-pawn
        /// squares, merging distances across all opponents.
        /// </summary>
        public double getChanceToBeHitByOpponentsPawn(Board board, PlayerColor color)
        {
            List<int> moves = new List<int>();
            foreach (Player p in board.Players)
            {
                if (p.Color != color)
                {
                    foreach (Pawn pawn in p.Pawns)
                    {
                        if (pawn.BoardPosition == BoardPosition.BOARD)
                        {
                            for (int i = 1; i <= 12; i++)
                            {
                                int absIndex = Board.RelativeToAbsolute(
                                    Board.AbsoluteToRelative(pawn.Index, p.Color) + i, p.Color);
                                Pawn[] otherPawns = board[absIndex];
                                if (otherPawns != null)
                                {
                                    if (otherPawns.Length == 2)
                                    {
                                        break; //nemozem pokracovat...
                                    }
                                    else
                                    {
                                        if (otherPawns[0].Color == color
                                            && !Board.IsTower(otherPawns[0].Index)
                                            && !moves.Contains(i))
                                        {
                                            moves.Add(i);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return getChanceForMoves(moves);
        }

        /// <summary>
        /// For each dice combination in DiceBox.AllDices and each distance, counts a hit when
        /// either die or their sum equals it; one throw matching two distances counts twice, so the
        /// result can exceed 10. For example, 15 matches give 10 * 15 / 36 ≈ 4.17; an empty list
        /// gives 0.
        /// </summary>
        private double getChanceForMoves(List<int> moves)
        {
            int pocet = 0;
            if (moves.Count > 0)
            {
                foreach (int[] dice in DiceBox.AllDices)
                {
                    for (int j = 0; j < moves.Count; j++)
                    {
                        int move = moves[j];
                        if (dice[0] == move || dice[1] == move
                            || dice[0] + dice[1] == move)
                        {
                            pocet++;
                        }
                    }
                }
                
            }
            return 10.0 * pocet / (6 * 6);
        }



        /// <summary>
        /// For each blockade headed by our colour, counts every opponent board pawn that has it
        /// ahead on its own track and not past the escape index; a pawn behind two of our blockades
        /// counts twice.
        /// </summary>
        public int getOpponentsPawnsBlockedWeight(Board board, PlayerColor color)
        {
            int cnt = 0;
            foreach (int blockAbsIndex in board.Blockades)
            {
                if (board[blockAbsIndex][0].Color == color)
                {//nasa blokada
                    foreach (Player p in board.Players)
                    {
                        if (p.Color != color)
                        {
                            int blockRelIndex = Board.AbsoluteToRelative(blockAbsIndex, p.Color);
                            foreach (Pawn pawn in p.Pawns)
                            {
                                if (pawn.BoardPosition == BoardPosition.BOARD)
                                {
                                    int pawnRelIndex = Board.AbsoluteToRelative(pawn.Index, p.Color);
                                    // E.g. an opponent pawn at its relative index 12 with our
                                    // blockade at that opponent's relative 30 counts, provided 30
                                    // is not beyond RELATIVE_ESCAPE_INDEX.
                                    if (blockRelIndex > pawnRelIndex && blockRelIndex <= Board.RELATIVE_ESCAPE_INDEX)
                                    {
                                        cnt++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return cnt;
        }

        /// <summary>
        /// Each throw builds a new array of enabled dice whose length follows DiceBox.Throw;
        /// OnDicesChanged sees attempts 0, 1, … and can force a rethrow, while without a handler
        /// there is one throw.
        /// </summary>
        public void ThrowDices()
        {
            int attempt = 0;
            do
            {
                lock (dicesLock)
                {
                    int[] values = DiceBox.Throw();
                    dices = new Dice[values.Length];
                    for (int i = 0; i < values.Length; i++)
                    {
                        dices[i] = new Dice(values[i], false);
                    }
                }
            } while (OnDicesChanged != null && OnDicesChanged(dices, attempt++));
        }

        public Dice[] Dices
        {
            get { return dices; }
            set { dices = value; }
        }

        public Bonus Bonus
        {
            set { bonus = value; }
            get { return bonus; }
        }

        /// <summary>
        /// Returns null for a null pawn or one already at EXIT; otherwise the step values come from
        /// the unspent dice and bonus and the board turns them into moves. Callers treat null and
        /// empty alike.
        /// </summary>
        public Move[] GetAvailableMoves(Pawn pawn)
        {
            if (pawn == null || pawn.BoardPosition == BoardPosition.EXIT)
            {
                return null;
            }

            int[] results = DiceBox.AllMoves(dices, bonus);
            return board.AllMoves(pawn, results);
        }

        /// <summary>
        /// Dice are spent before the board moves, so a step no dice combination explains throws
        /// before the board changes; the bonus afterwards is whatever the board move returns.
        /// </summary>
        public void MovePawn(Pawn p, Move move)
        {
            if (p == null)
            {
                throw new Exception("No selected pawns");
            }

            if (OnBeforeMove != null) OnBeforeMove(p, move);
            processDices(p, move);
            bonus = board.MovePawn(p, move.Index);
            canProceedToNextTurn = true;

            // Recomputes IsFinished for the turn player, which NextTurn uses to skip players who
            // have finished.
            if (turnPlayer != null)
            {
                turnPlayer.IsFinished = true;
                foreach (Pawn pp in turnPlayer.Pawns)
                {
                    if (pp.BoardPosition != BoardPosition.EXIT)
                    {
                        turnPlayer.IsFinished = false;
                        break;
                    }
                }
            }

            if (OnAfterMove != null) OnAfterMove(p, move);
            // A human who has just finished gets the turn ended automatically, as a manual end.
            if (turnPlayer != null && turnPlayer.IsHuman && turnPlayer.IsFinished)
                EndTurn(true, true);
        }

        /// <summary>
        /// Spends dice for a move of move.Dice steps, trying in order: the bonus alone, one die
        /// with or without the bonus, then both dice with or without it. With dice 3 and 5, and a
        /// bonus that matches none of these sums, a move of 5 disables only the 5, while 8 disables
        /// both.
        /// </summary>
        private void processDices(Pawn p, Move move)
        {
            int bonusVal = (int)bonus;
            int sum = move.Dice;
            if (bonusVal == sum)
            {
                bonus = Bonus.NONE;
                return;
            }

            foreach (Dice d in dices)
            {
                // The first matching die in array order is taken, so with a doublet the first die
                // is spent first.
                if (!d.IsDisabled && (d.Value == sum || d.Value + bonusVal == sum))
                {
                    d.IsDisabled = true;
                    if (d.Value + bonusVal == sum)
                    {
                        bonus = Bonus.NONE;
                    }
                    return;
                }
            }

            if (!dices[0].IsDisabled && !dices[1].IsDisabled)
            {
                int total = dices[0].Value + dices[1].Value;
                if (total == sum || total + bonusVal == sum)
                {
                    dices[0].IsDisabled = true;
                    dices[1].IsDisabled = true;
                    if (total + bonusVal == sum)
                    {
                        bonus = Bonus.NONE;
                    }
                    return;
                }
            }

            throw new Exception("Unable to process dices [" + dices[0] + "," +
                dices[1] + "] for move " + move + " for pawn " + p);
        }

        /// <summary>
        /// True as soon as any pawn has a move with the unspent dice and bonus.
        /// </summary>
        private bool hasAvailableMoves(Player player)
        {
            foreach (Pawn pawn in player.Pawns)
            {
                Move[] moves = GetAvailableMoves(pawn);
                if (moves != null && moves.Length > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The binary order written here is the order Load reads back; autoNextTurn, the log, event
        /// handlers and the exit flag are not saved. ToArray still works after the writer closes
        /// the stream.
        /// </summary>
        public byte[] Save()
        {
            if (turnPlayer == null)
            {
                throw new Exception("Game hasn't been started yet");
            }

            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            System.IO.BinaryWriter w = new System.IO.BinaryWriter(ms);

            try
            {
                board.Save(w);
                w.Write((int)turnPlayer.Color);
                w.Write(doubletsInARow);
                w.Write(place);
                for (int i = 0; i < 2; i++)
                {
                    dices[i].Save(w);
                }
                w.Write((int)bonus);
                w.Write(canProceedToNextTurn);
                w.Write(penaltyFor3Doublets);
            }
            finally
            {
                w.Close();
            }
            return ms.ToArray();
        }

        public static Game Load(System.IO.Stream s)
        {
            System.IO.BinaryReader r = new System.IO.BinaryReader(s);
            try
            {
                // The constructor throws dice first; the loaded dice replace them below.
                Game g = new Game();
                g.board = Board.Load(r);
                PlayerColor turnPlayerColor = (PlayerColor)r.ReadInt32();
                // The turn player is resolved against the loaded board, not the old one.
                g.turnPlayer = g.board[turnPlayerColor];
                g.doubletsInARow = r.ReadInt32();
                g.place = r.ReadInt32();
                for (int i = 0; i < 2; i++)
                {
                    g.dices[i] = Dice.Load(r);
                }
                g.bonus = (Bonus)r.ReadInt32();
                g.canProceedToNextTurn = r.ReadBoolean();
                g.penaltyFor3Doublets = r.ReadBoolean();
                return g;
            }
            finally
            {
                // Closing the reader also closes the stream passed in.
                r.Close();
            }
        }

        /// <summary>
        /// Deep copy through a Save/Load round trip; it needs a current turn player and carries no
        /// event handlers.
        /// </summary>
        private Game copy()
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream(Save());
            return Load(ms);
        }

        /// <summary>
        /// Volatile so a value set from another thread is seen by EndTurn.
        /// </summary>
        private volatile bool exitGame = false;
    }
}
