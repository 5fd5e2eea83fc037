/*
 * Builds and maintains the visual for one grid tile. CreateView takes a TileView from the actor
 * provider and hangs child actors on it: the cell, an unmasked masker, an optional bottom arrow
 * and any portals. It then places the view from the tile's grid coordinates and records a binding
 * from tile id to view id. Each SetView* method first removes the part it replaces, then fetches a
 * new actor and attaches it through AddToView. Each RemoveView* clears the view's reference before
 * handing the actor to the actor manager. GetView and GetTile read the binding in either
 * direction, and the masking helpers reach views from tiles or coordinates through that binding.
 */
using m3core.v3.cmp;
using m3core.v3.game.api;
using m3core.v3.type;
using Modules.Game.Core.Context;
using Modules.Game.Core.Data.Objects.Grid.Base;
using Modules.Game.Core.Data.Types.Const.Layer;
using Modules.Game.Core.Data.Types.Enum.Highlight;
using Modules.Game.Core.Service.Base;
using Modules.Game.Core.View.Actor.Base;
using Modules.Game.Core.View.Actor.Base.Meshes;
using Modules.Game.Core.View.Actor.Base.Sprites;
using Modules.Game.Core.View.Actor.Effects.Portal;
using Modules.Game.Core.View.Actor.Extensions;
using Modules.Game.Core.View.Actor.Views;
using UnityEngine;

namespace Modules.Game.Core.Service.View
{
    public class TileViewProviderService : ServiceBase
    {
        #region Constructors

        public TileViewProviderService(GameContext gameContext) : base(gameContext) { }
        
        #endregion
        

        #region Methods

        /// <summary>
        /// Creates the full view for a tile. isBottomMarker adds the arrow actor. autoPosition
        /// false leaves placement to the caller. autoBinding false skips the binding, and then
        /// GetView and GetTile will not find this view. The masker is attached unmasked;
        /// SetViewMasked changes that later.
        /// </summary>
        public TileView CreateView(GTile tile, bool isBottomMarker, bool autoPosition = true, bool autoBinding = true)
        {
            TileView tileView = _actorProviderService.GetTileView();
            // Label 1 is the binding key. AddBinding below uses tileView.Label, while GetView and
            // GetTile look bindings up with a literal 1, so the two must stay equal.
            tileView.SetLabel(1);

            if (isBottomMarker)
            {
                SetViewBottomArrow(tileView);
            }

            SetViewCell(tileView);
            SetViewMasker(tileView, false);
            
            GTileLink[] links = tile.links;

            if (links != null)
            {
                // Only portal links produce a child actor; other link types and null entries are
                // skipped. With two portal links the second replaces the first, because
                // SetViewPortal removes any existing portal before adding its own.
                for (int i = 0, length = links.Length; i < length; i++)
                {
                    GTileLink link = links[i];

                    if (link != null)
                    {
                        TypeLink linkType = link.type;
                        Direction linkDirection = link.direction;

                        if (linkType == TypeLink.PORTAL_IN || linkType == TypeLink.PORTAL_OUT)
                        {
                            SetViewPortal(tileView, linkType, linkDirection);
                        }
                    }
                }
            }

            // Base Setup
            SetViewBase(tileView, null);

            if (autoPosition)
            {
                PVector2 tilePosition = tile.position;
                // The grid turns tile coordinates into a local position at the default sorting
                // depth. The children attached above get their own depth from AddToView.
                Vector3 position = _gridService.GetPosition(tilePosition, SortingLayers.Default);
                tileView.SetLocalPosition(position);
            }

            if (autoBinding)
            {
                _bindingService.AddBinding(tileView.Label, tile.id, tileView.Id);
            }

            GridBase grid = _fieldModel.Grid;
            // Sizes the view's collider to one tile, so the whole tile reacts to input; see
            // InteractiveActor.SetInteractiveSize.
            tileView.SetInteractiveSize(grid.TileSize);

            return tileView;
        }

        #region Cell

        /// <summary>
        /// Replaces the cell sprite. If the provider returns null, the old cell is still removed
        /// and the view is left without one; the other Set* methods follow the same pattern.
        /// </summary>
        public void SetViewCell(TileView view)
        {
            RemoveViewCell(view, false);

            SpriteActor tileCell = _actorProviderService.GetTileCell();
            if (tileCell != null)
            {
                view.SetCell(tileCell);
                AddToView(view, tileCell, SortingLayers.TileCell);
            }
        }

