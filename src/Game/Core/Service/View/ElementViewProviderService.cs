/*
 * Creates, refreshes and removes the views of the core's elements. CreateView builds a view, fills
 * it through UpdateView, places it on the grid and binds the element id to the view id; GetView
 * finds a view through that binding, and RemoveView undoes both. UpdateView replaces the child
 * sprites each time rather than editing them, and the freeze and lock setters keep at most one
 * hindrance of each kind on a view.
 */
using m3core.v3.game.api;
using m3core.v3.type;
using Modules.Game.Core.Context;
using Modules.Game.Core.Data.Types.Const.Layer;
using Modules.Game.Core.Service.Base;
using Modules.Game.Core.View.Actor.Base;
using Modules.Game.Core.View.Actor.Base.Sprites;
using Modules.Game.Core.View.Actor.Extensions;
using Modules.Game.Core.View.Actor.Views;
using UnityEngine;

namespace Modules.Game.Core.Service.View
{
    /// <summary>
    /// Views of the core's elements, the sibling of the tile views: an element view holds the
    /// piece's sprite, a bomb effect for bomb boosters, and the freeze and lock hindrances laid on
    /// the piece. Each view is bound to its element's id under the element views' label.
    /// </summary>
    public class ElementViewProviderService : ServiceBase
    {
        /// <summary>
        /// Used both as the view's label and as the binding label, so GetView and RemoveView only
        /// find bindings made under this same value.
        /// </summary>
        private const int ElementViewLabel = 2;

        public ElementViewProviderService(GameContext gameContext) : base(gameContext)
        {
        }

        public ElementView CreateView(GElement element, bool autoPosition = true, bool autoBinding = true)
        {
            ElementView view = _actorProviderService.GetElementView();
            view.SetLabel(ElementViewLabel);

            UpdateView(view, element, true);

            // With autoPosition false the caller must place the view; with autoBinding false,
            // GetView will not find it.
            if (autoPosition)
            {
                view.SetLocalPosition(_gridService.GetPosition(element.position, SortingLayers.Default));
            }

            if (autoBinding)
            {
                _bindingService.AddBinding(ElementViewLabel, element.id, view.Id);
            }

            return view;
        }

        public ElementView GetView(GElement element)
        {
            int viewId;
            // A null element, a missing binding, or an actor of another type under the bound id
            // all give null.
            if (element == null || !_bindingService.TryGetBindingByFirst(ElementViewLabel, element.id, out viewId))
            {
                return null;
            }
            return _actorManagerService.FindFirstById(viewId) as ElementView;
        }

        /// <summary>
        /// Shows the element as it is now: its piece, the bomb of a bomb booster, and its hindrances.
        /// </summary>
        public void UpdateView(ElementView view, GElement element, bool immediate)
        {
            // With no current property, the element's own type and level 0 are used.
            GProperty property = element.currentProperty;
            TypeElement propertyType = property != null ? property.type : element.type;
            int level = property != null ? property.numberLayer : 0;

            SpriteActor gem = view.Gem;
            if (gem != null)
            {
                view.SetGem(null);
                _actorManagerService.Remove(gem, immediate);
            }
            // For a freeze or lock property the piece sprite is drawn from the element's own type,
            // so the piece under the hindrance still shows and the hindrance comes as a separate
            // sprite below.
            bool isHindranceLayer = propertyType == TypeElement.FREEZE || propertyType == TypeElement.LOCKED;
            gem = _actorProviderService.GetElement(element.color, element.power, isHindranceLayer ? element.type : propertyType, level);
            view.SetGem(gem);
            AddToView(view, gem, SortingLayers.Default);

            var bomb = view.Bomb;
            if (bomb != null)
            {
                view.SetBomb(null);
                _actorManagerService.Remove(bomb, immediate);
            }
            // Only a bomb 3x3 booster gets a bomb effect; for others the old one was removed above
            // and none is added.
            if (element.power == TypePower.BOOSTER_BOMB_3x3)
            {
                bomb = _actorProviderService.GetVFXBBooster(element.color);
                view.SetBomb(bomb);
                AddToView(view, bomb, SortingLayers.Default);
            }

            // Each hindrance is set when the property has that type and cleared otherwise, so a
            // view refreshed after the property changes loses the old sprite.
            if (propertyType == TypeElement.FREEZE)
            {
                SetViewHindranceFreeze(view, element.color, element.power, property);
            }
            else
            {
                RemoveViewHindranceFreeze(view);
            }

            if (propertyType == TypeElement.LOCKED)
            {
                SetViewHindranceLock(view, element.color, element.power, property);
            }
            else
            {
                RemoveViewHindranceLock(view);
            }
        }

        public void SetViewHindranceFreeze(ElementView view, int color, TypePower power, GProperty property)
        {
            // Clearing first keeps a single freeze sprite on the view however often this is
            // called.
            RemoveViewHindranceFreeze(view);
            SpriteActor freeze = _actorProviderService.GetElement(color, power, TypeElement.FREEZE, property.numberLayer);
            view.SetHindranceFreeze(freeze);
            AddToView(view, freeze, SortingLayers.Default);
        }

        public void SetViewHindranceLock(ElementView view, int color, TypePower power, GProperty property)
        {
            RemoveViewHindranceLock(view);
            SpriteActor lockActor = _actorProviderService.GetElement(color, power, TypeElement.LOCKED, property.numberLayer);
            view.SetHindranceLock(lockActor);
            AddToView(view, lockActor, SortingLayers.Default);
        }

        public void RemoveViewHindranceFreeze(ElementView view)
        {
            SpriteActor freeze = view.HindranceFreeze;
            if (freeze == null)
            {
                return;
            }
            view.SetHindranceFreeze(null);
            // Hindrances are always removed with immediate false, whatever UpdateView was given.
            _actorManagerService.Remove(freeze, false);
        }

        public void RemoveViewHindranceLock(ElementView view)
        {
            SpriteActor lockActor = view.HindranceLock;
            if (lockActor == null)
            {
                return;
            }
            view.SetHindranceLock(null);
            _actorManagerService.Remove(lockActor, false);
        }

        public void RemoveView(ElementView view)
        {
            // The binding goes first, keyed by view id, so no element id is left pointing at a
            // removed view.
            _bindingService.RemoveBindingBySecond(ElementViewLabel, view.Id);
            _actorManagerService.Remove(view, false);
        }

        private void AddToView(ElementView view, GameActor actor, float sortingLayer)
        {
            // Every child gets its z before it joins the view; all callers here pass Default.
            actor.SetLocalZ(sortingLayer);
            _actorContainerService.AddToContainer(view, actor, true, true, false);
        }
    }
}
