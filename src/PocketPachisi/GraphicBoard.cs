/*
 * Builds static lookup tables of pixel coordinates for drawing the board, and answers position
 * queries from them. The static constructor fills every table before any public lookup can run,
 * and nothing changes them afterwards. Track cells 0–67 each get three points, so up to three
 * pawns can stand in one cell; each color's home slots -1 to -4 and exit slots 0 to 3 get one
 * point each. A lookup with an unknown key throws KeyNotFoundException.
 */
using System.Collections.Generic;
using PocketLib;
using ParcheesiGame;
using PlayerColor = ParcheesiGame.PlayerColor;
using XY = ParcheesiGame.XY;

namespace PocketPachisi
{
	public class GraphicBoard
	{
		/// <summary>
		/// Distance in pixels between neighbouring track cells along a straight run.
		/// </summary>
		private static readonly int CELL_H = 10;
		/// <summary>
		/// Gap between the pawn spots inside one cell; the third spot sits at twice this gap.
		/// </summary>
		private static readonly int PAWN_DD = 6;
		private static readonly int PAWN_DDx2 = 2*PAWN_DD;
		
		private static readonly Dictionary<int, XY[]> cells = new Dictionary<int, XY[]>();
		private static readonly Dictionary<PlayerColor, Dictionary<int, XY>> homeCells =
			new Dictionary<PlayerColor, Dictionary<int, XY>>();
		private static readonly Dictionary<PlayerColor, Dictionary<int, XY>> exitCells =
			new Dictionary<PlayerColor, Dictionary<int, XY>>();
		
		static GraphicBoard()
		{
			// Example: cells 0–3 sit at x 83 with y 41, 51, 61, 71; because horizontal is true,
			// their pawn spots are at x 83, 89, 95.
			addCoords(0, 4, 83, 41, 0, CELL_H, true);
			addCoords(4, 8, 71, 83, -CELL_H, 0, false);
			// Corner cells are added singly, so dx and dy are unused there.
			addCoords(12, 1, 1, 110, 0, 0, false);
			addCoords(13, 8, 1, 136, CELL_H, 0, false);
			addCoords(21, 8, 83, 160, 0, CELL_H, true);
			addCoords(29, 1, 110, 230, 0, 0, true);
			addCoords(30, 8, 136, 230, 0, -CELL_H, true);
			addCoords(38, 8, 160, 136, CELL_H, 0, false);
			addCoords(46, 1, 230, 110, 0, 0, false);
			addCoords(47, 8, 230, 83, -CELL_H, 0, false);
			addCoords(55, 8, 136, 71, 0, -CELL_H, true);
			addCoords(63, 1, 110, 1, 0, 0, true);
			addCoords(64, 4, 83, 1, 0, CELL_H, true);
			
			addCoords(homeCells, PlayerColor.RED, -1, 15, 41);
			addCoords(homeCells, PlayerColor.RED, -2, 41, 15);
			addCoords(homeCells, PlayerColor.RED, -3, 65, 41);
			addCoords(homeCells, PlayerColor.RED, -4, 41, 64);
			addCoords(homeCells, PlayerColor.YELLOW, -1, 165, 41);
			addCoords(homeCells, PlayerColor.YELLOW, -2, 190, 15);
			addCoords(homeCells, PlayerColor.YELLOW, -3, 215, 41);
			addCoords(homeCells, PlayerColor.YELLOW, -4, 190, 64);
			addCoords(homeCells, PlayerColor.BLUE, -1, 165, 190);
			addCoords(homeCells, PlayerColor.BLUE, -2, 190, 165);
			addCoords(homeCells, PlayerColor.BLUE, -3, 215, 190);
			addCoords(homeCells, PlayerColor.BLUE, -4, 190, 215);
			addCoords(homeCells, PlayerColor.GREEN, -1, 15, 190);
			addCoords(homeCells, PlayerColor.GREEN, -2, 41, 165);
			addCoords(homeCells, PlayerColor.GREEN, -3, 65, 190);
			addCoords(homeCells, PlayerColor.GREEN, -4, 41, 215);
			addCoords(exitCells, PlayerColor.RED, 0, 116, 97);
			addCoords(exitCells, PlayerColor.RED, 1, 105, 84);
			addCoords(exitCells, PlayerColor.RED, 2, 127, 84);
			addCoords(exitCells, PlayerColor.RED, 3, 116, 84);
			addCoords(exitCells, PlayerColor.BLUE, 0, 116, 133);
			addCoords(exitCells, PlayerColor.BLUE, 1, 127, 146);
			addCoords(exitCells, PlayerColor.BLUE, 2, 105, 146);
			addCoords(exitCells, PlayerColor.BLUE, 3, 116, 146);
			addCoords(exitCells, PlayerColor.GREEN, 0, 98, 115);
			addCoords(exitCells, PlayerColor.GREEN, 1, 85, 126);
			addCoords(exitCells, PlayerColor.GREEN, 2, 85, 104);
			addCoords(exitCells, PlayerColor.GREEN, 3, 85, 115);
			addCoords(exitCells, PlayerColor.YELLOW, 0, 133, 115);
			addCoords(exitCells, PlayerColor.YELLOW, 1, 146, 104);
			addCoords(exitCells, PlayerColor.YELLOW, 2, 146, 126);
			addCoords(exitCells, PlayerColor.YELLOW, 3, 146, 115);
		}
		
		/// <summary>
		/// dx and dy step from cell to cell, while horizontal separately picks the axis along which
		/// a cell's three pawn spots spread. A repeated index overwrites the earlier entry.
		/// </summary>
		private static void addCoords(int start, int count, int x0, int y0, int dx, int dy,
		                             bool horizontal)
		{
			for (int i = 0; i < count; i++)
			{
				cells[start+i] = new XY[]{
					new XY(x0, y0),
					new XY(horizontal ? (x0+PAWN_DD) : x0, horizontal ? y0 : (y0+PAWN_DD)),
					new XY(horizontal ? (x0+PAWN_DDx2) : x0, horizontal ? y0 : (y0+PAWN_DDx2))
				};
				x0 += dx;
				y0 += dy;
			}
		}
		
		/// <summary>
		/// Creates a color's inner table the first time that color is seen, then sets or overwrites
		/// the one slot.
		/// </summary>
		private static void addCoords(Dictionary<PlayerColor, Dictionary<int, XY>> dict,
		                             PlayerColor color, int index, int x, int y)
		{
			Dictionary<int, XY> d;
			if (!dict.TryGetValue(color, out d))
			{
				d = new Dictionary<int, XY>();
				dict[color] = d;
			}
			d[index] = new XY(x, y);
		}
		
		public static XY XY(int index, CellPosition pos)
		{
			// The cast maps pos to a spot number; a value outside 0–2 throws
			// IndexOutOfRangeException.
			return cells[index][(int)pos];
		}
		
		public static XY Home(PlayerColor color, int index)
		{
			return homeCells[color][index];
		}
		
		public static XY Exit(PlayerColor color, int index)
		{
			return exitCells[color][index];
		}
	}
}
