namespace Modules.App.Data.Settings.Environment.Types
{
	/// <summary>
	/// The build environment that AppPreloader picks.
	/// </summary>
	public enum BuildEnvironmentType
	{
		None
	}
}
