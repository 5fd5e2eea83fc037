/*
 * Groups the field's z values into bands: tile parts from 5.0 down to 4.5, pieces at 0, shuffle
 * animations just in front of them, then destruction effects near -1, booster effects near -2,
 * power-up effects near -3 and scores at -4.
 */
namespace Modules.Game.Core.Data.Types.Const.Layer
{
    /// <summary>
    /// Local z of each kind of actor on the field: the camera looks along +z, so a smaller z is
    /// drawn in front. Tiles lie behind the pieces (Default), effects in front of them.
    /// </summary>
    public static class SortingLayers
    {
        /// <summary>
        /// Steps of 0.1 inside a band fix the order within it: TileCell at 4.9 is drawn in front of
        /// TileBase at 5.0 and behind TileBottomArrow at 4.8, so a new layer must take a value
        /// between its neighbours.
        /// </summary>
        public const float TileBase = 5.0f;
        public const float TileCell = 4.9f;
        public const float TileBottomArrow = 4.8f;
        public const float TilePortal = 4.7f;
        public const float TileHighlight = 4.6f;
        public const float TileMasker = 4.5f;

        public const float Default = 0f;
        public const float CaseShuffleAnimation = -0.5f;
        public const float ShuffleAnimation = -0.6f;

        public const float BaseDestructionEffect = -1.0f;
        public const float FreezeDestructionEffect = -1.1f;
        public const float LockDestructionEffect = -1.2f;
        public const float StoneDestructionEffect = -1.3f;
        public const float StopperDestructionEffect = -1.4f;
        public const float PlagueDestructionEffect = -1.5f;
        public const float PlagueAppearanceEffect = -1.6f;
        public const float GemDestructionEffect = -1.7f;
        public const float GemBottomDestructionEffect = -1.8f;
        public const float GemDestructionSuperEffect = -1.9f;

        public const float HVBoosterAppearanceEffect = -2.0f;
        public const float BBoosterAppearanceEffect = -2.1f;
        public const float SBoosterAppearanceEffect = -2.2f;
        public const float HVBoosterActivationEffect = -2.3f;
        public const float BBoosterActivationEffect = -2.4f;
        public const float SBoosterActivationEffect = -2.5f;
        public const float SSComboActivationEffect = -2.6f;

        public const float RemoveOnePowerupEffect = -3.0f;
        public const float RemoveLinePowerupEffect = -3.1f;
        public const float Remove3Group3x3PowerupEffect = -3.2f;
        public const float SwapTwoPowerupEffect = -3.3f;
        public const float ShufflePowerupEffect = -3.4f;

        /// <summary>
        /// The smallest z here, so scores are drawn in front of every other layer.
        /// </summary>
        public const float ScoresEffect = -4.0f;
    }
}
