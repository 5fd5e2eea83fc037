/*
 * Static timing values for visual effects, mostly as groups of Duration, ModifyTime and ActionTime
 * per effect. In every group shown, the action time is no later than the duration, and appearance
 * and activation groups may add a SetElementTime. Keep that ordering when changing any single
 * value.
 */
using UnityEngine;

namespace Modules.Game.Core.Data.Types.Const.Animation
{
    public class EffectConfigs
    {
        //
        // ===== Fireworks
        //
        public static readonly float FireworksActionPerItemDelay = 0.2f;
        public static readonly float FireworksChainPerItemDelay = 0.15f;
        
        //
        // ===== Scores
        //
        public static readonly float ScoresDuration = 1.5f;
        
        //
        // ===== Destruction
        //
        public static readonly float GemDestructionDuration = 0.5f;
        public static readonly float GemDestructionModifyTime = 0f;
        public static readonly float GemDestructionActionTime = 0.1f;
        public static readonly float GemDestructionSuperDuration = 0.5f;
        public static readonly float GemDestructionSuperModifyTime = 0f;
        public static readonly float GemDestructionSuperActionTime = 0.2f;
        public static readonly float GemBottomDestructionDuration = 1.35f;
        public static readonly float GemBottomDestructionModifyTime = 0f;
        public static readonly float GemBottomDestructionActionTime = 1.1f;
        public static readonly float BaseDestructionDuration = 0.5f;
        public static readonly float BaseDestructionModifyTime = 0f;
        public static readonly float BaseDestructionActionTime = 0f;
        public static readonly float LockDestructionDuration = 0.3f;
        public static readonly float LockDestructionModifyTime = 0f;
        public static readonly float LockDestructionActionTime = 0.1f;
        public static readonly float StoneDestructionDuration = 0.35f;
        public static readonly float StoneDestructionModifyTime = 0f;
        public static readonly float StoneDestructionActionTime = 0.1f;
        public static readonly float StopperDestructionDuration = 0.5f;
        public static readonly float StopperDestructionModifyTime = 0f;
        public static readonly float StopperDestructionActionTime = 0.1f;
        public static readonly float FreezeDestructionDuration = 0.4f;
        public static readonly float FreezeDestructionModifyTime = 0f;
        public static readonly float FreezeDestructionActionTime = 0.3f;
        public static readonly float PlagueDestructionDuration = 1.0f;
        public static readonly float PlagueDestructionModifyTime = 0f;
        public static readonly float PlagueDestructionActionTime = 0.65f;
        /// <summary>
        /// This is the only group with a nonzero ModifyTime among the destruction entries. Both its
        /// modify and action times sit at 1.0 within a duration of 1.5.
        /// </summary>
        public static readonly float PlagueAppearanceDuration = 1.5f;
        public static readonly float PlagueAppearanceModifyTime = 1.0f;
        public static readonly float PlagueAppearanceActionTime = 1.0f;

        //
        // ===== Booster Appearance
        //
        public static readonly float HVBoosterAppearanceDuration = 0.9f;
        public static readonly float HVBoosterAppearanceModifyTime = 0.18f;
        public static readonly float HVBoosterAppearanceSetElementTime = 0.8f;
        public static readonly float HVBoosterAppearanceActionTime = 0.9f;
        
        public static readonly float BBoosterAppearanceDuration = 0.9f;
        public static readonly float BBoosterAppearanceModifyTime = 0.18f;
        public static readonly float BBoosterAppearanceSetElementTime = 0.8f;
        public static readonly float BBoosterAppearanceActionTime = 0.9f;

        //
        // ===== Booster Activation
        //
        public static readonly float BBoosterActivationDuration = 0.9f;
        public static readonly float BBoosterActivationActionTime = 0.0f;
        public static readonly float HVBoosterActivationDuration = 1.0f;
        public static readonly float HVBoosterActivationActionTime = 0.0f;
        public static readonly float SBoosterActivationDuration = 1.0f;
        public static readonly float SSComboActivationDuration = 1.35f;
        public static readonly float SSComboActivationActionTime = 0.0f;
        
        /// <summary>
        /// These follow the HV and B appearance timings, without a ModifyTime.
        /// </summary>
        public static readonly float SBoosterAppearanceDuration = 0.9f;
        public static readonly float SBoosterAppearanceSetElementTime = 0.8f;
        public static readonly float SBoosterAppearanceActionTime = 0.9f;

        //
        // ===== Powerup
        //
        public static readonly float Remove3Group3x3PowerupDuration = 1.15f;
        public static readonly float Remove3Group3x3PowerupActionTime = 0.24f;
        public static readonly float Remove3Group3x3PowerupInterval = 0.2f;
        
        public static readonly float RemoveOnePowerupDuration = 0.5f;
        public static readonly float RemoveOnePowerupActionTime = 0.24f;
        
        /// <summary>
        /// Both delays, 0.31 and 0.18, fall well inside the remove-line duration of about 2.11.
        /// </summary>
        public static readonly float RemoveLinePowerupMoveDelayTime = 0.31f;
        public static readonly float RemoveLinePowerupActionDelayTime = 0.18f;
        public static readonly float RemoveLinePowerupDuration = 2.1100001f;
        
        /// <summary>
        /// The powerup shuffle starts at 0.3 and steps by 0.16 within 3.75. The plain shuffle below
        /// starts at 0 and steps by 1.4.
        /// </summary>
        public static readonly float ShufflePowerupDuration = 3.75f;
        public static readonly float ShufflePowerupStartTime = 0.3f;
        public static readonly float ShufflePowerupInterval = 0.16f;
        
        public static readonly float ShuffleStartTime = 0f;
        public static readonly float ShuffleInterval = 1.4f;
        
        public static readonly float SwapTwoPowerupDuration = 3.767f;
        public static readonly float SwapTwoPowerupGetTime = 0f;
        /// <summary>
        /// Derived from the duration, so editing SwapTwoPowerupDuration moves these as well. At
        /// 3.767, hide is 1.8835 and put is 3.667.
        /// </summary>
        public static readonly float SwapTwoPowerupHideTime = SwapTwoPowerupDuration / 2f;
        public static readonly float SwapTwoPowerupPutTime = SwapTwoPowerupDuration - 0.1f;

        //
        // ===== VFX
        //
        public static readonly float VFXBBoosterDuration = 0f;
    }
}
