/*
 * Answers connection-check requests: a signal registered in Initialize and removed in Release
 * triggers a network status query, stores the result on the shared connection model and dispatches
 * it as a boolean on a second signal.
 */
namespace Modules.App.Services.Connection
{
	using Modules.App.Models;
	using Modules.App.Services.Base;
	using Modules.App.Services.Network;
	using System;

    /// <summary>
    /// Service to handle connection checks and events.
    /// </summary>
	public class ConnectionService : MonoServiceBase
	{
		private ConnectionModel _connectionModel { get { return this._appInject.ConnectionModel; } }

		public ConnectionService()
		{
		}

		public override void Initialize()
		{
			base.Initialize();
			this._appInject.CheckConnectionSignal.AddListener(this.App_CheckConnection);
		}

		public override void Release()
		{
			this._appInject.CheckConnectionSignal.RemoveListener(this.App_CheckConnection);
			base.Release();
		}

		public void CheckConnection(System.Action onComplete, System.Action onFail)
		{
			if (NetworkService.IsConnect())
			{
				// Both branches record the status before calling back, so callbacks see the
				// updated model; either callback may be null.
				this._connectionModel.IsConnected = true;
				if(onComplete != null)
					onComplete();
			}
			else
			{
				this._connectionModel.IsConnected = false;
				if(onFail != null)
					onFail();
			}
		}

		private void App_CheckConnection()
		{
			this.CheckConnection(
				()=> 
				{
					this._appInject.ConnectionCheckedSignal.Dispatch(true);
				}, 
				()=> 
				{
					this._appInject.ConnectionCheckedSignal.Dispatch(false);
				}
    		);
		}
	}
}
