/*
 * Models the 68-cell track, the home slots, the escape lanes and the exit for four colors, and
 * works out and applies pawn moves. Static tables and the Absolute/Relative converters map each
 * color's own view of the track, where relative 0 is its home cell and relative 63 its escape
 * entry, onto shared absolute cells. An instance holds the four players plus two indexes that must
 * follow the pawns: occupied track cells and blockade cells. AllMoves lists candidate targets
 * through CanMoveRelative, MovePawn applies a chosen one and keeps both indexes in step, and Load
 * rebuilds them from saved pawn state.
 */
using System.Collections.Generic;
using System;
using System.IO;

namespace ParcheesiGame

{
    public class Board
    {
        /// <summary>
        /// Home slots are negative like escape lane cells; a pawn's BoardPosition tells the two
        /// apart.
        /// </summary>
        public const int HOME_INDEX_1 = -1;
        public const int HOME_INDEX_2 = -2;
        public const int HOME_INDEX_3 = -3;
        public const int HOME_INDEX_4 = -4;
        /// <summary>
        /// Exit slot numbers, which MoveToExit hands out in the order pawns arrive.
        /// </summary>
        public const int EXIT_INDEX_1 = 0;
        public const int EXIT_INDEX_2 = 1;
        public const int EXIT_INDEX_3 = 2;
        public const int EXIT_INDEX_4 = 3;
        /// <summary>
        /// Last escape lane index: a move landing exactly here takes the pawn off the board, and
        /// AllMoves drops any move that would go beyond it.
        /// </summary>
        public const int BOARD_EXIT_INDEX = -8;
        public const int LENGTH = 68;

        /// <summary>
        /// Last relative track cell before the lane; going past it turns into lane index 63 minus
        /// the target, so relative 64 maps to -1.
        /// </summary>
        public const int RELATIVE_ESCAPE_INDEX = 63;

        public const int RELATIVE_HOME_INDEX = 0;


        /// <summary>
        /// Used as a set, since only key presence is read. It includes every home cell and every
        /// escape entry cell; a lone enemy on any of them can be captured only on the mover's own
        /// home cell.
        /// </summary>
        private static Dictionary<int, bool> towerCells = new Dictionary<int, bool>();
        /// <summary>
        /// Absolute home cell per color; AbsoluteToRelative subtracts this value to get the color's
        /// own frame.
        /// </summary>
        private static Dictionary<PlayerColor, int> homeCells = new Dictionary<PlayerColor, int>();
        /// <summary>
        /// The first item is the absolute cell equal to relative 63 for that color, e.g. GREEN 63 +
        /// 17 - 68 = 12; the other two are only handed out by EscapeDirections.
        /// </summary>
        private static Dictionary<PlayerColor, int[]> escapeCells = new Dictionary<PlayerColor, int[]>();

        static Board()
        {
            addTowerCells(0, 7, 12, 17, 24, 29, 34, 41, 46, 51, 58, 63);

            homeCells[PlayerColor.RED] = 0;
            homeCells[PlayerColor.GREEN] = 17;
            homeCells[PlayerColor.BLUE] = 34;
            homeCells[PlayerColor.YELLOW] = 51;

            escapeCells[PlayerColor.RED] = new int[3] { 63, 0, 1 };
            escapeCells[PlayerColor.GREEN] = new int[3] { 12, 1, 0 };
            escapeCells[PlayerColor.BLUE] = new int[3] { 29, 0, -1 };
            escapeCells[PlayerColor.YELLOW] = new int[3] { 46, -1, 0 };
        }

        private static void addTowerCells(params int[] indicies)
        {
            foreach (int i in indicies)
            {
                towerCells[i] = true;
            }
        }

        public static bool IsTower(int index)
        {
            return towerCells.ContainsKey(index);
        }

        /// <summary>
        /// True for the home cell of any color; Home gives one color's cell.
        /// </summary>
        public static bool IsHome(int index)
        {
            return homeCells.ContainsValue(index);
        }