        #endregion

        #region Base
        
        /// <summary>
        /// A null substrate leaves any existing base untouched, because the early return comes
        /// before RemoveViewBase. Otherwise the sprite is picked by substrate.numberLayer.
        /// </summary>
        public void SetViewBase(TileView view, GSubstrate substrate)
        {
            if (substrate == null)
            {
                return;
            }
            
            RemoveViewBase(view, false);

            SpriteActor tileBase = _actorProviderService.GetTileBase(substrate.numberLayer);
            if (tileBase != null)
            {
                view.SetBase(tileBase);
                AddToView(view, tileBase, SortingLayers.TileBase);
            }
        }

        #endregion

        #region Highlight

        /// <summary>
        /// Any earlier highlight is removed first, so a view carries at most one highlight at a
        /// time.
        /// </summary>
        public void SetViewHighlight(TileView view, HighlightType highlightType)
        {
            RemoveViewHighlight(view, false);

            GameActor highlight = _actorProviderService.GetHighlight(highlightType);
            if (highlight != null)
            {
                view.SetHighlight(highlight);
                AddToView(view, highlight, SortingLayers.TileHighlight);
            }
        }

        #endregion

        #region Portal

        public void SetViewPortal(TileView view, TypeLink linkType, Direction direction)
        {
            RemoveViewPortal(view, false);

            // Passes true for PORTAL_IN and false for any other type, including PORTAL_OUT.
            PortalActor portalActor = _actorProviderService.GetPortal(linkType == TypeLink.PORTAL_IN);
            if (portalActor != null)
            {
                view.SetPortal(portalActor);
                AddToView(view, portalActor, SortingLayers.TilePortal);
            }
        }

        #endregion
        
        #region Bottom Arrow

        /// <summary>
        /// Attaches the arrow, then shifts it by the negated half tile height. For example, a
        /// TileHalfSize.y of 0.5 passes -0.5 to TranslateY.
        /// </summary>
        public void SetViewBottomArrow(TileView view)
        {
            RemoveViewBottomArrow(view, false);

            SpriteActor bottomArrow = _actorProviderService.GetTileBottomArrow();
            if (bottomArrow != null)
            {
                view.SetBottomArrow(bottomArrow);
                AddToView(view, bottomArrow, SortingLayers.TileBottomArrow);

                GridBase grid = _fieldModel.Grid;
                Vector2 gridOffset = grid.TileHalfSize;
                bottomArrow.TranslateY(-gridOffset.y);
            }
        }

        #endregion

        #region Masker

        /// <summary>
        /// Recreates the masker actor on every call and hands isMasked to view.SetMasker.
        /// SetViewMasked instead keeps the existing actor and calls view.SetMask.
        /// </summary>
        public void SetViewMasker(TileView view, bool isMasked)
        {
            RemoveViewMasker(view, false);

            MeshActor tileMasker = _actorProviderService.GetTileMasker();
            if (tileMasker != null)
            {
                view.SetMasker(tileMasker, isMasked);
                AddToView(view, tileMasker, SortingLayers.TileMasker);
            }
        }

        #endregion

        #region Remove

        #region Cell

        /// <summary>
        /// The view's reference is cleared before the actor manager takes the actor, so the view
        /// never points at a removed actor. immediate is passed straight through; every Set* method
        /// calls the Remove* methods with false.
        /// </summary>
        public void RemoveViewCell(TileView view, bool immediate)
        {
            SpriteActor cell = view.Cell;
            if (cell == null)
            {
                return;
            }

            view.SetCell(null);
            _actorManagerService.Remove(cell, immediate);
        }

        #endregion

        #region Base

        /// <summary>
        /// Unlike the other Remove* methods, immediate has a default of false here.
        /// </summary>
        public void RemoveViewBase(TileView view, bool immediate = false)
        {
            SpriteActor @base = view.Base;
            if (@base == null)
            {
                return;
            }

            view.SetBase(null);
            _actorManagerService.Remove(@base, immediate);
        }

        #endregion

        #region Highlight

        public void RemoveViewHighlight(TileView view, bool immediate)
        {
            GameActor highlight = view.Highlight;
            if (highlight == null)
            {
                return;
            }

            view.SetHighlight(null);
            _actorManagerService.Remove(highlight, immediate);
        }

