/*
 * Builds ready-configured visual effect controllers for the board: score popups, gem and hindrance
 * destruction, booster appearance and activation, a combo activation and powerup effects. Each
 * effect has two factory methods. The one taking a grid coordinate asks the grid service for a
 * world position on that effect's own sorting layer, then hands off to the one taking a Vector3.
 * That overload creates a new controller on the shared game context, gives it an id, label,
 * duration, release and play flags, and finally calls Setup with the effect's own arguments.
 */
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Task.Base;
using Modules.Game.Core.Controller.Visual.Impl.Effects.Booster;
using Modules.Game.Core.Controller.Visual.Impl.Effects.Combo;
using Modules.Game.Core.Controller.Visual.Impl.Effects.Gem;
using Modules.Game.Core.Controller.Visual.Impl.Effects.Hindrance;
using Modules.Game.Core.Controller.Visual.Impl.Effects.PowerUp;
using Modules.Game.Core.Controller.Visual.Impl.Effects.Scores;
using Modules.Game.Core.Data.Types.Const;
using Modules.Game.Core.Data.Types.Const.Animation;
using Modules.Game.Core.Data.Types.Const.Layer;
using Modules.Game.Core.Service.Base;
using m3core.v3.cmp;
using UnityEngine;

namespace Modules.Game.Core.Service.Animation
{
    /// <summary>
    /// Keeps no state of its own: each factory call creates and returns a separate controller, and
    /// nothing here stores or reuses it afterwards.
    /// </summary>
    public class EffectProviderService : ServiceBase
    {
        /// <summary>
        /// Passes the game context to ServiceBase. The factories below read _gridService and
        /// _animationManagerService, which this class does not declare, and give _gameContext to
        /// every controller they build.
        /// </summary>
        public EffectProviderService( GameContext gameContext ) : base( gameContext ) {}
        
        /// <summary>
        /// Coordinate overload for score popups: scores and color pass through unchanged, and only
        /// the grid coordinate is turned into a position.
        /// </summary>
        public ScoresEffect GetScoresEffect( int scores, int color, PVector2 coord, bool autoRemove = true )
        {
            // The SortingLayers entry is chosen per effect type, so a score popup and a gem
            // destruction at the same coordinate are positioned for different layers.
            Vector3 position = _gridService.GetPosition( coord, SortingLayers.ScoresEffect );
            // For example, GetScoresEffect(50, 2, coord) resolves coord on the ScoresEffect layer
            // and then continues as GetScoresEffect(50, 2, position, true).
            return GetScoresEffect( scores, color, position, autoRemove );
        }


        /// <summary>
        /// Position overload, for callers that already have a world point rather than a grid cell;
        /// the coordinate overload ends up here.
        /// </summary>
        public ScoresEffect GetScoresEffect( int scores, int color, Vector3 position, bool autoRemove = true )
        {
            // A new controller is created on every call, so two calls for the same cell give two
            // independent effects.
            ScoresEffect controller = new ScoresEffect( _gameContext );
            // The id comes from the animation manager service at build time, so it is fixed before
            // Setup runs.
            controller.SetId( _animationManagerService.GetId() );
            controller.SetLabel( 224 );
            // Duration is taken from EffectConfigs per effect type, not from the caller; each
            // factory reads its own matching entry.
            controller.SetDuration( EffectConfigs.ScoresDuration );
            // autoRemove defaults to true, so callers who leave it out get a controller flagged
            // for removal on release; pass false to keep it after release.
            controller.SetRemoveOnRelease( autoRemove );
            // Every factory in this class passes true here, so none exposes a way to build an
            // effect that does not play on run.
            controller.SetPlayOnRun( true );
            // Setup is called last, after id, label, duration and both flags are set. Its argument
            // order is specific to each effect type: here scores, color, position.
            controller.Setup( scores, color,  position );
            
            // The controller comes back configured but not run by this method; running it is left
            // to the caller.
            return controller;
        }
        
        
        
        // Gems' destruction
        
        public GemDestructionEffect GetGemDestructionEffect( int color, PVector2 coord, bool autoRemove = true )
        {
            // Gem destruction is positioned on its own GemDestructionEffect layer; color passes
            // through to Setup untouched.
            Vector3 position = _gridService.GetPosition( coord, SortingLayers.GemDestructionEffect );
            return GetGemDestructionEffect( color, position, autoRemove );
        }


