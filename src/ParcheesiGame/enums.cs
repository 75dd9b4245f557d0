/*
 * Enumerations for game state: where a pawn is, bonus move lengths, a cell's side, player kinds
 * and the four colors.
 */
namespace ParcheesiGame {
    public enum BoardPosition
    {
        HOME = 0, // in home
        BOARD = 1, // on board
        ESCAPE = 2, // out from the board
        EXIT = 3, // went on exit
    }


    public enum Bonus
    {
        NONE = 0,
        /// <summary>
        /// The numeric value is the bonus distance itself; DiceBox casts it to int and offers it as
        /// a move.
        /// </summary>
        DICE10 = 10,
        DICE20 = 20,
    }


    public enum CellPosition
    {
        LEFT = 0, MIDDLE = 1, RIGHT = 2
    }


    public enum PlayerType
    {
        HUMAN,
        COMPUTER_EASY,
        COMPUTER_NORMAL,
        COMPUTER_ADVANCED,
        NONE
    }

    public enum PlayerColor
    {
        /// <summary>
        /// Player.Save writes colors as ints, so changing these numbers changes how saved data
        /// loads.
        /// </summary>
        RED = 0, YELLOW = 1, BLUE = 2, GREEN = 3
    }

}
