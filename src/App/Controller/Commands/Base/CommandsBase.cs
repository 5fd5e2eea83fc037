/*
 * Shared base for the command classes: Initialize fetches the AppContext singleton and caches its
 * injection container in protected fields, and Release clears them. Subclasses may therefore use
 * _appInject only between these two calls.
 */
using Common.Tools.Singleton;
using Modules.App.Context;
using Modules.App.Context.Inject;
using UnityEngine;

namespace Modules.App.Controller.Commands.Base
{
    public abstract class CommandsBase
    {
        protected AppContext _appContext;
        protected AppContextInject _appInject;

        protected CommandsBase()
        {
        }

        #region Init

        public virtual void Initialize()
        {
            InitializeInjection();
        }

        public virtual void Release()
        {
            ReleaseInjection();
        }

        #endregion

        #region Injection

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

        #endregion
    }
}