        /// <summary>
        /// Same build sequence as the score popup, with Setup taking only color and position.
        /// </summary>
        public GemDestructionEffect GetGemDestructionEffect( int color, Vector3 position, bool autoRemove = true )
        {
            GemDestructionEffect controller = new GemDestructionEffect( _gameContext );
            controller.SetId( _animationManagerService.GetId() );
            controller.SetLabel( 225 );
            // Duration comes from EffectConfigs.GemDestructionDuration, so changing how long this
            // effect lasts means editing that entry, not this method.
            controller.SetDuration( EffectConfigs.GemDestructionDuration );
            controller.SetRemoveOnRelease( autoRemove );
            controller.SetPlayOnRun( true );
            controller.Setup( color, position );
            
            return controller;
        }
        
        
        /// <summary>
        /// Takes no color or other per-gem data: only where the effect appears is passed on.
        /// </summary>
        public GemDestructionSuperEffect GetGemDestructionSuperEffect( PVector2 coord, bool autoRemove = true )
        {
            Vector3 position = _gridService.GetPosition( coord, SortingLayers.GemDestructionSuperEffect );
            return GetGemDestructionSuperEffect( position, autoRemove );
        }


        public GemDestructionSuperEffect GetGemDestructionSuperEffect( Vector3 position, bool autoRemove = true )
        {
            // Built the same way as the plain gem destruction, but with its own label, its own
            // duration entry and a position-only Setup.
            GemDestructionSuperEffect controller = new GemDestructionSuperEffect( _gameContext );
            controller.SetId( _animationManagerService.GetId() );
            controller.SetLabel( 245 );
            controller.SetDuration( EffectConfigs.GemDestructionSuperDuration );
            controller.SetRemoveOnRelease( autoRemove );
            controller.SetPlayOnRun( true );
            controller.Setup( position );
            
            return controller;
        }
        
        
        /// <summary>
        /// Positions this effect on the GemBottomDestructionEffect layer, which is separate from
        /// the one used for plain gem destruction.
        /// </summary>
        public GemBottomDestructionEffect GetGemBottomDestructionEffect( PVector2 coord, bool autoRemove = true )
        {
            Vector3 position = _gridService.GetPosition( coord, SortingLayers.GemBottomDestructionEffect );
            return GetGemBottomDestructionEffect( position, autoRemove );
        }


        public GemBottomDestructionEffect GetGemBottomDestructionEffect( Vector3 position, bool autoRemove = true )
        {
            // Position-only effect; all of its variation comes from its label and the
            // GemBottomDestructionDuration entry.
            GemBottomDestructionEffect controller = new GemBottomDestructionEffect( _gameContext );
            controller.SetId( _animationManagerService.GetId() );
            controller.SetLabel( 246 );
            controller.SetDuration( EffectConfigs.GemBottomDestructionDuration );
            controller.SetRemoveOnRelease( autoRemove );
            controller.SetPlayOnRun( true );
            controller.Setup( position );
            
            return controller;
        }
        
        
        
        // Hindrances' destruction
        
        public BaseDestructionEffect GetBaseDestructionEffect( int level, PVector2 coord, bool autoRemove = true )
        {
            // level is passed through unchanged to Setup; no range check is made here, so any int
            // reaches the controller.
            Vector3 position = _gridService.GetPosition( coord, SortingLayers.BaseDestructionEffect );
            return GetBaseDestructionEffect( level, position, autoRemove );
        }


