namespace Modules.App.Services.Lanmeza.Type
{
	/// <summary>
	/// How the player is signed in.
	/// </summary>
	public enum TypeSession
	{
		None,
		Guest,
		Lanmeza
	}
}
