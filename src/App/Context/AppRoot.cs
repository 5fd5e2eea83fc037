/*
 * A Unity component that owns the AppContext on its GameObject and starts it once two conditions
 * hold: Start has run and the context has raised Initialized. InitializeContext is ignored until
 * Start has run. Once initialization completes, the optional starting callback runs first, then
 * the context's StartContext, then the started callback.
 */
using Modules.App.Data.Settings;
using System;
using UnityEngine;

namespace Modules.App.Context
{
    public class AppRoot : MonoBehaviour
    {
        private AppContext _appContext;

        private bool _isAppStarted;
        private bool _isContextInitialized;
        private bool _isContextAutoStart;

        private Action _contextStartingCallback;
        private Action _contextStartedCallback;

        public void SetContextStarting(Action contextStartingCallback)
        {
            _contextStartingCallback = contextStartingCallback;
        }

        public void SetContextStarted(Action contextStartedCallback)
        {
            _contextStartedCallback = contextStartedCallback;
        }

        private void Awake()
        {
            // Caps the frame rate for the whole application.
            Application.targetFrameRate = 60;

            _appContext = GetComponent<AppContext>();
            _appContext.Initialized += AppContext_Initialized;
        }

        private void Start()
        {
            _isContextAutoStart = true;
            _isAppStarted = true;
        }

        private void OnDestroy()
        {
            Release();
        }

        public void InitializeContext(AppSettings appSettings)
        {
            // Calls made before Start, or after Release resets the flag, are dropped silently.
            if (!_isAppStarted)
            {
                return;
            }

            _appContext.Initialize(this, appSettings);
        }

        public void Release()
        {
            // Release also runs from OnDestroy; setting _appContext to null makes a second call
            // skip the context.
            StopAllCoroutines();

            _contextStartingCallback = null;
            _contextStartedCallback = null;

            if (_appContext != null)
            {
                _appContext.Initialized -= AppContext_Initialized;

                _appContext.Release();
            }
            _appContext = null;

            _isAppStarted = false;
            _isContextInitialized = false;
        }

        private void TryStartContext()
        {
            if (!_isAppStarted || !_isContextInitialized)
            {
                return;
            }

            OnContextStarting();

            _appContext.StartContext();

            OnContextStarted();
        }

        private void AppContext_Initialized()
        {
            _isContextInitialized = true;

            // Start sets this flag together with _isAppStarted, and Release never clears it, so
            // any initialization reached through InitializeContext auto-starts.
            if (_isContextAutoStart)
            {
                TryStartContext();
            }
        }

        private void OnContextStarting()
        {
            if (_contextStartingCallback != null)
            {
                _contextStartingCallback();
            }
        }

        private void OnContextStarted()
        {
            if (_contextStartedCallback != null)
            {
                _contextStartedCallback();
            }
        }
    }
}
