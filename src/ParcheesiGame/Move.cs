/*
 * Holds one candidate move: the target index, which is negative for the lane or exit, and the die
 * used. Equality covers both fields so AllMoves can drop duplicates from equal dice, while
 * ordering uses only Index.
 */
using System;

namespace ParcheesiGame
{
    public class Move : IComparable<Move>
    {
        private int index;
	    private int dice;
        public Move(int index, int dice) {
            this.index = index;
            this.dice = dice;
        }

        public int Index
        {
            get { return index; }
        }

        public int Dice
        {
            get { return dice; }
        }

        public bool IsEscape
        {
            get { return index < 0; }
        }

        public override bool Equals(object obj) {
	        if (this == obj) return true;
	        Move other = obj as Move;
	        if (other == null) return false;
	        return dice == other.dice && index == other.index;
        }

        public override int GetHashCode() {
	        // Built from the same two fields as Equals, so equal moves hash alike.
	        return 31 * dice + index;
        }

        public override string ToString() {
	        return "[" + Index + "," + Dice + "]";
        }
        public int CompareTo(Move other)
        {
            return Index - other.Index;
        }
    }
}
