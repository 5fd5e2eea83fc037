/*
 * Picks Unity sprites for board elements. It turns a color index, a TypePower, a TypeElement or a
 * level into a SpriteLibrary key and asks the asset library service for the sprite.
 * GetElementSprite dispatches on element type: gem-like elements go to GetGemSprite, hindrances to
 * their fixed-key getters, and substrate to the tile-base getter, with level passed on where an
 * element has stages. GetGemSprite branches first on power and then on color, so each power type
 * has its own six-color table, except the super booster, which has one sprite for every color.
 * Every path ends in GetSprite.
 */
using Modules.Game.Core.Context;
using Modules.Game.Core.Data.Types.Const.Assets;
using Modules.Game.Core.Service.Base;
using m3core.v3.type;
using UnityEngine;

namespace Modules.Game.Core.Service.AssetLibrary
{
    public class SpriteProviderService : ServiceBase
    {
        #region Constructor

        public SpriteProviderService(GameContext gameContext)
            : base(gameContext) {
        }

        #endregion

        #region Sprite

        /// <summary>
        /// Shared lookup: every getter in this class resolves its key through here.
        /// </summary>
        public Sprite GetSprite(string key) {
            return _assetLibraryService.GetSprite(key);
        }

        #endregion

        #region Tiles

        /// <summary>
        /// Fixed key, no parameters: every tile cell uses one sprite.
        /// </summary>
        public Sprite GetTileCellSprite() {
            var sprite = GetSprite(SpriteLibrary.TileCell);
            return sprite;
        }

        /// <summary>
        /// Levels 1 to 3 map to TileBase1 to TileBase3; SUBSTRATE elements reach this method with
        /// their level.
        /// </summary>
        public Sprite GetTileBaseSprite(int level) {
            var key = string.Empty;
            switch (level) {
                case 1:
                    key = SpriteLibrary.TileBase1;
                    break;
                case 2:
                    key = SpriteLibrary.TileBase2;
                    break;
                case 3:
                    key = SpriteLibrary.TileBase3;
                    break;
            }
            var sprite = GetSprite(key);
            return sprite;
        }

        public Sprite GetTileBottomArrow() {
            var sprite = GetSprite(SpriteLibrary.TileBottomArrow);
            return sprite;
        }

        #endregion

        #region Gem sprites

        /// <summary>
        /// Example: color 2 with BOOSTER_LINE_VER gives GemVBoosterGreen; color 5 with NO_POWER
        /// gives GemPurple.
        /// </summary>
        public Sprite GetGemSprite(int color, TypePower power) {
            var key = string.Empty;
            switch (power) {
                // Plain gems: the color index alone picks the key.
                case TypePower.NO_POWER:
                    switch (color) {
                        case 1:
                            key = SpriteLibrary.GemBlue;
                            break;
                        case 2:
                            key = SpriteLibrary.GemGreen;
                            break;
                        case 3:
                            key = SpriteLibrary.GemOrange;
                            break;
                        case 4:
                            key = SpriteLibrary.GemPink;
                            break;
                        case 5:
                            key = SpriteLibrary.GemPurple;
                            break;
                        case 6:
                            key = SpriteLibrary.GemYellow;
                            break;
                    }
                    break;
                // Horizontal line booster, a per-color table with the same index order as plain
                // gems.
                case TypePower.BOOSTER_LINE_HOR:
                    switch (color) {
                        case 1:
                            key = SpriteLibrary.GemHBoosterBlue;
                            break;
                        case 2:
                            key = SpriteLibrary.GemHBoosterGreen;
                            break;
                        case 3:
                            key = SpriteLibrary.GemHBoosterOrange;
                            break;
                        case 4:
                            key = SpriteLibrary.GemHBoosterPink;
                            break;
                        case 5:
                            key = SpriteLibrary.GemHBoosterPurple;
                            break;
                        case 6:
                            key = SpriteLibrary.GemHBoosterYellow;
                            break;
                    }
                    break;
                // Vertical line booster, a per-color table with the same index order.
                case TypePower.BOOSTER_LINE_VER:
                    switch (color) {
                        case 1:
                            key = SpriteLibrary.GemVBoosterBlue;
                            break;
                        case 2:
                            key = SpriteLibrary.GemVBoosterGreen;
                            break;
                        case 3:
                            key = SpriteLibrary.GemVBoosterOrange;
                            break;
                        case 4:
                            key = SpriteLibrary.GemVBoosterPink;
                            break;
                        case 5:
                            key = SpriteLibrary.GemVBoosterPurple;
                            break;
                        case 6:
                            key = SpriteLibrary.GemVBoosterYellow;
                            break;
                    }
                    break;
                // 3x3 bomb booster, a per-color table with the same index order.
                case TypePower.BOOSTER_BOMB_3x3:
                    switch (color) {
                        case 1:
                            key = SpriteLibrary.GemBBoosterBlue;
                            break;
                        case 2:
                            key = SpriteLibrary.GemBBoosterGreen;
                            break;
                        case 3:
                            key = SpriteLibrary.GemBBoosterOrange;
                            break;
                        case 4:
                            key = SpriteLibrary.GemBBoosterPink;
                            break;
                        case 5:
                            key = SpriteLibrary.GemBBoosterPurple;
                            break;
                        case 6:
                            key = SpriteLibrary.GemBBoosterYellow;
                            break;
                    }
                    break;
                // The super booster ignores color: all indices share GemSBooster.
                case TypePower.BOOSTER_SUPER:
                    key = SpriteLibrary.GemSBooster;
                    break;
            }
            var sprite = GetSprite(key);
            return sprite;
        }