        /// <summary>
        /// One of two hindrance factories that carry a level; the other is the freeze destruction.
        /// The hindrance factories take their labels from LabelType constants.
        /// </summary>
        public BaseDestructionEffect GetBaseDestructionEffect( int level, Vector3 position, bool autoRemove = true )
        {
            BaseDestructionEffect controller = new BaseDestructionEffect( _gameContext );
            controller.SetId( _animationManagerService.GetId() );
            controller.SetLabel( LabelType.LABEL_BASE_DESTRUCTION );
            controller.SetDuration( EffectConfigs.BaseDestructionDuration );
            controller.SetRemoveOnRelease( autoRemove );
            controller.SetPlayOnRun( true );
            // Setup takes level before position, the reverse of the position-first order used by
            // the line powerup.
            controller.Setup( level, position );
            
            return controller;
        }
        
        
        public LockDestructionEffect GetLockDestructionEffect( PVector2 coord, bool autoRemove = true )
        {
            // Lock destruction needs only a cell: the coordinate is resolved on the
            // LockDestructionEffect layer.
            Vector3 position = _gridService.GetPosition( coord, SortingLayers.LockDestructionEffect );
            return GetLockDestructionEffect( position, autoRemove );
        }


        public LockDestructionEffect GetLockDestructionEffect( Vector3 position, bool autoRemove = true )
        {
            // Same sequence as the other hindrance factories, with the lock label and
            // LockDestructionDuration.
            LockDestructionEffect controller = new LockDestructionEffect( _gameContext );
            controller.SetId( _animationManagerService.GetId() );
            controller.SetLabel( LabelType.LABEL_LOCK_DESTRUCTION );
            controller.SetDuration( EffectConfigs.LockDestructionDuration );
            controller.SetRemoveOnRelease( autoRemove );
            controller.SetPlayOnRun( true );
            controller.Setup( position );
            
            return controller;
        }
        
        
        public StoneDestructionEffect GetStoneDestructionEffect( PVector2 coord, bool autoRemove = true )
        {
            // Stone destruction is resolved on its own StoneDestructionEffect layer before
            // delegating.
            Vector3 position = _gridService.GetPosition( coord, SortingLayers.StoneDestructionEffect );
            return GetStoneDestructionEffect( position, autoRemove );
        }


        public StoneDestructionEffect GetStoneDestructionEffect( Vector3 position, bool autoRemove = true )
        {
            // Position-only hindrance effect; only its label and duration entry set it apart from
            // the lock and stopper factories.
            StoneDestructionEffect controller = new StoneDestructionEffect( _gameContext );
            controller.SetId( _animationManagerService.GetId() );
            controller.SetLabel( LabelType.LABEL_STONE_DESTRUCTION );
            controller.SetDuration( EffectConfigs.StoneDestructionDuration );
            controller.SetRemoveOnRelease( autoRemove );
            controller.SetPlayOnRun( true );
            controller.Setup( position );
            
            return controller;
        }
        
        
        public StopperDestructionEffect GetStopperDestructionEffect( PVector2 coord, bool autoRemove = true )
        {
            // Stopper destruction follows the same coordinate-to-position step, on the
            // StopperDestructionEffect layer.
            Vector3 position = _gridService.GetPosition( coord, SortingLayers.StopperDestructionEffect );
            return GetStopperDestructionEffect( position, autoRemove );
        }


        public StopperDestructionEffect GetStopperDestructionEffect( Vector3 position, bool autoRemove = true )
        {
            // Built exactly like the stone and lock effects apart from its label and duration
            // constants.
            StopperDestructionEffect controller = new StopperDestructionEffect( _gameContext );
            controller.SetId( _animationManagerService.GetId() );
            controller.SetLabel( LabelType.LABEL_STOPPER_DESTRUCTION );
            controller.SetDuration( EffectConfigs.StopperDestructionDuration );
            controller.SetRemoveOnRelease( autoRemove );
            controller.SetPlayOnRun( true );
            controller.Setup( position );
            
            return controller;
        }
        
        
        /// <summary>
        /// Like the base destruction, freeze destruction takes a level that is passed through
        /// unchecked.
        /// </summary>
        public FreezeDestructionEffect GetFreezeDestructionEffect( int level, PVector2 coord, bool autoRemove = true )
        {
            Vector3 position = _gridService.GetPosition( coord, SortingLayers.FreezeDestructionEffect );
            return GetFreezeDestructionEffect( level, position, autoRemove );
        }


