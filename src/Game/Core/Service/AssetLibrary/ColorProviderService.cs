/*
 * Resolves game colors by turning a numeric gem color index, or a portal direction, into a
 * ColorLibrary key and reading that key from the asset library service. Every typed getter ends in
 * GetColor, so what happens on a key the library lacks is decided by
 * _assetLibraryService.GetColor. Indices 1 to 6 select the blue, green, orange, pink, red and
 * yellow variants. Any other index, including 0 or a negative, falls to the Default key of that
 * group. The three booster getters and the bomb booster getter all share one table.
 */
using Modules.Game.Core.Context;
using Modules.Game.Core.Data.Types.Const.Assets;
using Modules.Game.Core.Service.Base;
using UnityEngine;

namespace Modules.Game.Core.Service.AssetLibrary
{
    public class ColorProviderService : ServiceBase
    {
        #region Constructor

        public ColorProviderService(GameContext gameContext)
            : base(gameContext) {
        }

        #endregion

        #region Color

        /// <summary>
        /// Single point where color keys reach the asset library; each getter below builds a key
        /// and routes it through here.
        /// </summary>
        public Color GetColor(string key) {
            return _assetLibraryService.GetColor(key);
        }

        #endregion

        #region Gem destruction color

        /// <summary>
        /// Example: color 3 gives GemDestructionOrange and color 7 gives GemDestructionDefault.
        /// </summary>
        public Color GetGemDestructionColor(int color) {
            // Overwritten on every path, because the switch has a default branch.
            var key = string.Empty;
            switch (color) {
                case 1:
                    key = ColorLibrary.GemDestructionBlue;
                    break;
                case 2:
                    key = ColorLibrary.GemDestructionGreen;
                    break;
                case 3:
                    key = ColorLibrary.GemDestructionOrange;
                    break;
                case 4:
                    key = ColorLibrary.GemDestructionPink;
                    break;
                case 5:
                    key = ColorLibrary.GemDestructionRed;
                    break;
                case 6:
                    key = ColorLibrary.GemDestructionYellow;
                    break;
                default:
                    key = ColorLibrary.GemDestructionDefault;
                    break;
            }
            return GetColor(key);
        }

        #endregion

        #region Booster activation color

        /// <summary>
        /// Horizontal/vertical booster activation reuses the bomb booster table, so a change to
        /// GetBBoosterActivationColor also changes this result.
        /// </summary>
        public Color GetHVBoosterActivationColor(int color) {
            return GetBBoosterActivationColor(color);
        }

        /// <summary>
        /// Same delegation as the horizontal/vertical booster: identical color for the same index.
        /// </summary>
        public Color GetSBoosterActivationColor(int color) {
            return GetBBoosterActivationColor(color);
        }

        /// <summary>
        /// Also delegates to the bomb booster table, so this powerup shares its colors with the
        /// booster activations.
        /// </summary>
        public Color GetRemoveOnePowerupColor(int color) {
            return GetBBoosterActivationColor(color);
        }

        /// <summary>
        /// Uses exactly the GemDestruction keys of GetGemDestructionColor, so both methods return
        /// the same color for any index, yet each holds its own copy of the table and editing one
        /// does not update the other.
        /// </summary>
        public Color GetBBoosterActivationColor(int color) {
            var key = string.Empty;
            switch (color) {
                case 1:
                    key = ColorLibrary.GemDestructionBlue;
                    break;
                case 2:
                    key = ColorLibrary.GemDestructionGreen;
                    break;
                case 3:
                    key = ColorLibrary.GemDestructionOrange;
                    break;
                case 4:
                    key = ColorLibrary.GemDestructionPink;
                    break;
                case 5:
                    key = ColorLibrary.GemDestructionRed;
                    break;
                case 6:
                    key = ColorLibrary.GemDestructionYellow;
                    break;
                default:
                    key = ColorLibrary.GemDestructionDefault;
                    break;
            }
            return GetColor(key);
        }

        #endregion

        #region Scores face color

        /// <summary>
        /// Paired with GetScoresOutlineColor: the same index picks the matching face and outline
        /// key, for example 5 gives ScoresFaceRed and ScoresOutlineRed.
        /// </summary>
        public Color GetScoresFaceColor(int color) {
            var key = string.Empty;
            switch (color) {
                case 1:
                    key = ColorLibrary.ScoresFaceBlue;
                    break;
                case 2:
                    key = ColorLibrary.ScoresFaceGreen;
                    break;
                case 3:
                    key = ColorLibrary.ScoresFaceOrange;
                    break;
                case 4:
                    key = ColorLibrary.ScoresFacePink;
                    break;
                case 5:
                    key = ColorLibrary.ScoresFaceRed;
                    break;
                case 6:
                    key = ColorLibrary.ScoresFaceYellow;
                    break;
                default:
                    key = ColorLibrary.ScoresFaceDefault;
                    break;
            }
            return GetColor(key);
        }

        #endregion

        #region Scores outline color

        /// <summary>
        /// Same index scheme as the face color; indices outside 1 to 6 give ScoresOutlineDefault.
        /// </summary>
        public Color GetScoresOutlineColor(int color) {
            var key = string.Empty;
            switch (color) {
                case 1:
                    key = ColorLibrary.ScoresOutlineBlue;
                    break;
                case 2:
                    key = ColorLibrary.ScoresOutlineGreen;
                    break;
                case 3:
                    key = ColorLibrary.ScoresOutlineOrange;
                    break;
                case 4:
                    key = ColorLibrary.ScoresOutlinePink;
                    break;
                case 5:
                    key = ColorLibrary.ScoresOutlineRed;
                    break;
                case 6:
                    key = ColorLibrary.ScoresOutlineYellow;
                    break;
                default:
                    key = ColorLibrary.ScoresOutlineDefault;
                    break;
            }
            return GetColor(key);
        }

        #endregion

        #region Portalcolor

        /// <summary>
        /// isIn true selects PortalIn and false selects PortalOut; there is no third case.
        /// </summary>
        public Color GetPortalColor(bool isIn) {
            var key = isIn ? ColorLibrary.PortalIn : ColorLibrary.PortalOut;
            return GetColor(key);
        }

        #endregion
    }
}
