namespace Modules.App.Data.Tutorial
{
	/// <summary>
	/// Whether a tutorial must be played through (Hard) or may be skipped (Soft).
	/// </summary>
	public enum TutorialCategoryType
	{
		None,
		Hard,
		Soft
	}
}
