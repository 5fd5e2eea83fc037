namespace Modules.App.View.UI.Strips
{
	/// <summary>
	/// Message of the in-game strip.
	/// </summary>
	public enum InGameMessageStripType
	{
		NoPossibleMoves
	}
}