        public FreezeDestructionEffect GetFreezeDestructionEffect( int level, Vector3 position, bool autoRemove = true )
        {
            // Label and duration come from the freeze entries; level reaches the controller only
            // through Setup.
            FreezeDestructionEffect controller = new FreezeDestructionEffect( _gameContext );
            controller.SetId( _animationManagerService.GetId() );
            controller.SetLabel( LabelType.LABEL_FREEZE_DESTRUCTION );
            controller.SetDuration( EffectConfigs.FreezeDestructionDuration );
            controller.SetRemoveOnRelease( autoRemove );
            controller.SetPlayOnRun( true );
            // Setup receives level first and position second, matching the base destruction order.
            controller.Setup( level, position );
            
            return controller;
        }
        
        
        public PlagueDestructionEffect GetPlagueDestructionEffect( PVector2 coord, bool autoRemove = true )
        {
            // Plague destruction and plague appearance use separate sorting layers, even when they
            // are placed at the same cell.
            Vector3 position = _gridService.GetPosition( coord, SortingLayers.PlagueDestructionEffect );
            return GetPlagueDestructionEffect( position, autoRemove );
        }


        public PlagueDestructionEffect GetPlagueDestructionEffect( Vector3 position, bool autoRemove = true )
        {
            // Position-only effect with the plague destruction label and duration.
            PlagueDestructionEffect controller = new PlagueDestructionEffect( _gameContext );
            controller.SetId( _animationManagerService.GetId() );
            controller.SetLabel( LabelType.LABEL_PLAGUE_DESTRUCTION );
            controller.SetDuration( EffectConfigs.PlagueDestructionDuration );
            controller.SetRemoveOnRelease( autoRemove );
            controller.SetPlayOnRun( true );
            controller.Setup( position );
            
            return controller;
        }
        
        
        public PlagueAppearanceEffect GetPlagueAppearanceEffect( PVector2 coord, bool autoRemove = true )
        {
            // This factory builds the plague appearance effect rather than a destruction effect,
            // but uses the same two-step coordinate-then-position pattern.
            Vector3 position = _gridService.GetPosition( coord, SortingLayers.PlagueAppearanceEffect );
            return GetPlagueAppearanceEffect( position, autoRemove );
        }


        public PlagueAppearanceEffect GetPlagueAppearanceEffect( Vector3 position, bool autoRemove = true )
        {
            // The appearance effect has its own label and PlagueAppearanceDuration, separate from
            // the plague destruction values.
            PlagueAppearanceEffect controller = new PlagueAppearanceEffect( _gameContext );
            controller.SetId( _animationManagerService.GetId() );
            controller.SetLabel( LabelType.LABEL_PLAGUE_APPEARANCE );
            controller.SetDuration( EffectConfigs.PlagueAppearanceDuration );
            controller.SetRemoveOnRelease( autoRemove );
            controller.SetPlayOnRun( true );
            controller.Setup( position );
            
            return controller;
        }
        
        
        
        // Boosters' appearance
        
        public HVBoosterAppearanceEffect GetHVBoosterAppearanceEffect( int color, PVector2 coord, bool isHorizontal, bool autoRemove = true )
        {
            // isHorizontal is not used to pick the layer or position; it only travels through to
            // Setup.
            Vector3 position = _gridService.GetPosition( coord, SortingLayers.HVBoosterAppearanceEffect );
            return GetHVBoosterAppearanceEffect( color, position, isHorizontal, autoRemove );
        }


        public HVBoosterAppearanceEffect GetHVBoosterAppearanceEffect( int color, Vector3 position, bool isHorizontal, bool autoRemove = true )
        {
            // Color, position and orientation all go to Setup; the label constant is used as named
            // in LabelType.
            HVBoosterAppearanceEffect controller = new HVBoosterAppearanceEffect( _gameContext );
            controller.SetId( _animationManagerService.GetId() );
            controller.SetLabel( LabelType.LABEL_APPEARANCE_VV_TIME_BOMB );
            controller.SetDuration( EffectConfigs.HVBoosterAppearanceDuration );
            controller.SetRemoveOnRelease( autoRemove );
            controller.SetPlayOnRun( true );
            // Setup order here is color, position, isHorizontal; the horizontal and vertical
            // activation factory uses the same order.
            controller.Setup( color, position, isHorizontal );
            
            return controller;
        }
        
        
        public BBoosterAppearanceEffect GetBBoosterAppearanceEffect( int color, PVector2 coord, bool autoRemove = true )
        {
            // Appearance effect that carries a color, resolved on the BBoosterAppearanceEffect
            // layer.
            Vector3 position = _gridService.GetPosition( coord, SortingLayers.BBoosterAppearanceEffect );
            return GetBBoosterAppearanceEffect( color, position, autoRemove );
        }


