/*
 * Converts between the app's powerup, goal and input enums and the match-3 core's types. Each
 * method is a switch over a fixed set of cases. Any value with no case falls back to a None or
 * NO_POWER result instead of throwing. GetPowerupType(PowerUpType) and GetPowerupType(TypePower)
 * are inverses for the five listed powerups, so a new powerup needs a case in both, in
 * GetPowerupPurchaseType and in GetPowerUpType(CoreInputType).
 */
using Modules.App.Data.Powerups;
using Modules.App.Data.Resources;
using Modules.App.View.UI.Panels;
using Modules.Game.Core.Data.Types.Enum.Input;
using m3core.v3.cmp;
using m3core.v3.type;

namespace Modules.App.Helpers
{
    public static class DomainTypeConverter
    {
        /// <summary>
        /// Maps an app powerup to the core's power type; PowerUpType.None and any unlisted value
        /// give TypePower.NO_POWER.
        /// </summary>
        public static TypePower GetPowerupType(this PowerUpType powerupType)
        {
            TypePower typePower = TypePower.NO_POWER;
            switch (powerupType)
            {
                case PowerUpType.Shuffle:
                    typePower = TypePower.POWER_UP_SHUFFLE;
                    break;
                case PowerUpType.RemoveLine:
                    typePower = TypePower.POWER_UP_LINE;
                    break;
                case PowerUpType.SwapTwo:
                    typePower = TypePower.POWER_UP_SWAP;
                    break;
                case PowerUpType.RemoveOne:
                    typePower = TypePower.POWER_UP_REMOVE_ONE;
                    break;
                case PowerUpType.Remove3Area3x3:
                    typePower = TypePower.POWER_UP_AREA_3;
                    break;
                default:
                    break;
            }

            return typePower;
        }

        /// <summary>
        /// Picks the virtual resource that stands for buying this powerup; unmapped powerups give
        /// VirtualResourceType.None, which callers can use to detect "not purchasable".
        /// </summary>
        public static VirtualResourceType GetPowerupPurchaseType(this PowerUpType powerupType)
        {
            VirtualResourceType vType = VirtualResourceType.None;
            switch (powerupType)
            {
                case PowerUpType.Shuffle:
                    vType = VirtualResourceType.PowerupShuffle;
                    break;
                case PowerUpType.RemoveLine:
                    vType = VirtualResourceType.PowerupRemoveLine;
                    break;
                case PowerUpType.SwapTwo:
                    vType = VirtualResourceType.PowerupSwapTwo;
                    break;
                case PowerUpType.RemoveOne:
                    vType = VirtualResourceType.PowerupRemoveOne;
                    break;
                case PowerUpType.Remove3Area3x3:
                    vType = VirtualResourceType.PowerupRemove3Area3x3;
                    break;
                default:
                    break;
            }

            return vType;
        }

        /// <summary>
        /// Reverse of the mapping above; NO_POWER and every other unlisted core power give
        /// PowerUpType.None.
        /// </summary>
        public static PowerUpType GetPowerupType(this TypePower typePower)
        {
            PowerUpType powerUpType = PowerUpType.None;
            switch (typePower)
            {
                case TypePower.POWER_UP_SHUFFLE:
                    powerUpType = PowerUpType.Shuffle;
                    break;
                case TypePower.POWER_UP_LINE:
                    powerUpType = PowerUpType.RemoveLine;
                    break;
                case TypePower.POWER_UP_SWAP:
                    powerUpType = PowerUpType.SwapTwo;
                    break;
                case TypePower.POWER_UP_REMOVE_ONE:
                    powerUpType = PowerUpType.RemoveOne;
                    break;
                case TypePower.POWER_UP_AREA_3:
                    powerUpType = PowerUpType.Remove3Area3x3;
                    break;
                default:
                    break;
            }

            return powerUpType;
        }

        /// <summary>
        /// CLEAR_FLOOR, RECIPE and RECIPE_SPECIAL all show the element goal panel, while
        /// HIGHT_SCORE shows the score panel. With no default case, any other target keeps
        /// GoalPanelType.None.
        /// </summary>
        public static GoalPanelType GetGoalPanelType(this TypeTarget typeTarget)
        {
            GoalPanelType goalType = GoalPanelType.None;
            switch(typeTarget)
            {
                case TypeTarget.CLEAR_FLOOR:
                    goalType = GoalPanelType.ElementsGoal;
                    break;
                case TypeTarget.RECIPE:
                    goalType = GoalPanelType.ElementsGoal;
                    break;
                case TypeTarget.RECIPE_SPECIAL:
                    goalType = GoalPanelType.ElementsGoal;
                    break;
                case TypeTarget.HIGHT_SCORE:
                    goalType = GoalPanelType.ScoreGoal;
                    break;
            }

            return goalType;
        }

        /// <summary>
        /// For JEWEL targets the color number picks the element, e.g. color 3 gives OrangeElement;
        /// a jewel color outside 1 to 6 gives None. GRAB always maps to BottomRowElement whatever
        /// its color, and every other element type gives None.
        /// </summary>
        public static GoalElementType GetGoalElementType(this TrComponent targetComponent)
        {
            GoalElementType goalElementType = GoalElementType.None;
            var element = targetComponent.typeElement;
            var taintColor = targetComponent.color;
            switch(element)
            {
                case TypeElement.JEWEL:
                    switch (taintColor)
                    {
                        case 1:
                            goalElementType = GoalElementType.BlueElement;
                            break;
                        case 2:
                            goalElementType = GoalElementType.GreenElement;
                            break;
                        case 3:
                            goalElementType = GoalElementType.OrangeElement;
                            break;
                        case 4:
                            goalElementType = GoalElementType.PinkElement;
                            break;
                        case 5:
                            goalElementType = GoalElementType.RedElement;
                            break;
                        case 6:
                            goalElementType = GoalElementType.YellowElement;
                            break;
                        default:
                            break;
                    }
                    break;
                case TypeElement.GRAB:
                    goalElementType = GoalElementType.BottomRowElement;
                    break;
                default:
                    break;
            }

            return goalElementType;
        }

        /// <summary>
        /// Not an extension method (no this), so it is called as
        /// DomainTypeConverter.GetPowerUpType(input). Only the five powerup inputs map; any other
        /// input returns PowerUpType.None.
        /// </summary>
        public static PowerUpType GetPowerUpType(CoreInputType inputType)
        {
            switch(inputType)
            {
                case CoreInputType.PowerupRemoveLine:
                    return PowerUpType.RemoveLine;
                case CoreInputType.PowerupRemove3Group3x3:
                    return PowerUpType.Remove3Area3x3;
                case CoreInputType.PowerupRemoveOne:
                    return PowerUpType.RemoveOne;
                case CoreInputType.PowerupSwapTwo:
                    return PowerUpType.SwapTwo;
                case CoreInputType.PowerupShuffle:
                    return PowerUpType.Shuffle;
            }

            return PowerUpType.None;
        }
    }
}
