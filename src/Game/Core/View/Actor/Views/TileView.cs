/*
 * Keeps a tile's visual parts in the ViewBase property store, each under its own ViewProperties
 * key, with typed getters and setters over it. The masker also controls whether the tile is drawn
 * masked.
 */
using Modules.Game.Core.Data.Types.Const.Actor.View;
using UnityEngine;

using Modules.Game.Core.View.Actor.Base;
using Modules.Game.Core.View.Actor.Views.Base;
using Modules.Game.Core.View.Actor.Base.Meshes;
using Modules.Game.Core.View.Actor.Base.Sprites;
using Modules.Game.Core.View.Actor.Effects.Portal;

namespace Modules.Game.Core.View.Actor.Views
{
    public class TileView : ViewBase
    {
        #region Public

        /// <summary>
        /// Each getter casts with as, so it returns null when nothing is stored under the key or
        /// when the stored actor is of another type.
        /// </summary>
        public SpriteActor Cell { get { return GetProperty(ViewProperties.TileViewCell) as SpriteActor; } }
        public SpriteActor Base { get { return GetProperty(ViewProperties.TileViewBase) as SpriteActor; } }
        public GameActor Highlight { get { return GetProperty(ViewProperties.TileViewHighlight) as GameActor; } }
        public PortalActor Portal { get { return GetProperty(ViewProperties.TileViewPortal) as PortalActor; } }
        public SpriteActor BottomArrow { get { return GetProperty(ViewProperties.TileViewBottomArrow) as SpriteActor; } }
        public MeshActor Masker { get { return GetProperty(ViewProperties.TileViewMasker) as MeshActor; } }

        public void SetCell(SpriteActor cell) { SetProperty(ViewProperties.TileViewCell, cell); }
        public void SetBase(SpriteActor tileBase) { SetProperty(ViewProperties.TileViewBase, tileBase); }
        public void SetHighlight(GameActor highlight) { SetProperty(ViewProperties.TileViewHighlight, highlight); }
        /// <summary>
        /// Takes any EffectActor, but the Portal getter reads it back as PortalActor, so a portal
        /// of another effect type reads back as null.
        /// </summary>
        public void SetPortal(EffectActor portal) { SetProperty(ViewProperties.TileViewPortal, portal); }
        public void SetBottomArrow(SpriteActor bottomArrow) { SetProperty(ViewProperties.TileViewBottomArrow, bottomArrow); }

        /// <summary>
        /// Applies the mask state at once, so a masker set without the flag starts inactive and the
        /// tile shows unmasked.
        /// </summary>
        public void SetMasker(MeshActor mask, bool isMasked = false) { SetProperty(ViewProperties.TileViewMasker, mask);  if(mask!=null) mask.SetActive(isMasked); }

        /// <summary>
        /// Toggles the stored masker; does nothing when no masker has been set.
        /// </summary>
        public override void SetMask(bool isMasked) { var mask = GetProperty(ViewProperties.TileViewMasker) as MeshActor; if (mask!=null) mask.SetActive(isMasked); }
        #endregion

        #region Constructor

        public TileView() { }

        #endregion

    }
}
