namespace Modules.App.Services.Analytics
{
	/// <summary>
	/// Loading step reported to analytics.
	/// </summary>
	public enum LoadingStepType
	{
		LoadingStarted,
		LoadingProgress,
		LoadingFinished,
		LanmezaConnectionScreen,
		FirstTutorialStep
	}
}
