/*
 * Keeps one player's color, type, finish and penalty flags, a lot number and four pawns, and
 * writes or reads them in binary. The full constructor creates the pawns; the empty one leaves
 * them null for Load to fill. Load reads in the order Save writes and works out the finished flag
 * from the pawns instead of reading it.
 */
using System;
using System.IO;

namespace ParcheesiGame {
    public class Player
    {
        private PlayerType type;
        private PlayerColor color;
        private bool finished;
        private bool gotPenalty;
        /// <summary>
        /// Stays -1 until set; it is not saved, so a loaded player has -1 again.
        /// </summary>
        private int lot = -1;

        Pawn[] pawns = new Pawn[4];

        public Player() {}

        public Player(PlayerColor color, PlayerType type)
        {
            this.color = color;
            this.type = type;

            // Each pawn gets a distinct negative number from -1 to -4 along with the player's
            // color.
            pawns[0] = new Pawn(color, -1);
            pawns[1] = new Pawn(color, -2);
            pawns[2] = new Pawn(color, -3);
            pawns[3] = new Pawn(color, -4);
        }

        public bool IsHuman
        {
            get { return type == PlayerType.HUMAN; }
        }

        public bool IsFinished
        {
            get { return finished; }
            set { finished = value; }
        }

        public bool GotPenalty
        {
            get { return gotPenalty; }
            set { gotPenalty = value; }
        }

        public Int32 Lot
        {
            get { return lot; }
            set { lot = value; }
        }

        public PlayerType Type
        {
            get { return type; }
            set { type = value; }
        }

        public PlayerColor Color
        {
            get { return color; }
        }

        public Pawn[] Pawns
        {
            get { return pawns; }
        }

        /// <summary>
        /// Only true when a pawn waits at home on the given slot, -1 to -4. Escape lane pawns
        /// share these negative indexes and do not count.
        /// </summary>
        public bool HasPawnOn(int index)
        {
            foreach (Pawn p in pawns)
                if (p.Index == index && p.BoardPosition == BoardPosition.HOME)
                    return true;
            return false;
        }

        internal void Save(BinaryWriter w)
        {
            // Enums go out as ints. Neither finished nor lot is written, so Load has to read
            // exactly these fields in this order.
            w.Write((int)type);
            w.Write((int)color);
            w.Write(gotPenalty);
            foreach (Pawn p in pawns)
                p.Save(w);
        }

        internal static Player Load(BinaryReader r)
        {
            Player p = new Player();
            p.type = (PlayerType)r.ReadInt32();
            p.color = (PlayerColor)r.ReadInt32();
            p.gotPenalty = r.ReadBoolean();

            // Starts true and is ANDed with each pawn's state, so the player counts as finished
            // only when all four pawns are at EXIT.
            p.finished = true;
            for (int n = 0; n < 4; n++)
            {
                p.pawns[n] = Pawn.Load(r);
                p.finished &= p.pawns[n].BoardPosition == BoardPosition.EXIT;
            }
            return p;
        }

        public override string ToString()
        {
            return "[Player color=" + color + ", type=" + type + "]";
        }
    }
}
