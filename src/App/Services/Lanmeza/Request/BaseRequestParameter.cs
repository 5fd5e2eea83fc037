namespace Modules.App.Services.Lanmeza.Request
{
	/// <summary>
	/// Body of a request that carries only the access token.
	/// </summary>
	public class BaseRequestParameter<T>
	{
		public T token;

		public BaseRequestParameter(T token)
		{
			this.token = token;
		}
	}
}
