/*
 * Progress payload that bundles a timestamp and the user model with arrays of level, tutorial and
 * power-up items.
 */
using Modules.App.Services.Network.Data;

namespace Modules.App.Services.Network.Response
{
    public class LevelsProgressResponse
    {
        public long timestamp;
        public UserModel user_model;
        public LevelItem[] user_levels;
        public TutorialItem[] user_tutorial;
        public UserPowerUpItem[] user_powerups;
    }
}
