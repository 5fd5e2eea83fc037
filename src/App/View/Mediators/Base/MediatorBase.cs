/*
 * Base lifecycle for view mediators placed beside a UIViewBase component. Initialize caches that
 * view, takes the AppContext singleton and its injection container, then calls Activation. Release
 * calls Deactivation first, while those references are still set, and only then clears them.
 * Subclasses hook in by overriding Activation and Deactivation.
 */
using Common.Tools;
using Common.Tools.Singleton;
using Modules.App.Context;
using Modules.App.Context.Inject;
using Modules.App.View.UI.Base;
using UnityEngine;

namespace Modules.App.View.Mediators.Base
{
    public abstract class MediatorBase : MonoBehaviour
    {
		protected UIViewBase _view;
		
		protected AppContext _appContext;
		protected AppContextInject _appInject;
		
        public virtual void Initialize()
        {
			_view = GetComponent<UIViewBase>();

            InitializeInjection();
            Activation();
        }

        public virtual void Release()
        {
            Deactivation();

            ReleaseInjection();

			_view = null;
        }

        protected virtual void Activation()
        {
            
        }

        protected virtual void Deactivation()
        {
            
        }

        // Initialize_Injection
        private void InitializeInjection()
        {
            _appContext = MonoSingleton<AppContext>.Instance;
            _appInject = _appContext.AppContextInject;
        }
        
        // Release_Injection
        private void ReleaseInjection()
        {
            _appInject = null;
            _appContext = null;
        }
    }
}
