/*
 * MonoBehaviour counterpart of ServiceBase. Initialize caches the AppContext singleton and its
 * AppContextInject for subclasses, and Release clears both. Subclasses that override these methods
 * must call the base versions and may use the fields only between the two calls.
 */
using Common.Tools.Singleton;
using Modules.App.Context;
using Modules.App.Context.Inject;
using UnityEngine;

namespace Modules.App.Services.Base
{
    public class MonoServiceBase : MonoBehaviour
    {
        protected AppContext _appContext;
        protected AppContextInject _appInject;

        public virtual void Initialize()
        {
            InitializeInjection();
        }
        
        public virtual void Release()
        {
            ReleaseInjection();
        }

        private void InitializeInjection()
        {
            _appContext = MonoSingleton<AppContext>.Instance;
            _appInject = _appContext.AppContextInject;
        }
        
        private void ReleaseInjection()
        {
            _appInject = null;
            _appContext = null;
        }
    }
}
