namespace Modules.App.Data.Rewards
{
	/// <summary>
	/// What a reward is given for.
	/// </summary>
	public enum RewardForActionType
	{
		CompletedHardTutorial,
		PowerUpInSoftTutorial,
		GiftFromFriend,
		BonusForSocialAction
	}
}
