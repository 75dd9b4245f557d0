/*
 * Holds one pawn's mutable state, which Board changes directly as pawns move, capture and exit.
 * Save and Load write and read the six fields in one fixed order, so changing either means
 * changing both.
 */
using System;
using System.IO;

namespace ParcheesiGame
{
    public class Pawn
    {
        private int index;
        private int curseIndex;
        private PlayerColor color;
        private CellPosition cellPosition = CellPosition.MIDDLE;
        private BoardPosition boardPosition;
        private bool selected;
        public Pawn() { }
        public Pawn(PlayerColor color, int index)
        {
            this.color = color;
            this.index = index;
        }
        public PlayerColor Color
        {
            get { return color; }
        }
        /// <summary>
        /// Meaning depends on BoardPosition: track cell 0 to 67, home slot -1 to -4, lane cell down
        /// to -8, or exit slot by arrival order.
        /// </summary>
        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        /// <summary>
        /// Set by Board on the pawn left behind when a blockade breaks up; that pawn can't move
        /// onto this cell while an own pawn stands there.
        /// </summary>
        public int CurseIndex
        {
            get { return curseIndex; }
            set { curseIndex = value; }
        }

        public CellPosition CellPosition
        {
            get { return cellPosition; }
            set { cellPosition = value; }
        }

        public BoardPosition BoardPosition
        {
            get { return boardPosition; }
            set
            {
                boardPosition = value;
            }
        }

        public bool IsSelected
        {
            get { return selected; }
            set { selected = value; }
        }

        public override string ToString()
        {
            return "[" + color + ":" + boardPosition + "->" + index + "]";
        }

        internal void Save(BinaryWriter w)
        {
            w.Write(index);
            w.Write(curseIndex);
            w.Write((int)color);
            w.Write((int)cellPosition);
            w.Write((int)boardPosition);
            w.Write(selected);
        }

        /// <summary>
        /// Must read in the same order Save writes; the parameterless constructor leaves every
        /// field to be filled here.
        /// </summary>
        internal static Pawn Load(BinaryReader r)
        {
            Pawn ret = new Pawn();
            ret.index = r.ReadInt32();
            ret.curseIndex = r.ReadInt32();
            ret.color = (PlayerColor)r.ReadInt32();
            ret.cellPosition = (CellPosition)r.ReadInt32();
            ret.boardPosition = (BoardPosition)r.ReadInt32();
            ret.selected = r.ReadBoolean();
            return ret;
        }
    }
}