        public BBoosterAppearanceEffect GetBBoosterAppearanceEffect( int color, Vector3 position, bool autoRemove = true )
        {
            // Built with the matching appearance label and BBoosterAppearanceDuration; Setup takes
            // color then position.
            BBoosterAppearanceEffect controller = new BBoosterAppearanceEffect( _gameContext );
            controller.SetId( _animationManagerService.GetId() );
            controller.SetLabel( LabelType.LABEL_APPEARANCE_BB_TIME_BOMB );
            controller.SetDuration( EffectConfigs.BBoosterAppearanceDuration );
            controller.SetRemoveOnRelease( autoRemove );
            controller.SetPlayOnRun( true );
            controller.Setup( color, position );
            
            return controller;
        }
        
        
        public SBoosterAppearanceEffect GetSBoosterAppearanceEffect( PVector2 coord, bool autoRemove = true )
        {
            // Unlike the other two booster appearance factories, this one takes no color.
            Vector3 position = _gridService.GetPosition( coord, SortingLayers.SBoosterAppearanceEffect );
            return GetSBoosterAppearanceEffect( position, autoRemove );
        }


        public SBoosterAppearanceEffect GetSBoosterAppearanceEffect( Vector3 position, bool autoRemove = true )
        {
            // Position-only appearance effect with its own label and duration entry.
            SBoosterAppearanceEffect controller = new SBoosterAppearanceEffect( _gameContext );
            controller.SetId( _animationManagerService.GetId() );
            controller.SetLabel( LabelType.LABEL_APPEARANCE_SS_TIME_BOMB );
            controller.SetDuration( EffectConfigs.SBoosterAppearanceDuration );
            controller.SetRemoveOnRelease( autoRemove );
            controller.SetPlayOnRun( true );
            controller.Setup( position );
            
            return controller;
        }
        
        
        
        // Boosters' activation 
        
        public BBoosterActivationEffect GetBBoosterActivationEffect( int color, PVector2 coord, bool large, bool autoRemove = true )
        {
            // large is passed straight through to Setup; no size or layer choice depends on it
            // here.
            Vector3 position = _gridService.GetPosition( coord, SortingLayers.BBoosterActivationEffect );
            return GetBBoosterActivationEffect( color, position, large, autoRemove );
        }


        public BBoosterActivationEffect GetBBoosterActivationEffect( int color, Vector3 position, bool large, bool autoRemove = true )
        {
            // Activation effect for the same booster family as GetBBoosterAppearanceEffect, but
            // with its own layer, label and duration.
            BBoosterActivationEffect controller = new BBoosterActivationEffect( _gameContext );
            controller.SetId( _animationManagerService.GetId() );
            controller.SetLabel( LabelType.LABEL_ACTIVATION_BB_TIME_BOMB );
            controller.SetDuration( EffectConfigs.BBoosterActivationDuration );
            controller.SetRemoveOnRelease( autoRemove );
            controller.SetPlayOnRun( true );
            // Setup order is color, position, large.
            controller.Setup( color, position, large );
            
            return controller;
        }
        
        
        public HVBoosterActivationEffect GetHVBoosterActivationEffect( int color, PVector2 coord, bool isHorizontal, bool autoRemove = true )
        {
            // Activation counterpart of the horizontal and vertical appearance factory, on its own
            // HVBoosterActivationEffect layer.
            Vector3 position = _gridService.GetPosition( coord, SortingLayers.HVBoosterActivationEffect );
            return GetHVBoosterActivationEffect( color, position, isHorizontal, autoRemove );
        }