        /// <summary>
        /// Stone, stopper, lock and plague use fixed keys, so these getters need no arguments.
        /// </summary>
        public Sprite GetHindranceStoneSprite() {
            var key = SpriteLibrary.HindranceStone;
            var sprite = GetSprite(key);
            return sprite;
        }

        public Sprite GetHindranceStopperSprite() {
            var key = SpriteLibrary.HindranceStopper;
            var sprite = GetSprite(key);
            return sprite;
        }

        public Sprite GetHindranceLockSprite() {
            var key = SpriteLibrary.HindranceLock;
            var sprite = GetSprite(key);
            return sprite;
        }

        /// <summary>
        /// Levels 1 to 3 select HindranceFreeze1 to HindranceFreeze3; FREEZE elements pass their
        /// level through from GetElementSprite.
        /// </summary>
        public Sprite GetHindranceFreezeSprite(int level) {
            var key = string.Empty;
            switch (level) {
                case 1:
                    key = SpriteLibrary.HindranceFreeze1;
                    break;
                case 2:
                    key = SpriteLibrary.HindranceFreeze2;
                    break;
                case 3:
                    key = SpriteLibrary.HindranceFreeze3;
                    break;
            }
            var sprite = GetSprite(key);
            return sprite;
        }

        public Sprite GetGemGrabSprite(int type) {
            var key = SpriteLibrary.GemGrab;
            var sprite = GetSprite(key);
            return sprite;
        }

        public Sprite GetHindrancePlagueSprite() {
            var key = SpriteLibrary.HindrancePlague;
            var sprite = GetSprite(key);
            return sprite;
        }

        #endregion

        #region Element

        /// <summary>
        /// Entry point used per element. color and power matter only for JEWEL and TROGGLEHUMPERS,
        /// and level only for FREEZE and SUBSTRATE; the other types ignore them.
        /// </summary>
        public Sprite GetElementSprite(int color, TypePower power, TypeElement type, int level) {
            // Stays null for any TypeElement value not listed below, so callers get null rather
            // than a sprite for such types.
            Sprite sprite = null;
            switch (type) {
                case TypeElement.JEWEL:
                    sprite = GetGemSprite(color, power);
                    break;
                // TROGGLEHUMPERS is drawn exactly like JEWEL, from its color and power.
                case TypeElement.TROGGLEHUMPERS:
                    sprite = GetGemSprite(color, power);
                    break;
                case TypeElement.STONE:
                    sprite = GetHindranceStoneSprite();
                    break;
                case TypeElement.LOCKED:
                    sprite = GetHindranceLockSprite();
                    break;
                // The level passes straight through, so freeze stages 1 to 3 each show their own
                // sprite.
                case TypeElement.FREEZE:
                    sprite = GetHindranceFreezeSprite(level);
                    break;
                // Substrate uses the tile base sprite for its level, not a hindrance sprite.
                case TypeElement.SUBSTRATE:
                    sprite = GetTileBaseSprite(level);
                    break;
                // The four grab element types each pass a different number, 1 to 4.
                case TypeElement.GRAB:
                    sprite = GetGemGrabSprite(1);
                    break;
                case TypeElement.GRAB_1:
                    sprite = GetGemGrabSprite(2);
                    break;
                case TypeElement.GRAB_2:
                    sprite = GetGemGrabSprite(3);
                    break;
                case TypeElement.GRAB_3:
                    sprite = GetGemGrabSprite(4);
                    break;
                case TypeElement.PLAGUE:
                    sprite = GetHindrancePlagueSprite();
                    break;
                case TypeElement.STOPPER:
                    sprite = GetHindranceStopperSprite();
                    break;
            }
            return sprite;
        }

        #endregion
    }
}
