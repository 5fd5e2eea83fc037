/*
 * Common base for app scopes: it keeps the AppContext, an initialized flag that subclasses set,
 * and an Initialized event they raise via OnInitialized. Initialize and Release are no-ops unless
 * overridden.
 */
using System;

namespace Modules.App.Context.Scope.Base
{
    public abstract class AppScopeBase
    {
        protected bool _isInitialized;
        protected AppContext _appContext;

        protected AppScopeBase(AppContext appContext)
        {
            _appContext = appContext;
        }

        public event Action Initialized;

        public bool IsInitialized
        {
            get
            {
                return _isInitialized;
            }
        }

        public virtual void Initialize()
        {
        }

        public virtual void Release()
        {
        }

        protected virtual void OnInitialized()
        {
            // Raising the event with no subscribers does nothing.
            if (Initialized != null) Initialized.Invoke();
        }
    }
}