        public HVBoosterActivationEffect GetHVBoosterActivationEffect( int color, Vector3 position, bool isHorizontal, bool autoRemove = true )
        {
            // Same arguments and Setup order as the matching appearance effect; only the label and
            // the duration entry differ.
            HVBoosterActivationEffect controller = new HVBoosterActivationEffect( _gameContext );
            controller.SetId( _animationManagerService.GetId() );
            controller.SetLabel( LabelType.LABEL_ACTIVATION_VV_TIME_BOMB );
            controller.SetDuration( EffectConfigs.HVBoosterActivationDuration );
            controller.SetRemoveOnRelease( autoRemove );
            controller.SetPlayOnRun( true );
            controller.Setup( color, position, isHorizontal );
            
            return controller;
        }
        
        
        public SBoosterActivationEffect GetSBoosterActivationEffect( int color, PVector2 coord, bool autoRemove = true )
        {
            // Unlike its appearance counterpart, this activation effect does take a color.
            Vector3 position = _gridService.GetPosition( coord, SortingLayers.SBoosterActivationEffect );
            return GetSBoosterActivationEffect( color, position, autoRemove );
        }


        public SBoosterActivationEffect GetSBoosterActivationEffect( int color, Vector3 position, bool autoRemove = true )
        {
            // Setup receives color and position; the label and duration come from the activation
            // entries.
            SBoosterActivationEffect controller = new SBoosterActivationEffect( _gameContext );
            controller.SetId( _animationManagerService.GetId() );
            controller.SetLabel( LabelType.LABEL_ACTIVATION_SS_TIME_BOMB );
            controller.SetDuration( EffectConfigs.SBoosterActivationDuration );
            controller.SetRemoveOnRelease( autoRemove );
            controller.SetPlayOnRun( true );
            controller.Setup( color, position );
            
            return controller;
        }
        
        
        
        // Combos' activation
        
        public SSComboActivationEffect GetSSComboActivationEffect( PVector2 coord, bool autoRemove = true )
        {
            // The only combo factory in this class; it needs nothing but a cell.
            Vector3 position = _gridService.GetPosition( coord, SortingLayers.SSComboActivationEffect );
            return GetSSComboActivationEffect( position, autoRemove );
        }


        public SSComboActivationEffect GetSSComboActivationEffect( Vector3 position, bool autoRemove = true )
        {
            // Position-only combo effect; its label is given as a number rather than a LabelType
            // constant.
            SSComboActivationEffect controller = new SSComboActivationEffect( _gameContext );
            controller.SetId( _animationManagerService.GetId() );
            controller.SetLabel( 239 );
            controller.SetDuration( EffectConfigs.SSComboActivationDuration );
            controller.SetRemoveOnRelease( autoRemove );
            controller.SetPlayOnRun( true );
            controller.Setup( position );
            
            return controller;
        }
        
        
        
        // Powerups' activation
        
        public Remove3Group3x3PowerupEffect GetRemove3Group3x3PowerupEffect( PVector2 coord, bool autoRemove = true )
        {
            // Powerup effects follow the same two-overload pattern, each on its own SortingLayers
            // entry.
            Vector3 position = _gridService.GetPosition( coord, SortingLayers.Remove3Group3x3PowerupEffect );
            return GetRemove3Group3x3PowerupEffect( position, autoRemove );
        }


        public Remove3Group3x3PowerupEffect GetRemove3Group3x3PowerupEffect( Vector3 position, bool autoRemove = true )
        {
            // Position-only powerup effect with the remove-group label and
            // Remove3Group3x3PowerupDuration.
            Remove3Group3x3PowerupEffect controller = new Remove3Group3x3PowerupEffect( _gameContext );
            controller.SetId( _animationManagerService.GetId() );
            controller.SetLabel( LabelType.LABEL_ACTION_REMOVE_GROUP );
            controller.SetDuration( EffectConfigs.Remove3Group3x3PowerupDuration );
            controller.SetRemoveOnRelease( autoRemove );
            controller.SetPlayOnRun( true );
            controller.Setup( position );
            
            return controller;
        }
        
        
        public RemoveOnePowerupEffect GetRemoveOnePowerupEffect( int color, PVector2 coord, bool autoRemove = true )
        {
            // Color passes through unchanged; only the coordinate is resolved, on the
            // RemoveOnePowerupEffect layer.
            Vector3 position = _gridService.GetPosition( coord, SortingLayers.RemoveOnePowerupEffect );
            return GetRemoveOnePowerupEffect( color, position, autoRemove );
        }


