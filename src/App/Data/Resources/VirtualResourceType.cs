namespace Modules.App.Data.Resources
{
	/// <summary>
	/// A resource that is spent, bought or rewarded.
	/// </summary>
	public enum VirtualResourceType
	{
		None,
		Coins,
		Cash,
		Lifes,
		LifesRefill,
		Moves,
		SocialPoints,
		PowerupShuffle,
		PowerupRemoveLine,
		PowerupSwapTwo,
		PowerupRemoveOne,
		PowerupRemove3Area3x3
	}
}
