/*
 * Answers questions about the core's data without changing it. The input kind comes from the
 * power-up model, the tile lookups read either a grid passed in or the game cache model's tiles,
 * and the Has checks each read a field or two of an action unit or package.
 */
using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.game.api;
using m3core.v3.type;
using Modules.Game.Core.Context;
using Modules.Game.Core.Data.Types.Enum.Input;
using Modules.Game.Core.Service.Base;

namespace Modules.Game.Core.Service.Core
{
    /// <summary>
    /// Read-only questions about the core's data: the cached tiles, the kind of input the active
    /// power-up asks for, and what an action unit or package holds.
    /// </summary>
    public class CoreProviderService : ServiceBase
    {
        public CoreProviderService(GameContext gameContext) : base(gameContext)
        {
        }

        /// <summary>
        /// Three line power-ups collapse into one input kind, and any power-up not listed,
        /// including none active, falls back to a plain swap.
        /// </summary>
        public CoreInputType GetCoreInputType()
        {
            switch (_powerUpModel.ActivePowerUp)
            {
                case TypePower.POWER_UP_REMOVE_ONE:
                    return CoreInputType.PowerupRemoveOne;
                case TypePower.POWER_UP_LINE:
                case TypePower.POWER_UP_LINE_HOR:
                case TypePower.POWER_UP_LINE_VER:
                    return CoreInputType.PowerupRemoveLine;
                case TypePower.POWER_UP_AREA_3:
                    return CoreInputType.PowerupRemove3Group3x3;
                case TypePower.POWER_UP_SWAP:
                    return CoreInputType.PowerupSwapTwo;
                case TypePower.POWER_UP_SHUFFLE:
                    return CoreInputType.PowerupShuffle;
                default:
                    return CoreInputType.Swap;
            }
        }

        /// <summary>
        /// Checks both dimensions first, so an outside coordinate gives null instead of throwing;
        /// on a 9 by 9 grid, (9, 0) or (0, -1) returns null.
        /// </summary>
        public GTile GetTile(GTile[,] tiles, PVector2 coord)
        {
            if (coord.i < 0 || coord.j < 0 || coord.i >= tiles.GetLength(0) || coord.j >= tiles.GetLength(1))
            {
                return null;
            }
            return tiles[coord.i, coord.j];
        }

        /// <summary>
        /// Linear scan in row-major order, skipping empty cells; the first tile with that id wins,
        /// and null means none has it.
        /// </summary>
        public GTile GetTile(GTile[,] tiles, int tileId)
        {
            foreach (GTile tile in tiles)
            {
                if (tile != null && tile.id == tileId)
                {
                    return tile;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the cached tiles; row must lie within the first dimension, and empty cells are
        /// left out, so the list can be shorter than the row.
        /// </summary>
        public List<GTile> GetTilesAtRow(int row)
        {
            GTile[,] tiles = _gameCacheModel.Tiles;
            var result = new List<GTile>();
            for (int j = 0; j < tiles.GetLength(1); j++)
            {
                if (tiles[row, j] != null)
                {
                    result.Add(tiles[row, j]);
                }
            }
            return result;
        }

        public List<GTile> GetTilesAtCol(int col)
        {
            GTile[,] tiles = _gameCacheModel.Tiles;
            var result = new List<GTile>();
            for (int i = 0; i < tiles.GetLength(0); i++)
            {
                if (tiles[i, col] != null)
                {
                    result.Add(tiles[i, col]);
                }
            }
            return result;
        }

        /// <summary>
        /// How many packages will be handled: the given ones and, in turn, every package their
        /// units chain.
        /// </summary>
        public int GetUnpackedPackagesCount(List<IPackage> packages)
        {
            // Each package counts one plus the recursive count of its chain packages: for two
            // packages where the first chains one more, 1 + 1 + 1 = 3. An IPackage that is not a
            // Package counts one without descending.
            int count = 0;
            foreach (IPackage package in packages)
            {
                count += 1;
                Package p = package as Package;
                if (p != null)
                {
                    count += GetUnpackedPackagesCount(p.findChainPackages().ConvertAll(c => (IPackage)c));
                }
            }
            return count;
        }

        public bool HasChainAction(ActionUnit unit)
        {
            return unit.chain != null;
        }

        public bool HasElementAction(ActionUnit unit)
        {
            // Either an element or a last state alone is enough.
            return unit.element != null || unit.lastState != null;
        }

        public bool HasImpactAction(ActionUnit unit)
        {
            // && binds tighter than ||, so this is true when the impact flag is set, or the impact
            // list is non-null and non-empty.
            return unit.isImpactAction || unit.impactItems != null && unit.impactItems.Count > 0;
        }

        public bool HasSubstrateAction(ActionUnit unit)
        {
            return unit.actionSubstrate != null;
        }

        public bool HasScoresAction(ActionUnit unit)
        {
            // Zero or a negative count gives false.
            return unit.numberPoints > 0;
        }

        public bool HasScoresAction(Package package)
        {
            return package.numberPoints > 0;
        }
    }
}
