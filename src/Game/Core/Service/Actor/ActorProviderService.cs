/*
 * Builds specific visual actors by choosing a prefab name and creating the actor through the
 * manager service, which spawns it from the pool and registers it. The actor is then set up with
 * sprites, colors, offsets, directions or sizes taken from the sprite, color and vector provider
 * services. The sprite-based getters share GetSprite and only assign a different sprite. Several
 * getters map an integer color or level onto a prefab name with a switch, and values outside the
 * listed cases leave the name empty.
 */
using Modules.Game.Core.Data.Types.Const.Assets;
using Modules.Game.Core.Data.Types.Enum.Highlight;
using Modules.Game.Core.View.Actor.Base;
using Modules.Game.Core.View.Actor.Base.Meshes;
using Modules.Game.Core.View.Actor.Base.Sprites;
using Modules.Game.Core.View.Actor.Effects.Booster;
using Modules.Game.Core.View.Actor.Effects.Commbo;
using Modules.Game.Core.View.Actor.Effects.Gem;
using Modules.Game.Core.View.Actor.Effects.Portal;
using Modules.Game.Core.View.Actor.Effects.PowerUp;
using Modules.Game.Core.View.Actor.Effects.Text;
using Modules.Game.Core.View.Actor.Views;
using Modules.Game.Core.Context;
using Modules.Game.Core.Service.Base;
using m3core.v3.type;
using UnityEngine;

namespace Modules.Game.Core.Service.Actor
{
    public class ActorProviderService : ServiceBase
    {
        public ActorProviderService(GameContext gameContext) : base(gameContext)
        {
        }

        public GameActor GetContainer()
        {
            // Returns a plain GameActor from the container prefab, or null when the spawned object
            // lacks a GameActor component.
            var actor = _actorManagerService.Create<GameActor>(PrefabLibrary.Container);
            return actor;
        }

        public SpriteActor GetSprite()
        {
            // Shared base for every getter below that only needs a sprite assigned to a generic
            // sprite actor.
            var actor = _actorManagerService.Create<SpriteActor>(PrefabLibrary.Sprite);
            return actor;
        }

        public TileView GetTileView()
        {
            var actor = _actorManagerService.Create<TileView>(PrefabLibrary.TileView);
            return actor;
        }

        public ElementView GetElementView()
        {
            var actor = _actorManagerService.Create<ElementView>(PrefabLibrary.ElementView);
            return actor;
        }

        public MeshActor GetTileMasker()
        {
            var actor = _actorManagerService.Create<MeshActor>(PrefabLibrary.TileMasker);
            return actor;
        }

        public SpriteActor GetTileCell()
        {
            // The sprite is fetched before the actor is created; the actor itself is the same
            // generic sprite prefab.
            var sprite = _spriteProviderService.GetTileCellSprite();

            var actor = GetSprite();
            actor.SetSprite(sprite);
            return actor;
        }

        public SpriteActor GetTileBase(int level)
        {
            // The base sprite depends on the level, and the actor otherwise matches GetTileCell.
            var sprite = _spriteProviderService.GetTileBaseSprite(level);

            var actor = GetSprite();
            actor.SetSprite(sprite);
            return actor;
        }

        public SpriteActor GetTileBottomArrow()
        {
            var sprite = _spriteProviderService.GetTileBottomArrow();

            var actor = GetSprite();
            actor.SetSprite(sprite);
            return actor;
        }

        public SpriteActor GetElement(int color, TypePower power, TypeElement type, int level)
        {
            // Color, power, type and level together choose the element sprite.
            var sprite = _spriteProviderService.GetElementSprite(color, power, type, level);

            var actor = GetSprite();
            actor.SetSprite(sprite);
            return actor;
        }

        public GemDestructionActor GetGemDestruction(int color)
        {
            // A color outside 1 to 6 leaves the name empty, and that empty name is still passed to
            // Create.
            string name = string.Empty;

            switch (color)
            {
                case 1:
                    name = PrefabLibrary.GemDestructionBlue;
                    break;
                case 2:
                    name = PrefabLibrary.GemDestructionGreen;
                    break;
                case 3:
                    name = PrefabLibrary.GemDestructionOrange;
                    break;
                case 4:
                    name = PrefabLibrary.GemDestructionPink;
                    break;
                case 5:
                    name = PrefabLibrary.GemDestructionRed;
                    break;
                case 6:
                    name = PrefabLibrary.GemDestructionYellow;
                    break;
            }

            var actor = _actorManagerService.Create<GemDestructionActor>(name);
            return actor;
        }

        public EffectActor GetGemDestructionSuper()
        {
            var actor = _actorManagerService.Create<EffectActor>(PrefabLibrary.GemDestructionSuper);
            return actor;
        }

