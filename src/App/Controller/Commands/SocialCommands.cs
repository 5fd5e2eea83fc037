/*
 * Keeps the current player's social level and points, signalling each change of points and moving
 * up a level when points reach the threshold of the current level. Only SetSocialData and
 * SocialLevelUp save the player locally; adding or removing points changes only the in-memory
 * player.
 */
using Modules.App.Controller.Commands.Base;
using Modules.App.Data.Socials;
using Modules.App.Data.Users;
using Modules.App.Services.Const;

namespace Modules.App.Controller.Commands
{
    public class SocialCommands : CommandsBase
    {
        public SocialCommands()
        {
        }

        public void SetSocialData(int socialLevel, int socialPoints)
        {
            var player = _appInject.PlayerModel.CurrentPlayer;
            player.SocialLevel = socialLevel;
            player.SocialPoints = socialPoints;

            _appInject.PlayerCommands.SaveLocalPlayer(true);
            _appInject.PlayerSocialPointsChangedSignal.Dispatch(player.SocialPoints);
        }

        public void AddSocialPoint(int value)
        {
            var player = _appInject.PlayerModel.CurrentPlayer;
            player.SocialPoints += value;

            _appInject.PlayerSocialPointsChangedSignal.Dispatch(player.SocialPoints);
        }

        public void RemoveSocialPoint(int value)
        {
            var player = _appInject.PlayerModel.CurrentPlayer;
            player.SocialPoints -= value;

            // Removal is clamped at zero: 30 points minus 50 leaves 0, not -20.
            if (player.SocialPoints < 0)
                player.SocialPoints = 0;

            _appInject.PlayerSocialPointsChangedSignal.Dispatch(player.SocialPoints);
        }

        /// <summary>
        /// Returns the Exp values of the entries for the player's current social level, in the
        /// model's order.
        /// </summary>
        public int[] GetSocialLevel(int numberLevel)
        {
            var player = _appInject.PlayerModel.CurrentPlayer;

            var levels = _appInject.SocialModel.GetLevel(player.SocialLevel);
            var result = new int[levels.Count];

            for (var i = 0; i < result.Length; i++)
            {
                result[i] = levels[i].Exp;
            }

            return result;
        }

        /// <summary>
        /// The threshold is the Exp of the last entry for the current level. With a last Exp of 100
        /// and 130 points the player levels up and keeps 30; at most one level is gained per call.
        /// </summary>
        public bool CheckSocialLevelUp()
        {
            var player = _appInject.PlayerModel.CurrentPlayer;
            var levels = _appInject.SocialModel.GetLevel(player.SocialLevel);
            var last = levels[levels.Count - 1];

            if (last.Exp <= player.SocialPoints)
            {
                SocialLevelUp();
                return true;
            }

            return false;
        }

        public void SocialLevelUp()
        {
            var player = _appInject.PlayerModel.CurrentPlayer;
            var levels = _appInject.SocialModel.GetLevel(player.SocialLevel);
            var last = levels[levels.Count - 1];
            // Excess points carry over into the next level instead of being reset.
            player.SocialPoints = player.SocialPoints - last.Exp;

            player.SocialLevel++;

            _appInject.PlayerCommands.SaveLocalPlayer(true);
            _appInject.PlayerSocialPointsChangedSignal.Dispatch(player.SocialPoints);
        }
    }
}
