/*
 * Base for app states whose lifecycle is driven by Activate and Deactivate. Activation fetches the
 * app context, runs the Setup hook, shows the GameObject and then calls the Activation hook.
 * Deactivation mirrors these steps in reverse order.
 */
using UnityEngine;
using Common.Tools.Behaviour;
using Modules.App.Context;
using Modules.App.Context.Inject;
using Modules.App.Services.State.Types;

namespace Modules.App.Controller.States.Base
{
	public abstract class StateBase
		: CachedBehaviour
	{
		#region Protected members

		protected AppContext _appContext;
		protected AppContextInject _appInject;
		#endregion

		#region Properties

		public abstract StateType StateType { get; }
		#endregion

		#region Implementation

		/// <summary>
		/// The context is injected before Setup, so subclass hooks can already use _appContext and
		/// _appInject.
		/// </summary>
		public virtual void Activate (StateType fromState)
		{
			InitializeInjection();
			Setup();
			SetActive(true);
			Activation(fromState);
		}

		/// <summary>
		/// The context is released last, so the Deactivation and Clear hooks still see it.
		/// </summary>
		public virtual void Deactivate (StateType toState)
		{
			Deactivation(toState);
			SetActive(false);
			Clear();
			ReleaseInjection();
		}

		public virtual void SetActive(bool isActive)
		{
			gameObject.SetActive(isActive);
		}

		virtual protected void Setup () {}

		virtual protected void Activation (StateType fromState) {}

		virtual protected void Clear () {}

		virtual protected void Deactivation (StateType toState) {}
		#endregion

		#region Utils

		private void InitializeInjection ()
		{
			_appContext = AppContext.Instance;
			_appInject = _appContext.AppContextInject;
		}

		private void ReleaseInjection ()
		{
			_appInject = null;
			_appContext = null;
		}
		#endregion
	}
}
