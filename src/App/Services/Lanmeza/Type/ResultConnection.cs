namespace Modules.App.Services.Lanmeza.Type
{
	/// <summary>
	/// Outcome of a connection to the messaging app.
	/// </summary>
	public enum ResultConnection
	{
		Nope,
		Wait,
		Success,
		Error,
		Exception
	}
}