        #endregion

        #region Portal

        public void RemoveViewPortal(TileView view, bool immediate)
        {
            PortalActor portal = view.Portal;
            if (portal == null)
            {
                return;
            }

            view.SetPortal(null);
            _actorManagerService.Remove(portal, immediate);
        }

        #endregion

        #region Bottom Arrow

        public void RemoveViewBottomArrow(TileView view, bool immediate)
        {
            SpriteActor bottomArrow = view.BottomArrow;
            if (bottomArrow == null)
            {
                return;
            }

            view.SetBottomArrow(null);
            _actorManagerService.Remove(bottomArrow, immediate);
        }

        #endregion

        #region Masker

        public void RemoveViewMasker(TileView view, bool immediate)
        {
            MeshActor masker = view.Masker;
            if (masker == null)
            {
                return;
            }

            view.SetMasker(null, false);
            _actorManagerService.Remove(masker, immediate);
        }

        #endregion

        #endregion

        #region Get & Set

        /// <summary>
        /// Maps a tile id to its view through the binding service. Returns null when the tile was
        /// built without autoBinding, or when the bound id no longer resolves to a TileView.
        /// </summary>
        public TileView GetView(GTile tile)
        {
            TileView view = null;
            int viewId;

            bool success = _bindingService.TryGetBindingByFirst(1, tile.id, out viewId);
            if (success)
            {
                view = _actorManagerService.FindFirstById(viewId) as TileView;
            }

            return view;
        }
        
        /// <summary>
        /// Reverse lookup from view id to tile id; the tile is then fetched from the cached tile
        /// grid. Returns null when no binding exists.
        /// </summary>
        public GTile GetTile(TileView view)
        {
            GTile tile = null;
            int tileId;

            bool success = _bindingService.TryGetBindingBySecond(1, view.Id, out tileId);
            if (success)
            {
                tile = _coreProviderService.GetTile(_gameCacheModel.Tiles, tileId);
            }

            return tile;
        }
        
        /// <summary>
        /// Toggles masking on an existing view without rebuilding it. A null tile, or a tile with
        /// no bound view, is ignored.
        /// </summary>
        public void SetViewMasked(GTile tile, bool isMasked)
        {
            if (tile == null)
            {
                return;
            }
            
            TileView view = _tileViewProviderService.GetView(tile);
            if (view != null)
            {
                view.SetMask(isMasked);
            }
        }

        /// <summary>
        /// Each coordinate is resolved against the cached tile grid. Coordinates that yield null
        /// are passed on and ignored by the overload above. coords itself must not be null, since
        /// its Length is read.
        /// </summary>
        public void SetViewMasked(PVector2[] coords, bool isMasked)
        {
            for (int i = 0, length = coords.Length; i < length; i++)
            {
                PVector2 coord = coords[i];
                GTile tile = _coreProviderService.GetTile(_gameCacheModel.Tiles, coord);
                SetViewMasked(tile, isMasked);
            }
        }

        /// <summary>
        /// Walks the whole cached grid, with rows in dimension 0 and columns in dimension 1. It
        /// masks each tile that is non-null and not empty; a 9 by 9 grid makes 81 checks.
        /// </summary>
        public void SetViewsMasked(bool isMasked)
        {
            GTile[,] tiles = _gameCacheModel.Tiles;

            for (int y = 0, length1 = tiles.GetLength(0); y < length1; y++)
            {
                for (int x = 0, length2 = tiles.GetLength(1); x < length2; x++)
                {
                    GTile tile = tiles[y, x];

                    if (tile != null && !tile.isEmpty)
                    {
                        SetViewMasked(tile, isMasked);
                    }
                }
            }
        }

        #endregion

        public void RemoveView(TileView view, bool immediate)
        {
            _actorManagerService.Remove(view, immediate);
        }

        #region Private methods

        /// <summary>
        /// Sets the actor's local Z to the layer value, then adds it under the view through the
        /// container service. That depth is what separates cell, base, highlight, portal, arrow and
        /// masker.
        /// </summary>
        private void AddToView(TileView view, GameActor actor, float sortingLayer)
        {
            actor.SetLocalZ(sortingLayer);
            _actorContainerService.AddToContainer(view, actor, true, true, false);
        }

        #endregion

        #endregion
    }
}
