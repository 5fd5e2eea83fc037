/*
 * Gives each kind of task a fixed integer label, grouped by hundreds and tens: animations from
 * 201, effects from 226 and package tasks from 300. Keep every value distinct, since labels are
 * compared as plain ints and two equal ones could not be told apart.
 */
namespace Modules.Game.Core.Controller.Task.Base
{
    /// <summary>
    /// Labels of the tasks, by what the application reacts to (sounds, the character's emotions).
    /// The effects' labels are the numbers their providers set.
    /// </summary>
    public static class LabelType
    {
        // Animations
        public const int LABEL_FALLING_BOUNCE = 201;
        /// <summary>
        /// The animation labels run from 201 to 205 in steps of one.
        /// </summary>
        public const int LABEL_SWAP_GEMS_NORMAL = 202;
        public const int LABEL_SWAP_GEMS_BACK = 203;
        public const int LABEL_SHUFFLE = 204;
        public const int LABEL_LOOP_PARTICLE = 205;

        // Effects
        public const int LABEL_BASE_DESTRUCTION = 226;
        /// <summary>
        /// The destruction, appearance and activation labels run from 226 to 238.
        /// </summary>
        public const int LABEL_LOCK_DESTRUCTION = 227;
        public const int LABEL_STONE_DESTRUCTION = 228;
        public const int LABEL_FREEZE_DESTRUCTION = 229;
        public const int LABEL_STOPPER_DESTRUCTION = 230;
        public const int LABEL_PLAGUE_DESTRUCTION = 231;
        public const int LABEL_PLAGUE_APPEARANCE = 232;
        public const int LABEL_APPEARANCE_VV_TIME_BOMB = 233;
        public const int LABEL_APPEARANCE_BB_TIME_BOMB = 234;
        public const int LABEL_APPEARANCE_SS_TIME_BOMB = 235;
        public const int LABEL_ACTIVATION_VV_TIME_BOMB = 236;
        public const int LABEL_ACTIVATION_BB_TIME_BOMB = 237;
        public const int LABEL_ACTIVATION_SS_TIME_BOMB = 238;
        /// <summary>
        /// The action labels start again at 240 and run to 244.
        /// </summary>
        public const int LABEL_ACTION_REMOVE_GROUP = 240;
        public const int LABEL_ACTION_REMOVE_ONE = 241;
        public const int LABEL_ACTION_REMOVE_LINE = 242;
        public const int LABEL_ACTION_SHUFFLE = 243;
        public const int LABEL_ACTION_SWAP_TWO = 244;

        // Package tasks: matches (passive), boosters (active) and booster combos
        public const int LABEL_ACTION_PACKAGE_PASSIVE = 300;
        /// <summary>
        /// Passive package labels take 300 to 303; the active ones follow in the same order one ten
        /// higher, 311 to 313.
        /// </summary>
        public const int LABEL_ACTION_PACKAGE_PASSIVE_LINE = 301;
        public const int LABEL_ACTION_PACKAGE_PASSIVE_GROUP = 302;
        public const int LABEL_ACTION_PACKAGE_PASSIVE_PATTERN = 303;
        public const int LABEL_ACTION_PACKAGE_ACTIVE_LINE = 311;
        public const int LABEL_ACTION_PACKAGE_ACTIVE_GROUP = 312;
        public const int LABEL_ACTION_PACKAGE_ACTIVE_PATTERN = 313;
        /// <summary>
        /// The combination labels take 321 to 326, and the ACTIVE pairs below take 331 to 336.
        /// </summary>
        public const int LABEL_ACTION_PACKAGE_ACTIVE_GROUP_HH = 321;
        public const int LABEL_ACTION_PACKAGE_ACTIVE_GROUP_HB = 322;
        public const int LABEL_ACTION_PACKAGE_ACTIVE_GROUP_HS = 323;
        public const int LABEL_ACTION_PACKAGE_ACTIVE_GROUP_BB = 324;
        public const int LABEL_ACTION_PACKAGE_ACTIVE_GROUP_BS = 325;
        public const int LABEL_ACTION_PACKAGE_ACTIVE_GROUP_SS = 326;
        public const int LABEL_ACTION_GROUP_ACTIVE2_X_ACTIVE2 = 331;
        public const int LABEL_ACTION_GROUP_ACTIVE2_X_ACTIVE4 = 332;
        public const int LABEL_ACTION_GROUP_ACTIVE2_X_ACTIVE5 = 333;
        public const int LABEL_ACTION_GROUP_ACTIVE4_X_ACTIVE4 = 334;
        public const int LABEL_ACTION_GROUP_ACTIVE4_X_ACTIVE5 = 335;
        public const int LABEL_ACTION_GROUP_ACTIVE5_X_ACTIVE5 = 336;
    }
}
