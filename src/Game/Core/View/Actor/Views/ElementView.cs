/*
 * Typed view of a board element over ViewBase's property map. Each part (gem, bottom row, blocker,
 * freeze, lock hindrances, bomb) has a getter that looks up its ViewProperties key and casts with
 * "as". The matching setter stores under the same key. A missing key and an actor of the wrong
 * type both read back as null. For example, storing a plain SpriteActor under the bomb key makes
 * Bomb return null.
 */
using Modules.Game.Core.Data.Types.Const.Actor.View;
using Modules.Game.Core.View.Actor.Effects.Booster;
using Modules.Game.Core.View.Actor.Base.Sprites;

namespace Modules.Game.Core.View.Actor.Views
{
    public class ElementView : Base.ViewBase
    {
        #region Initialization

        /// <summary>
        /// The public parameterless constructor adds nothing to ViewBase's initialisation.
        /// </summary>
        public ElementView() { }

        #endregion //============================================================ Initialization
        /// <summary>
        /// Gem - SpriteActor
        /// </summary>
        /// <returns>Gem - SpriteActor | Null</returns>
        public SpriteActor Gem => GetProperty(ViewProperties.ElementViewGem) as SpriteActor;

        /// <summary>
        /// Bottom Lock - SpriteActor
        /// </summary>
        /// <returns>Bottom Lock - SpriteActor | Null</returns>
        public SpriteActor BottomRow => GetProperty(ViewProperties.ElementViewBottomRow) as SpriteActor;

        /// <summary>
        /// Hindrance Blocker - SpriteActor
        /// </summary>
        /// <returns>Hindrance Blocker - SpriteActor | Null</returns>
        public SpriteActor HindranceBlocker => GetProperty(ViewProperties.ElementViewHindranceBlocker) as SpriteActor;

        /// <summary>
        /// Freeze Hindrance - SpriteActor
        /// </summary>
        /// <returns>Freeze Hindrance - SpriteActor | Null</returns>
        public SpriteActor HindranceFreeze => GetProperty(ViewProperties.ElementViewHindranceFreeze) as SpriteActor;

        /// <summary>
        /// Lock Hindrance - SpriteActor
        /// </summary>
        /// <returns>Lock Hindrance - SpriteActor | Null</returns>
        public SpriteActor HindranceLock => GetProperty(ViewProperties.ElementViewHindranceLock) as SpriteActor;

        /// <summary>
        /// Bomb - VFXBBoosterActor
        /// </summary>
        /// <returns>Bomb - VFXBBoosterActor | Null</returns>
        public VFXBBoosterActor Bomb => GetProperty(ViewProperties.ElementViewBomb) as VFXBBoosterActor;

        /// <summary>
        /// Replaces any bomb already stored. Passing null makes Bomb return null.
        /// </summary>
        public void SetBomb(VFXBBoosterActor bomb)
        {
            // SetProperty's return value is not used.
            SetProperty(ViewProperties.ElementViewBomb, bomb);
        }

        /// <summary>
        /// After SetGem(g), Gem returns g until another SetGem call, Clear or Release.
        /// </summary>
        public void SetGem(SpriteActor gem)
        {
            SetProperty(ViewProperties.ElementViewGem, gem);
        }

        /// <summary>
        /// Stored under ElementViewBottomRow; BottomRow reads it back through the same SpriteActor
        /// cast.
        /// </summary>
        public void SetBottomRow(SpriteActor bottomRow)
        {
            SetProperty(ViewProperties.ElementViewBottomRow, bottomRow);
        }

        /// <summary>
        /// A later call replaces the previous blocker actor under this key.
        /// </summary>
        public void SetHindranceBlocker(SpriteActor hindranceBlocker)
        {
            SetProperty(ViewProperties.ElementViewHindranceBlocker, hindranceBlocker);
        }

        /// <summary>
        /// A null argument clears what HindranceFreeze reads without removing the key.
        /// </summary>
        public void SetHindranceFreeze(SpriteActor hindranceFreeze)
        {
            SetProperty(ViewProperties.ElementViewHindranceFreeze, hindranceFreeze);
        }

        /// <summary>
        /// HindranceLock reads this value back under the same key.
        /// </summary>
        public void SetHindranceLock(SpriteActor hindranceLock)
        {
            SetProperty(ViewProperties.ElementViewHindranceLock, hindranceLock);
        }
    }
}
