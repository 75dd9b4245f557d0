/*
 * Rolls pairs of dice from one shared Random and lists the distances a player may move with two
 * Dice and a bonus. Each roll draws one number from 0 to 35 and splits it into two faces; All
 * prints the same mapping and AllDices caches it. AllMoves collects single faces, the sum and the
 * bonus combinations through addMove, which keeps each distance once.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ParcheesiGame {
	public class DiceBox {
        private static Random rand;

        static DiceBox()
        {
            // The cast keeps only the low 32 bits of the tick count for the seed.
            rand = new Random((int)DateTime.Now.Ticks);
            // Static field initializers run before this body, so movesForDouble already exists
            // here even though it is declared further down.
            movesForDouble[1] = new int[] { };
        }

		public static int[] ThrowDoublets() {
            int n = rand.Next(36);
            // n / 6 gives 0 to 5, and both faces get that value plus one; n = 23 gives 3, so the
            // result is a double four.
            int d1 = n / 6;
            return new int[] { d1 + 1, d1 + 1 };
		}

		public static int[] Throw() {
            int n = rand.Next(36);
            int d1 = n / 6;
            // For n = 23, d1 = 3 and d2 = 23 - 18 = 5, so the faces are 4 and 6; each of the 36
            // ordered pairs is equally likely.
            int d2 = n - d1 * 6;
			return new int[] { d1 + 1, d2 + 1 };
		}

        public static int[] AllMoves(Dice[] dices, Bonus bonus)
        {
            if (dices == null || dices.Length != 2)
                throw new Exception("Wrong dices: " + dices);

            List<int> moves = new List<int>();
            // The bonus on its own is a move and goes in first, so it leads the list.
            if (bonus > 0)
                moves.Add((int)bonus);

            // On a double only one face value is listed, and the sum needs both dice usable; 3,3
            // with bonus DICE10 gives 10, 3, 13, 6, 16.
            if (dices[0].Value == dices[1].Value)
            {
                if (!dices[0].IsDisabled || !dices[1].IsDisabled)
                {
                    addMove(moves, dices[0].Value, bonus);
                    if (!dices[0].IsDisabled && !dices[1].IsDisabled)
                    {
                        addMove(moves, dices[0].Value + dices[1].Value, bonus);
                    }
                }

            }
            else
            {
                // With faces 2 and 5 both usable and no bonus, the result is 2, 5, 7 in that
                // order.
                if (!dices[0].IsDisabled)
                {
                    addMove(moves, dices[0].Value, bonus);
                }
                if (!dices[1].IsDisabled)
                {
                    addMove(moves, dices[1].Value, bonus);
                }
                if (!dices[0].IsDisabled && !dices[1].IsDisabled)
                {
                    addMove(moves, dices[0].Value + dices[1].Value, bonus);
                }
            }
            return moves.ToArray();
        }


        /// <summary>
        /// Adds the distance and, when there is a bonus, the bonus and the distance plus bonus.
        /// Values already in the list are skipped, so the list keeps the order of first insertion.
        /// </summary>
        private static void addMove(List<int> moves, int dice, Bonus bonus)
        {
            if (moves.Contains(dice) == false)
                moves.Add(dice);
            if (bonus > 0)
            {
                if (moves.Contains((int)bonus) == false)
                    moves.Add((int)bonus);
                if (moves.Contains(dice + (int)bonus) == false)
                    moves.Add(dice + (int)bonus);

            }
        }

        public static string All
        {
            get
            {
                StringBuilder moves = new StringBuilder();
                // Builds one "n=d1,d2;" line per roll index, each ending in CRLF.
                for (int n = 0; n < 36; n++)
                {
                    int d1 = n / 6;
                    int d2 = n - d1 * 6;
                    moves.Append(n).Append("=").
                        Append(d1 + 1).Append(',').
                        Append(d2 + 1).Append(";\r\n");
                }
                return moves.ToString();
            }
        }

        private static Dictionary<int, int[]> movesForDouble = new Dictionary<int, int[]>();

        private static int[][] allDices;
        public static int[][] AllDices
        {
            get
            {
                // The table is built on first read and then reused, so every caller gets the same
                // array instance.
                if (allDices == null)
                {
                    allDices = new int[36][];
                    for (int n = 0; n < 36; n++)
                    {
                        int d1 = n / 6;
                        int d2 = n - d1 * 6;
                        allDices[n] = new int[] { d1 + 1, d2 + 1 };
                    }
                }
                return allDices;
            }
        }
	}
}