        public RemoveOnePowerupEffect GetRemoveOnePowerupEffect( int color, Vector3 position, bool autoRemove = true )
        {
            // Setup takes color then position, as the gem destruction does.
            RemoveOnePowerupEffect controller = new RemoveOnePowerupEffect( _gameContext );
            controller.SetId( _animationManagerService.GetId() );
            controller.SetLabel( LabelType.LABEL_ACTION_REMOVE_ONE );
            controller.SetDuration( EffectConfigs.RemoveOnePowerupDuration );
            controller.SetRemoveOnRelease( autoRemove );
            controller.SetPlayOnRun( true );
            controller.Setup( color, position );
            
            return controller;
        }
        
        
        public RemoveLinePowerupEffect GetRemoveLinePowerupEffect( PVector2 coord, bool isHorizontal, bool phaseStart, bool autoRemove = true )
        {
            // isHorizontal and phaseStart are both forwarded untouched; only the coordinate is
            // converted.
            Vector3 position = _gridService.GetPosition( coord, SortingLayers.RemoveLinePowerupEffect );
            return GetRemoveLinePowerupEffect( position, isHorizontal, phaseStart, autoRemove );
        }


        public RemoveLinePowerupEffect GetRemoveLinePowerupEffect( Vector3 position, bool isHorizontal, bool phaseStart, bool autoRemove = true )
        {
            // The one factory whose Setup puts position first: position, isHorizontal, phaseStart.
            // Keep this order when calling it directly.
            RemoveLinePowerupEffect controller = new RemoveLinePowerupEffect( _gameContext );
            controller.SetId( _animationManagerService.GetId() );
            controller.SetLabel( LabelType.LABEL_ACTION_REMOVE_LINE );
            controller.SetDuration( EffectConfigs.RemoveLinePowerupDuration );
            controller.SetRemoveOnRelease( autoRemove );
            controller.SetPlayOnRun( true );
            controller.Setup( position, isHorizontal, phaseStart );
            
            return controller;
        }
        
        
        public ShufflePowerupEffect GetShufflePowerupEffect( PVector2 coord, bool autoRemove = true )
        {
            // Shuffle is placed at a single cell like the other powerups, resolved on the
            // ShufflePowerupEffect layer.
            Vector3 position = _gridService.GetPosition( coord, SortingLayers.ShufflePowerupEffect );
            return GetShufflePowerupEffect( position, autoRemove );
        }


        public ShufflePowerupEffect GetShufflePowerupEffect( Vector3 position, bool autoRemove = true )
        {
            // Position-only powerup effect with the shuffle label and duration.
            ShufflePowerupEffect controller = new ShufflePowerupEffect( _gameContext );
            controller.SetId( _animationManagerService.GetId() );
            controller.SetLabel( LabelType.LABEL_ACTION_SHUFFLE );
            controller.SetDuration( EffectConfigs.ShufflePowerupDuration );
            controller.SetRemoveOnRelease( autoRemove );
            controller.SetPlayOnRun( true );
            controller.Setup( position );
            
            return controller;
        }
        
        
        public SwapTwoPowerupEffect GetSwapTwoPowerupEffect( PVector2 coord, bool autoRemove = true )
        {
            // Takes one coordinate only; no second cell is passed to this factory.
            Vector3 position = _gridService.GetPosition( coord, SortingLayers.SwapTwoPowerupEffect );
            return GetSwapTwoPowerupEffect( position, autoRemove );
        }


        public SwapTwoPowerupEffect GetSwapTwoPowerupEffect( Vector3 position, bool autoRemove = true )
        {
            // Built like the shuffle effect, with the swap label and SwapTwoPowerupDuration, and
            // Setup receives only the position.
            SwapTwoPowerupEffect controller = new SwapTwoPowerupEffect( _gameContext );
            controller.SetId( _animationManagerService.GetId() );
            controller.SetLabel( LabelType.LABEL_ACTION_SWAP_TWO );
            controller.SetDuration( EffectConfigs.SwapTwoPowerupDuration );
            controller.SetRemoveOnRelease( autoRemove );
            controller.SetPlayOnRun( true );
            controller.Setup( position );
            
            return controller;
        }
    }
}
