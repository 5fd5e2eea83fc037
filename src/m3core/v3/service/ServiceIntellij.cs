namespace m3core.v3.service
{
	/// <summary>
	/// Services that steer the board's content.
	/// </summary>
	public class ServiceIntellij
	{
		public ServiceColorize sColorize;
	}
}