        public GemBottomDestructionActor GetGemBottomDestruction()
        {
            var actor = _actorManagerService.Create<GemBottomDestructionActor>(PrefabLibrary.GemBottomDestruction);
            return actor;
        }

        public PortalActor GetPortal(bool isIn)
        {
            // The portal color depends on whether it is the entry or the exit end.
            var color = _colorProviderService.GetPortalColor(isIn);

            var actor = _actorManagerService.Create<PortalActor>(PrefabLibrary.PortalFunnel);
            actor.SetColor(color);
            actor.SetDirection(isIn);
            // Play is started before returning, so the portal animates as soon as the caller gets
            // it.
            actor.Play();
            return actor;
        }

        public EffectActor GetBaseDestruction(int level)
        {
            // Only levels 1 to 3 map to a prefab; any other level leaves the name empty.
            string name = string.Empty;

            switch (level)
            {
                case 1:
                    name = PrefabLibrary.BaseDestruction1;
                    break;
                case 2:
                    name = PrefabLibrary.BaseDestruction2;
                    break;
                case 3:
                    name = PrefabLibrary.BaseDestruction3;
                    break;
            }

            var actor = _actorManagerService.Create<EffectActor>(name);
            return actor;
        }

        public EffectActor GetLockDestruction()
        {
            var actor = _actorManagerService.Create<EffectActor>(PrefabLibrary.LockDestruction);
            return actor;
        }

        public EffectActor GetStoneDestruction()
        {
            var actor = _actorManagerService.Create<EffectActor>(PrefabLibrary.StoneDestruction);
            return actor;
        }

        public EffectActor GetStopperDestruction()
        {
            var actor = _actorManagerService.Create<EffectActor>(PrefabLibrary.StopperDestruction);
            return actor;
        }

        public EffectActor GetPlagueDestruction()
        {
            var actor = _actorManagerService.Create<EffectActor>(PrefabLibrary.PlagueDestruction);
            return actor;
        }

        public EffectActor GetPlagueAppearance()
        {
            var actor = _actorManagerService.Create<EffectActor>(PrefabLibrary.PlagueAppearance);
            return actor;
        }

        public EffectActor GetFreezeDestruction(int level)
        {
            // Follows the same level-to-prefab mapping as GetBaseDestruction, using the freeze
            // prefabs.
            string name = string.Empty;

            switch (level)
            {
                case 1:
                    name = PrefabLibrary.FreezeDestruction1;
                    break;
                case 2:
                    name = PrefabLibrary.FreezeDestruction2;
                    break;
                case 3:
                    name = PrefabLibrary.FreezeDestruction3;
                    break;
            }

            var actor = _actorManagerService.Create<EffectActor>(name);
            return actor;
        }

        public VFXBBoosterActor GetVFXBBooster(int color)
        {
            var actor = _actorManagerService.Create<VFXBBoosterActor>(PrefabLibrary.VFXBBooster);
            // The bomb sprite and the offset vector are both chosen by the same color.
            var sprite = _spriteProviderService.GetGemSprite(color, TypePower.BOOSTER_BOMB_3x3);
            var point = _vectorProviderService.GetBombOffsetVector(color);
            actor.ConfigBomb(sprite, point);
            return actor;
        }

        public BBoosterAppearanceActor GetBBoosterAppearance(int color)
        {
            var actor = _actorManagerService.Create<BBoosterAppearanceActor>(PrefabLibrary.BBoosterAppearance);
            // The plain gem sprite and the bomb-power sprite of the same color are both set, with
            // the gem sprite first.
            var gemSprite = _spriteProviderService.GetGemSprite(color, TypePower.NO_POWER);
            var powerSprite = _spriteProviderService.GetGemSprite(color, TypePower.BOOSTER_BOMB_3x3);
            actor.SetSpites(gemSprite, powerSprite);
            return actor;
        }

        public HVBoosterAppearanceActor GetHVBoosterAppearance(int color, bool isHorizontal)
        {
            var actor = _actorManagerService.Create<HVBoosterAppearanceActor>(PrefabLibrary.HVBoosterAppearance);
            var gemSprite = _spriteProviderService.GetGemSprite(color, TypePower.NO_POWER);
            // Horizontal selects the BOOSTER_LINE_V sprite and vertical selects BOOSTER_LINE_H;
            // the direction flag itself is passed unchanged to SetDirection.
            var powerSprite = _spriteProviderService.GetGemSprite(color, isHorizontal ? TypePower.BOOSTER_LINE_V : TypePower.BOOSTER_LINE_H);
            actor.SetSpites(gemSprite, powerSprite);
            actor.SetDirection(isHorizontal);
            return actor;
        }

