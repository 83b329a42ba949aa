using UnityEngine;

/// <summary>
/// Rocks placed on the board when a stage starts. The table is 8 by 8 and read top row first:
/// row 7 is the bottom of the board. 0 leaves the piece, 1 puts a rock, 2 a soft rock. Blocks sit
/// only on the bottom rows of the edge columns, where fetch items never spawn, so no column above
/// them is cut off.
/// </summary>
public static class MapBlocksDefinitions
{
    public const int BOARD_SIZE = 8;

    // Stages 1 to 10 have a clear board; from 11 on the layout cycles every four stages: clear,
    // rocks in both bottom corners, soft rocks in the two bottom cells of each edge, a rock in the
    // bottom-left corner and a soft rock in the bottom-right one.
    public static int[,] GetBlockForMap(int _iLevel)
    {
        int[,] aBlocks = new int[BOARD_SIZE, BOARD_SIZE];
        if (_iLevel <= 10) {
            return aBlocks;
        }
        int iBottom = BOARD_SIZE - 1;
        switch (_iLevel % 4)
        {
            case 1:
                aBlocks[iBottom, 0] = 1;
                aBlocks[iBottom, BOARD_SIZE - 1] = 1;
                break;
            case 2:
                aBlocks[iBottom, 0] = 2;
                aBlocks[iBottom - 1, 0] = 2;
                aBlocks[iBottom, BOARD_SIZE - 1] = 2;
                aBlocks[iBottom - 1, BOARD_SIZE - 1] = 2;
                break;
            case 3:
                aBlocks[iBottom, 0] = 1;
                aBlocks[iBottom, BOARD_SIZE - 1] = 2;
                break;
        }
        return aBlocks;
    }
}
