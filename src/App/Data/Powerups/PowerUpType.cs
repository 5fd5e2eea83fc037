namespace Modules.App.Data.Powerups
{
	/// <summary>
	/// A power-up the player can own, buy and use in a level.
	/// </summary>
	public enum PowerUpType
	{
		None,
		Shuffle,
		RemoveLine,
		SwapTwo,
		RemoveOne,
		Remove3Area3x3
	}
}