        public static int Home(PlayerColor color)
        {
            return homeCells[color];
        }

        public static int Escape(PlayerColor color)
        {
            return escapeCells[color][0];
        }

        public static int[] EscapeDirections(PlayerColor color)
        {
            return escapeCells[color];
        }

        /// <summary>
        /// Negative indices (home slots, lane, exit) pass through unchanged. Example: absolute 10
        /// for GREEN gives 10 - 17 = -7, wrapped to 61.
        /// </summary>
        public static int AbsoluteToRelative(int index, PlayerColor color)
        {
            if (index < 0) { return index; }
            index -= homeCells[color];
            if (index < 0) { index += LENGTH; }
            return index;
        }

        /// <summary>
        /// Inverse of AbsoluteToRelative: GREEN relative 61 gives 61 + 17 = 78, wrapped to 10. It
        /// wraps only once, so the input must be below 68.
        /// </summary>
        public static int RelativeToAbsolute(int index, PlayerColor color)
        {
            if (index < 0) { return index; }
            index += homeCells[color];
            if (index >= LENGTH) { index -= LENGTH; }
            return index;
        }

        /// <summary>
        /// Indexed by the color's enum value; the constructor and Load fill all four slots.
        /// </summary>
        private Player[] players = new Player[4];

        /// <summary>
        /// Maps an absolute track cell to the one or two pawns standing there; empty cells have no
        /// key. Lane, home and exited pawns are never stored here.
        /// </summary>
        private Dictionary<int, Pawn[]> pawns = new Dictionary<int, Pawn[]>();

        /// <summary>
        /// Set of absolute cells holding two same-color pawns; MovePawn, PenaltyFor3Doublets and
        /// Load keep it matching the two-pawn entries in pawns.
        /// </summary>
        private Dictionary<int, bool> blockades = new Dictionary<int, bool>();

        public Board()
        {
            players[(int)PlayerColor.RED] = new Player(PlayerColor.RED, PlayerType.NONE);
            players[(int)PlayerColor.GREEN] = new Player(PlayerColor.GREEN, PlayerType.NONE);
            players[(int)PlayerColor.BLUE] = new Player(PlayerColor.BLUE, PlayerType.NONE);
            players[(int)PlayerColor.YELLOW] = new Player(PlayerColor.YELLOW, PlayerType.NONE);
        }

        public Player this[PlayerColor color]
        {
            get { return players[((int)color)]; }
        }

        public Player[] Players
        {
            get
            {
                return players;
            }
        }
        /// <summary>
        /// The getter returns null for an empty cell; setting null removes the key, so HasPawn
        /// turns false.
        /// </summary>
        public Pawn[] this[int index]
        {
            get
            {
                Pawn[] p;
                pawns.TryGetValue(index, out p);
                return p;
            }
            set
            {
                if (value == null)
                {
                    pawns.Remove(index);
                    return;
                }
                pawns[index] = value;
            }
        }

        public bool HasPawn(int index)
        {
            return pawns.ContainsKey(index);
        }

        /// <summary>
        /// Returns a copy, so callers can't change the set through it.
        /// </summary>
        public int[] Blockades
        {
            get
            {
                int[] result = new int[blockades.Count];
                blockades.Keys.CopyTo(result, 0);
                return result;
            }
        }

        public void RemoveBlockade(int index)
        {
            blockades.Remove(index);
        }

        public void AddBlockade(int index)
        {
            blockades[index] = true;
        }

