namespace Modules.App.Controller.Characters
{
	/// <summary>
	/// Animation state of the cat character.
	/// </summary>
	public enum CatCharacterState
	{
		None,
		Idle,
		Tap,
		HandsUp,
		Scared,
		Suspect,
		Maracas,
		TNT,
		WithBoer,
		WithPaw,
		WithPick,
		VictoryBegin,
		VictoryLoop,
		VictoryEnd
	}
}
