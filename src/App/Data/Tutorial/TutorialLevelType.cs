namespace Modules.App.Data.Tutorial
{
	/// <summary>
	/// What a tutorial level teaches.
	/// </summary>
	public enum TutorialLevelType
	{
		General,
		Powerup
	}
}