        /// <summary>
        /// Returns the distinct (target, die) pairs the pawn may play, where a target is absolute
        /// on the track or a negative lane index for escape or exit.
        /// </summary>
        public Move[] AllMoves(Pawn pawn, int[] dices)
        {
            List<Move> moves = new List<Move>();
            // Negative indices stay as they are, so for a lane pawn this is its lane index.
            int relativeIndex = AbsoluteToRelative(pawn.Index, pawn.Color);
            if (pawn.BoardPosition == BoardPosition.HOME)
            {
                // A home pawn can enter only with a 5, landing on its own home cell; without a 5,
                // or if entry is refused, the result is empty.
                if (Array.IndexOf(dices, 5) != -1)
                {
                    // From and to are both relative 0, so no blockade lies between them and only
                    // the home cell's occupants are checked.
                    if (CanMoveRelative(pawn, RELATIVE_HOME_INDEX, 0, false))
                    {
                        return new Move[] { new Move(RelativeToAbsolute(RELATIVE_HOME_INDEX, pawn.Color), 5) };
                    }
                }
            }
            else if (pawn.BoardPosition == BoardPosition.ESCAPE)
            {
                foreach (int dice in dices)
                {
                    // Lane indices count down toward the exit: -2 with a 3 gives -5, and anything
                    // below -8 overshoots and is skipped.
                    int newRelativeIndex = relativeIndex - dice;
                    if (newRelativeIndex >= BOARD_EXIT_INDEX)
                    {
                        if (CanMoveRelative(pawn, relativeIndex, newRelativeIndex, false))
                        {
                            Move mv = new Move(newRelativeIndex, dice);
                            // Move equality covers index and die, so a doublet yields one move,
                            // not two.
                            if (!moves.Contains(mv))
                            {
                                moves.Add(mv);
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (int dice in dices)
                {
                    int fromIndex = relativeIndex;
                    // This may exceed 67; it is wrapped below, after the escape check.
                    int relativeTo = relativeIndex + dice;

                    if (fromIndex <= RELATIVE_ESCAPE_INDEX && relativeTo > RELATIVE_ESCAPE_INDEX)
                    { // enteringEscape
                        // Example: relative 60 with a 6 gives 66, so lane index 63 - 66 = -3.
                        int escapeIndex = RELATIVE_ESCAPE_INDEX - relativeTo;
                        if (escapeIndex >= BOARD_EXIT_INDEX)
                        {
                            if (CanMoveRelative(pawn, fromIndex, escapeIndex, false))
                            {
                                Move mv = new Move(escapeIndex, dice);
                                if (!moves.Contains(mv))
                                {
                                    moves.Add(mv);
                                }
                            }
                        }
                    }
                    // The plain track target is tried as well, even when an escape move was added.
                    // Example: relative 66 with a 5 gives 71, wrapped to 3.
                    if (relativeTo >= LENGTH)
                    {
                        relativeTo -= LENGTH;
                    }
                    int toIndex = RelativeToAbsolute(relativeTo, pawn.Color);
                    if (CanMoveRelative(pawn, fromIndex, relativeTo, false))
                    {
                        Move mv = new Move(toIndex, dice);
                        if (!moves.Contains(mv))
                        {
                            moves.Add(mv);
                        }
                    }
                }
                // Only track pawns' moves are sorted, by target index ascending; lane moves keep
                // die order.
                moves.Sort();
            }

            return moves.ToArray();
        }

        /// <summary>
        /// Checks a move in the pawn's relative frame. It fails when a blockade lies in (from, to]
        /// or, unless throughPass is set, when the target cell refuses the pawn; throughPass is
        /// used for path parts whose end is not where the pawn stops.
        /// </summary>
        public bool CanMoveRelative(Pawn p, int relativeFromIndex, int relativeToIndex, bool throughPass)
        {
            // Two cases are reduced to simpler checks. A negative target means the lane; a target
            // below the start means the move wrapped past relative 67, and is checked from the
            // start to 67 without the target test, then from -1 to the target so the range begins
            // at relative 0. Example: 65 to 3 checks 65 to 67, then -1 to 3.
            if (relativeToIndex < 0)
            { //moving to escape
              //check if there is a blockade on the way
                int blockade = getFirstEscapeBlockade(p.Color);
                // Zero means no own lane blockade. Otherwise crossing or landing on that cell is
                // refused, e.g. a blockade at -3 blocks -1 to -5, and a track pawn's start is
                // always above it.
                if (blockade != 0 && relativeFromIndex > blockade && relativeToIndex <= blockade)
                {
                    return false;
                }
                //moving in escape between home and exit
                if (p.BoardPosition == BoardPosition.BOARD && relativeToIndex < 0)
                {
                    // A track pawn entering the lane must also clear its track cells up to
                    // relative 63; the target test is skipped there because the pawn does not stop
                    // on 63.
                    return CanMoveRelative(p, relativeFromIndex, RELATIVE_ESCAPE_INDEX, true);
                }
            }
            else if (relativeToIndex < relativeFromIndex)
            { //passing through
              //when return to beginnning pass through escape
              //And move from first cell
                return (relativeFromIndex < (LENGTH - 1) ? CanMoveRelative(p, relativeFromIndex, LENGTH - 1, true) : true)
                    && CanMoveRelative(p, -1, relativeToIndex, false);
            }

            // Any blockade in (from, to] blocks, including one on the target cell; the start cell
            // is excluded.
            foreach (int block in blockades.Keys)
            {
                int relativeBlock = AbsoluteToRelative(block, p.Color);
                if (relativeBlock > relativeFromIndex && relativeBlock <= relativeToIndex)
                {
                    return false;
                }
            }
            if (!throughPass)
            {
                int moveToAbsoluteIndex = RelativeToAbsolute(relativeToIndex, p.Color);
                Pawn[] pawns = this[moveToAbsoluteIndex];
                if (pawns != null)
                {
                    // Two pawns on the target always refuse another pawn, whatever their color.
                    if (pawns.Length > 1) // blockade
                    {
                        return false;
                    }
                    if (pawns[0].Color == p.Color)
                    {//Same color
                        // A lone own pawn on any home cell may be joined only on the mover's own
                        // home cell.
                        if (IsHome(moveToAbsoluteIndex))
                        {
                            return moveToAbsoluteIndex == Home(p.Color);
                        }
                        else if (p.CurseIndex == moveToAbsoluteIndex)
                        { //Can't capture curson
                            // MovePawn sets CurseIndex on the pawn left behind when its blockade
                            // broke up, naming where the partner went, so it can't rejoin that
                            // partner on the same cell.
                            return false;
                        }
                    }
                    else if (IsTower(moveToAbsoluteIndex)) //Pawn on the tower can be captured only on home cell
                    {
                        // A lone enemy on a tower or home cell is safe unless the cell is the
                        // mover's home; on a plain cell the method falls through to true, which
                        // means a capture.
                        return moveToAbsoluteIndex == Home(p.Color);
                    }
                }
            }
            // Reached for an empty target, a lone enemy on a plain cell, or a lone own pawn that
            // the mover may join as a blockade.
            return true;
        }

        /// <summary>
        /// Finds the own lane cell nearest the track that holds two pawns, or 0 if there is none. A
        /// cell counts once a second pawn with the same index is seen, and since lane indices are
        /// negative the larger one is nearer the track. Example: pairs at -2 and -5 give -2.
        /// </summary>
        private int getFirstEscapeBlockade(PlayerColor playerColor)
        {
            int minIndex = 0;
            Dictionary<int, bool> index2count = new Dictionary<int, bool>();
            foreach (Pawn p in this[playerColor].Pawns)
            {
                if (p.BoardPosition == BoardPosition.ESCAPE)
                {
                    if (index2count.ContainsKey(p.Index))
                    {
                        if ((minIndex == 0) || p.Index > minIndex)
                        {
                            minIndex = p.Index;
                        }
                    }
                    else
                    {
                        index2count[p.Index] = true;
                    }
                }
            }
            return minIndex;
        }

        /// <summary>
        /// Moves the pawn to an absolute track cell or a negative lane index, first clearing its
        /// old place and then placing it, and returns the bonus earned: DICE10 for reaching the
        /// exit, DICE20 for a capture, otherwise NONE. The move is taken as legal, but a track
        /// target holding two pawns throws.
        /// </summary>
        public Bonus MovePawn(Pawn p, int index)
        {
            Bonus b = Bonus.NONE;

            if (p.BoardPosition == BoardPosition.BOARD)
            {
                // Home pawns have no entry in pawns, so only a track pawn has a cell to clear.
                Pawn[] current = this[p.Index];
                if (current != null)
                {
                    if (current.Length > 1)
                    { // Blockade move out
                        // The partner left behind goes back to the middle of the cell and gets
                        // CurseIndex set to the destination, which CanMoveRelative then refuses to
                        // it while this pawn stands there.
                        current[0].CellPosition = CellPosition.MIDDLE;
                        current[1].CellPosition = CellPosition.MIDDLE;
                        this[p.Index] = new Pawn[] { (current[0] == p) ? current[1] : current[0] };
                        RemoveBlockade(p.Index);
                        this[p.Index][0].CurseIndex = index;
                    }
                    else
                    {
                        this[p.Index] = null;
                    }
                }
            }
            else if (p.BoardPosition == BoardPosition.ESCAPE)
            {
                Pawn[] escaped = this[p.Color].Pawns;
                // Lane blockades exist only in pawn fields, so breaking one means re-centring the
                // partner.
                foreach (Pawn escPawn in escaped)
                {// return possible blockade back
                    if (escPawn != p && escPawn.BoardPosition == BoardPosition.ESCAPE && escPawn.Index == p.Index)
                    {
                        escPawn.CellPosition = CellPosition.MIDDLE;
                        break;
                    }
                }
            }

            if (index < 0)
            {	// Escape pawns
                // Returns early, because exited pawns hold no cell and make no capture.
                if (index == BOARD_EXIT_INDEX)
                { //Exit pawn
                    MoveToExit(p);
                    return Bonus.DICE10;
                }
                Pawn existOnEscape = null;
                Pawn[] ownPawns = this[p.Color].Pawns;
                foreach (Pawn escPawn in ownPawns)
                { //move
                    // Only the first matching own pawn is paired with this one.
                    if (escPawn != p && escPawn.BoardPosition == BoardPosition.ESCAPE &&
                            escPawn.Index == index)
                    {
                        existOnEscape = escPawn;
                        break;
                    }
                }
                if (existOnEscape != null)
                { //blockade
                    existOnEscape.CellPosition = CellPosition.LEFT;
                    p.CellPosition = CellPosition.RIGHT;
                }
                else
                { // alone
                    p.CellPosition = CellPosition.MIDDLE;
                }
                p.BoardPosition = BoardPosition.ESCAPE;
                p.Index = index;
                p.IsSelected = false;
            }
            else
            { // Table pawns
                Pawn[] pawns = this[index];
                if (pawns != null)
                {
                    if (pawns.Length > 1)
                    {
                        throw new Exception("Unable to move pawn from " + p.Index + " to blockade on " + index);
                    }

                    // Only a lone pawn can be here: the same color forms a blockade, and any other
                    // color is captured and sent home.
                    if (pawns[0].Color == p.Color)
                    { //own blockade
                        pawns = new Pawn[] { pawns[0], p };
                        pawns[0].CellPosition = CellPosition.LEFT;
                        pawns[1].CellPosition = CellPosition.RIGHT;
                        this[index] = pawns;
                        AddBlockade(index);
                    }
                    else
                    { // capture
                        // MoveHome finds the owner from the captured pawn's color and gives it
                        // that player's first free home slot.
                        MoveHome(pawns[0]);
                        this[index] = new Pawn[] { p };
                        p.CellPosition = CellPosition.MIDDLE;
                        b = Bonus.DICE20;
                    }
                }
                else
                {
                    this[index] = new Pawn[] { p };
                    p.CellPosition = CellPosition.MIDDLE;
                }
                p.Index = index;
                p.IsSelected = false;
                p.BoardPosition = BoardPosition.BOARD;
            }

            return b;
        }

        /// <summary>
        /// Numbers exit slots by arrival, so with two own pawns already out the pawn gets index 2.
        /// The pawn is not counted itself, because it is still on the track or in the lane when the
        /// count runs.
        /// </summary>
        private void MoveToExit(Pawn p)
        {
            int exitedCount = 0;
            Pawn[] all = this[p.Color].Pawns;
            foreach (Pawn pawn in all)
            {
                if (pawn.BoardPosition == BoardPosition.EXIT)
                {
                    exitedCount++;
                }
            }
            p.Index = exitedCount;
            p.BoardPosition = BoardPosition.EXIT;
            p.CellPosition = CellPosition.MIDDLE;
            p.IsSelected = false;
        }

        public void MoveHome(Pawn pawn)
        {
            Player current = this[pawn.Color];
            // Tries -1, -2, -3 and -4 in order and takes the first slot the owner reports free; it
            // throws if all four are taken.
            for (int index = HOME_INDEX_1; index >= HOME_INDEX_4; index--)
            {
                if (!current.HasPawnOn(index))
                {
                    pawn.Index = index;
                    pawn.CellPosition = CellPosition.MIDDLE;
                    pawn.BoardPosition = BoardPosition.HOME;
                    pawn.IsSelected = false;
                    return;
                }
            }
            throw new Exception("Unable to move pawn from " + pawn.Index + " to home");
        }

        /// <summary>
        /// Writes only the players; the cell and blockade indexes are rebuilt by Load, which must
        /// read players back in this same order.
        /// </summary>
        internal void Save(BinaryWriter w)
        {
            foreach (Player p in players)
            {
                p.Save(w);
            }
        }

        /// <summary>
        /// Reads four players into their slots in saved order, replacing the ones the constructor
        /// made, then rebuilds pawns and blockades from track pawns. Only same-color pawns are
        /// searched for a partner, since a different color on the same cell would have been
        /// captured. For a blockade both pawns write the cell, the second overwriting the first
        /// with the same pair reversed.
        /// </summary>
        internal static Board Load(BinaryReader r)
        {
            Board result = new Board();
            for (int i = 0; i < 4; i++)
            {
                result.players[i] = Player.Load(r);
            }
            foreach (Player p in result.players)
            {
                foreach (Pawn pw in p.Pawns)
                {
                    if (pw.BoardPosition == BoardPosition.BOARD)
                    {// Find blockade
                        Pawn exists = null;
                        foreach (Pawn b in p.Pawns)
                        {
                            if (pw != b && b.BoardPosition == BoardPosition.BOARD && b.Index == pw.Index)
                            {
                                exists = b;
                                break;
                            }
                        }
                        if (exists != null)
                        {
                            result.pawns[pw.Index] = new Pawn[] { pw, exists };
                            result.AddBlockade(pw.Index);
                        }
                        else
                        {
                            result.pawns[pw.Index] = new Pawn[] { pw };
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Tells which area a move target lies in; any move from home lands on the track.
        /// </summary>
        public BoardPosition GetPositionForIndex(Pawn p, int move)
        {
            if (p.BoardPosition == BoardPosition.HOME)
            {
                return BoardPosition.BOARD;
            }
            if (move < 0)
            {
                if (move == BOARD_EXIT_INDEX)
                {
                    return BoardPosition.EXIT;
                }
                return BoardPosition.ESCAPE;
            }
            return BoardPosition.BOARD;
        }

        /// <summary>
        /// True when the target cell holds a pawn of the mover's color, so moving there makes or
        /// joins a blockade.
        /// </summary>
        internal bool CanBlockade(Pawn p, int move)
        {
            if (HasPawn(move))
            {
                Pawn[] enemies = this[move];
                return enemies[0].Color == p.Color;
            }
            return false;
        }

        /// <summary>
        /// Matches a pawn from another board instance by position. Index plus board and cell
        /// position tells apart the two pawns of a blockade.
        /// </summary>
        internal Pawn findPawn(Pawn originalPawn)
        {
            // Returns the first match; a pawn with no match throws.
            Pawn[] pawns = this[originalPawn.Color].Pawns;
            foreach (Pawn pawn in pawns)
            {
                if (pawn.Index == originalPawn.Index
                    && pawn.BoardPosition == originalPawn.BoardPosition
                    && pawn.CellPosition == originalPawn.CellPosition
                )
                {
                    return pawn;
                }
            }
            throw new InvalidOperationException("Unable to find a copy for a pawn " + originalPawn);
        }

        /// <summary>
        /// Flags the player and sends its most advanced track or lane pawn home; if the first pawn
        /// after sorting is home or exited, only the flag changes.
        /// </summary>
        public void PenaltyFor3Doublets(Player turnPlayer)
        {
            turnPlayer.GotPenalty = true;

            List<Pawn> sortedPawns = new List<Pawn>(turnPlayer.Pawns);
            // The comparer puts the pawn furthest along first: lane pawns before track pawns, the
            // deeper lane index first, and the larger relative track cell first.
            sortedPawns.Sort(new ByIndexComarer()); //First moving pawn

            Pawn first = sortedPawns[0];
            if (first.BoardPosition == BoardPosition.BOARD || first.BoardPosition == BoardPosition.ESCAPE)
            { // Cannot move home only move first in the list
                if (first.BoardPosition == BoardPosition.BOARD)
                { // Leave the track cell; a blockade partner stays there alone
                    Pawn[] cell = this[first.Index];
                    this[first.Index] = cell.Length > 1 ? new Pawn[] { (cell[0] == first) ? cell[1] : cell[0] } : null;
                    if (cell.Length > 1) this[first.Index][0].CellPosition = CellPosition.MIDDLE;
                    // Called even for a lone pawn; removing a missing key does nothing.
                    RemoveBlockade(first.Index);
                }
                MoveHome(first);
            }
        }

        /// <summary>
        /// Orders one player's pawns with the most advanced first; home and exited pawns sort
        /// behind track and lane pawns.
        /// </summary>
        public class ByIndexComarer : IComparer<Pawn>
        {
            public int Compare(Pawn x, Pawn y)
            {
                switch (x.BoardPosition)
                {
                    case BoardPosition.EXIT:
                        return y.BoardPosition == BoardPosition.EXIT ? 0 : 1;
                    case BoardPosition.HOME:
                        return y.BoardPosition == BoardPosition.HOME ? 0 : 1;
                    case BoardPosition.ESCAPE:
                        if (y.BoardPosition != BoardPosition.ESCAPE)
                        {
                            return -1;
                        }
                        // A more negative lane index is further along, so it comes first: -6
                        // before -2.
                        return x.Index - y.Index;
                    default:
                        switch (y.BoardPosition)
                        {
                            case BoardPosition.BOARD:
                                // Descending by relative track cell, using x's color for both
                                // because both pawns belong to one player. Example: RED 50 against
                                // 10 gives 10 - 50 = -40, which puts 50 first.
                                return AbsoluteToRelative(y.Index, x.Color) - AbsoluteToRelative(x.Index, x.Color);
                            case BoardPosition.ESCAPE:
                                return 1;
                            default:
                                return -1;
                        }
                }
            }
        }

        /// <summary>
        /// True when a track pawn's move ends on a lower relative cell than it starts from, with
        /// both above 0, which happens only when the move wraps past relative 67. Example: RED from
        /// 65 to 3. Lane targets and the own home cell give false, because their relative index is
        /// not above 0.
        /// </summary>
        internal bool MoveThroughExit(Pawn p, Move move)
        {
            if (p.BoardPosition == BoardPosition.BOARD)
            {// Find blockade
                int moveRelativeIndex = AbsoluteToRelative(p.Index, p.Color);
                int finishRelativeIndex = AbsoluteToRelative(move.Index, p.Color);
                if (moveRelativeIndex > 0 && finishRelativeIndex > 0)
                {
                    return finishRelativeIndex < moveRelativeIndex;
                }
            }
            return false;
        }
    }
}