        public SBoosterAppearanceActor GetSBoosterAppearance()
        {
            // Uses one fixed sprite, so this appearance takes no color.
            var sprite = _spriteProviderService.GetSprite(SpriteLibrary.GemSBooster);

            var actor = _actorManagerService.Create<SBoosterAppearanceActor>(PrefabLibrary.SBoosterAppearance);
            actor.SetSpite(sprite);
            return actor;
        }

        public BBoosterActivationActor GetBBoosterActivation(int color, bool large)
        {
            var actor = _actorManagerService.Create<BBoosterActivationActor>(PrefabLibrary.BBoosterActivation);
            // The gem color id is turned into the activation color by the color provider before it
            // is applied.
            var finalColor = _colorProviderService.GetBBoosterActivationColor(color);
            actor.SetColor(finalColor);
            // The large flag is passed straight through as the effect's size.
            actor.SetSize(large);
            return actor;
        }

        public HVBoosterActivationActor GetHVBoosterActivation(int color, bool isHorizontal)
        {
            var actor = _actorManagerService.Create<HVBoosterActivationActor>(PrefabLibrary.HVBoosterActivation);
            // Same pattern as GetBBoosterActivation, with direction instead of size.
            var finalColor = _colorProviderService.GetHVBoosterActivationColor(color);
            actor.SetColor(finalColor);
            actor.SetDirection(isHorizontal);
            return actor;
        }

        public SBoosterActivationActor GetSBoosterActivation(int color)
        {
            var actor = _actorManagerService.Create<SBoosterActivationActor>(PrefabLibrary.SBoosterActivation);
            // The color is mapped through its own color provider method, so the result can differ
            // from the other boosters for the same id.
            var finalColor = _colorProviderService.GetSBoosterActivationColor(color);
            actor.SetColor(finalColor);
            return actor;
        }

        public SSComboActivationActor GetSSComboActivation()
        {
            var actor = _actorManagerService.Create<SSComboActivationActor>(PrefabLibrary.SSComboActivation);
            return actor;
        }

        public Remove3Group3x3PowerupActor GetRemove3Group3x3Powerup()
        {
            var actor = _actorManagerService.Create<Remove3Group3x3PowerupActor>(PrefabLibrary.Remove3Group3x3Powerup);
            return actor;
        }

        public RemoveOnePowerupActor GetRemoveOnePowerup(int color)
        {
            var actor = _actorManagerService.Create<RemoveOnePowerupActor>(PrefabLibrary.RemoveOnePowerup);
            // The gem color id is mapped to this powerup's own color.
            var finalColor = _colorProviderService.GetRemoveOnePowerupColor(color);
            actor.SetColor(finalColor);
            return actor;
        }

        public RemoveLinePowerupActor GetRemoveLinePowerup(bool isHorizontal)
        {
            var actor = _actorManagerService.Create<RemoveLinePowerupActor>(PrefabLibrary.RemoveLinePowerup);
            // Only the direction is configured; this effect takes no color.
            actor.SetDirection(isHorizontal);
            return actor;
        }

        public ShufflePowerupActor GetShufflePowerup()
        {
            var actor = _actorManagerService.Create<ShufflePowerupActor>(PrefabLibrary.ShufflePowerup);
            return actor;
        }

        public SwapTwoPowerupActor GetSwapTwoPowerup()
        {
            var actor = _actorManagerService.Create<SwapTwoPowerupActor>(PrefabLibrary.SwapTwoPowerup);
            return actor;
        }

        public PowerText GetScoresText(int color)
        {
            // Face and outline colors both come from the gem color, and the outline color is
            // reused for the underlay.
            var faceColor = _colorProviderService.GetScoresFaceColor(color);
            var outlineColor = _colorProviderService.GetScoresOutlineColor(color);

            var actor = _actorManagerService.Create<PowerText>(PrefabLibrary.ScoresText);
            actor.SetColor(faceColor);
            actor.SetOutlineColor(outlineColor);
            actor.SetUnderlayColor(outlineColor);
            return actor;
        }

        public GameActor GetHighlight(HighlightType highlightType)
        {
            GameActor actor = null;

            // Only HighlightType.Basic builds an actor; every other type returns null.
            switch (highlightType)
            {
                case HighlightType.Basic:
                    {
                        var sprite = _spriteProviderService.GetSprite(SpriteLibrary.HighlightBasicFull);
                        // If the sprite lookup returns null, no actor is created, so nothing is
                        // left registered and the method returns null.
                        if (sprite != null)
                        {
                            var container = GetSprite();
                            container.SetSprite(sprite);
                            actor = container;
                        }
                    }
                    break;
            }
            
            return actor;
        }
    }
}
