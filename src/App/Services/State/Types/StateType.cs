namespace Modules.App.Services.State.Types
{
	/// <summary>
	/// The application state that StateManager activates. HomeJourney and Finishing leave a level for the map, which LoadingLobby does.
	/// </summary>
	public enum StateType
	{
		None,
		Menu,
		LoadingLobby,
		Lobby,
		LoadingInGame,
		InGame,
		HomeJourney = LoadingLobby,
		Finishing = LoadingLobby
	}
}
