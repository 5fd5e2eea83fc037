/*
 * Base class for services that are not MonoBehaviours. Initialize caches the AppContext singleton
 * and its AppContextInject in protected fields, and Release sets both back to null. Subclasses
 * reach models and commands through _appInject, so they must call base.Initialize before touching
 * it. ClientService does this first, while SoundService does it after starting its manager.
 */
using Common.Tools.Singleton;
using Modules.App.Context;
using Modules.App.Context.Inject;

namespace Modules.App.Services.Base
{
    public abstract class ServiceBase
    {
        protected AppContext _appContext;
        protected AppContextInject _appInject;

        protected ServiceBase()
        {
            
        }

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
