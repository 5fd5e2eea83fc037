/*
 * Builds the app's core objects in a fixed chain and reports when all are ready. Initialize stores
 * the settings, creates the injection facade, turns on logging if the testing configuration asks,
 * then constructs four scopes and subscribes to each one's Initialized event before starting only
 * the signal scope. Each handler starts the next scope, so setup runs signals, then models with
 * the settings, then services, then commands. The Initialized event fires once every scope reports
 * ready. StartContext then activates the menu state, and Release tears the scopes down.
 */
using Modules.App.Context.Inject;
using Modules.App.Context.Scope;
using Modules.App.Data.Settings;
using Modules.App.Data.Settings.Configuration.Testing;
using Modules.App.Data.Settings.Environment;
using Modules.App.Services.App;
using Modules.App.Services.State;
using Modules.App.Services.State.Types;
using System;
using UnityEngine;
using Common.Tools.Singleton;
using Common.Utils;

namespace Modules.App.Context
{
    public class AppContext : MonoSingleton<AppContext>
    {
        private AppContextInject _appContextInject;
        private AppSettings _appSettings;

        private AppModelScope _appModelScope;
        private AppServiceScope _appServiceScope;
        private AppSignalScope _appSignalScope;
        private AppCommandsScope _appCommandsScope;

        public event Action Initialized;

        public AppSettings AppSettings { get { return _appSettings; } }
        public AppContextInject AppContextInject { get { return _appContextInject; } }

        public AppModelScope AppModelScope { get { return _appModelScope; } }
        public AppServiceScope AppServiceScope { get { return _appServiceScope; } }
        public AppSignalScope AppSignalScope { get { return _appSignalScope; } }
        public AppCommandsScope AppCommandsScope { get { return _appCommandsScope; } }

        public void Initialize(AppRoot appRoot, AppSettings appSettings)
        {
            _appSettings = appSettings;
            // The facade is made before the scopes exist, and its getters read the scopes through
            // this context, so its scope-backed getters throw until InitializeScopes has assigned
            // them.
            _appContextInject = new AppContextInject(this);

            InitializeDebug();
            InitializeScopes();
        }

        private void InitializeDebug()
        {
            BuildEnvironment buildEnvironment = _appSettings.BuildEnvironment;
            TestingConfiguration testingConfiguration = buildEnvironment.TestingConfiguration;

            if (testingConfiguration.IsLogEnabled)
            {
                DebugUtils.LogEnabled = true;
                DebugUtils.LogToFileEnabled = true;
            }

            DebugLog("Context with buildEnvironment = " + buildEnvironment.Type);
        }

        private void DebugLog(string log)
        {
            DebugUtils.Log(log, DebugGroup.Application);
        }

        private void InitializeScopes()
        {
            // All four scopes are constructed and subscribed before any Initialize call, because
            // each handler starts the next scope and CheckInitializeCompletion reads every scope's
            // IsInitialized, which would throw on a null scope.
            _appSignalScope = new AppSignalScope(this);
            _appSignalScope.Initialized += AppSignalScope_Initialized;

            _appModelScope = new AppModelScope(this);
            _appModelScope.Initialized += AppModelScope_Initialized;

            _appServiceScope = new AppServiceScope(this);
            _appServiceScope.Initialized += AppServiceScope_Initialized;

            _appCommandsScope = new AppCommandsScope(this);
            _appCommandsScope.Initialized += AppCommandsScope_Initialized;

            // Only the signal scope is started here; the rest follow from events, and when a scope
            // raises its event synchronously, as AppCommandsScope does, the chain runs nested
            // inside this call.
            _appSignalScope.Initialize();
        }

        // AppSignalScope
        private void AppSignalScope_Initialized()
        {
            DebugLog("AppSignalScope_Initialized");

            CheckInitializeCompletion();

            _appModelScope.Initialize(_appSettings);
        }

        // AppModelScope
        private void AppModelScope_Initialized()
        {
            DebugLog("AppModelScope_Initialized");

            CheckInitializeCompletion();

            _appServiceScope.Initialize();
        }

        // AppServiceScope
        private void AppServiceScope_Initialized()
        {
            DebugLog("AppServiceScope_Initialized");

            CheckInitializeCompletion();

            _appCommandsScope.Initialize();
        }

        // AppCommandsScope
        private void AppCommandsScope_Initialized()
        {
            DebugLog("AppCommandsScope_Initialized");

            // This is the last link in the chain, so this is the check expected to find all four
            // scopes ready and raise Initialized.
            CheckInitializeCompletion();
        }

        /// <summary>
        /// The null checks make Release harmless before Initialize or on a second call; each
        /// handler is detached before its scope is released, so a late Initialized event no longer
        /// drives the chain.
        /// </summary>
        public void Release()
        {
            if (_appModelScope != null)
            {
                _appModelScope.Initialized -= AppModelScope_Initialized;

                _appModelScope.Release();
            }
            _appModelScope = null;

            if (_appServiceScope != null)
            {
                _appServiceScope.Initialized -= AppServiceScope_Initialized;

                _appServiceScope.Release();
            }
            _appServiceScope = null;

            if (_appSignalScope != null)
            {
                _appSignalScope.Initialized -= AppSignalScope_Initialized;

                _appSignalScope.Release();
            }
            _appSignalScope = null;

            if (_appCommandsScope != null)
            {
                _appCommandsScope.Initialized -= AppCommandsScope_Initialized;

                _appCommandsScope.Release();
            }
            _appCommandsScope = null;

            _appSettings = null;
            _appContextInject = null;
        }

        /// <summary>
        /// Precondition: initialization has finished, since the service scope is null before
        /// InitializeScopes and after Release; AppRoot reaches this through TryStartContext after
        /// its Initialized handler runs.
        /// </summary>
        public void StartContext()
        {
            DebugLog("StartContext");

            StateManager stateManager = _appServiceScope.StateManager;
            stateManager.Activate(StateType.Menu);
        }

        private void CheckInitializeCompletion()
        {
            // Example: when the signal scope fires first, the model scope has not yet had
            // Initialize called, so this stays false and nothing is raised.
            bool isInitializeCompleted = _appModelScope.IsInitialized && _appServiceScope.IsInitialized
                                   && _appSignalScope.IsInitialized && _appCommandsScope.IsInitialized;

            if (isInitializeCompleted)
            {
                OnInitialized();
            }
        }

        private void OnInitialized()
        {
            if (Initialized != null)
            {
                DebugLog("Initialized");

                Initialized();
            }
        }

        // AppContext MonoBehaviour
        private void OnApplicationPause(bool pauseStatus)
        {
            // Unity can send pause messages before Initialize or after Release, when the facade is
            // null.
            if (_appContextInject == null)
            {
                return;
            }

            if (_appContextInject.ApplicationPauseSignal != null)
            {
                _appContextInject.ApplicationPauseSignal.Dispatch(pauseStatus);
            }
        }

        private void Update()
        {
            // Unity reports the Android back button as the Escape key, so this covers both.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (_appContextInject != null && _appContextInject.BackButtonPressedSignal != null)
                {
                    _appContextInject.BackButtonPressedSignal.Dispatch();
                }
            }
        }
    }
}
