/*
 * Drives the startup preloader. After a short delay it loads the app scene additively with
 * activation held back, and activates it once loading reaches the ready point. It then pads the
 * wait so the preloader stays up for at least a minimum time, and hands settings to the app root.
 * Start runs as a coroutine and ends by calling GetAppActivationDelay and then
 * InitializeAndStartContext. That second call picks a build environment from the serialized list
 * and passes it inside a new AppSettings. Unloading the preloader scene is left to a callback that
 * the app root invokes when its context starts.
 */
using System;
using System.Collections;
using Modules.App.Context;
using Modules.App.Data.Settings;
using Modules.App.Data.Settings.Environment;
using Modules.App.Data.Settings.Environment.Types;
using UnityEngine;
using UnityEngine.SceneManagement;
using AppScenes = Modules.App.Models.Types.Const.AppScenes;

namespace Modules.Preloader
{
    public class AppPreloader : MonoBehaviour
    {
        // LOADING STATE
        //------------------------------------------------------------
        [SerializeField]
        private float _loadingStartDelay = 0.1f;

        /// <summary>
        /// Minimum seconds the preloader stays visible, measured from the start of loading; shorter
        /// loads are padded up to it.
        /// </summary>
        [SerializeField]
        private float _loadingMinDuration = 1.5f;

        // BUILD ENVIRONMENT
        //------------------------------------------------------------
        [SerializeField]
        private BuildEnvironmentType _defaultBuildEnvironmentType;

        /// <summary>
        /// Searched by GetBuildEnvironment for the first entry whose Type matches; an unset array
        /// or one with no match means the app context never starts.
        /// </summary>
        [SerializeField]
        private BuildEnvironment[] _buildEnvironments;

        // PRIVATE
        //---------
        private AppSettings     _appSettings;
        private AsyncOperation  _loadingAsync;
        /// <summary>
        /// Time.time when loading began, taken after the start delay so the delay does not count
        /// toward the minimum duration.
        /// </summary>
        private float           _loadingStartTime;

        private void Awake()
        {
            Application.targetFrameRate = 60;
        }

        private IEnumerator Start()
        {
            // Wait to show preloader and reduce stale on the black screen 
            yield return new WaitForSeconds(_loadingStartDelay);
            _loadingStartTime = Time.time;

            // Start loading
            _loadingAsync                         = SceneManager.LoadSceneAsync(AppScenes.App, LoadSceneMode.Additive);
            // With activation held back, Unity stops reporting progress at 0.9, so the loop below
            // waits for that value rather than for isDone.
            _loadingAsync.allowSceneActivation    = false;

            // Wait while loading in progress
            while (_loadingAsync.progress < 0.9f)
                yield return null;

            // Set scene activation
            _loadingAsync.allowSceneActivation = true;

            // Wait while app scene activation in progress
            while (_loadingAsync.isDone == false)
                yield return null;

            // Wait to show preloader few moment
            var appActivationDelay = GetAppActivationDelay();
            yield return new WaitForSeconds(appActivationDelay);

            // Initialize app
            InitializeAndStartContext();
        }

        private float GetAppActivationDelay()
        {
            var currentTime   = Time.time;
            var loadTime      = (currentTime - _loadingStartTime);
            var extraTime     = 0.0f;

            // Example: a minimum of 1.5 and a load of 0.4 seconds gives 1.1 extra seconds; a load
            // of 2 seconds gives 0, so no wait is added.
            if (loadTime < _loadingMinDuration)
            {
                extraTime = _loadingMinDuration - loadTime;
            }

            return extraTime;
        }

        private void InitializeAndStartContext()
        {
            // Check current build environment type
            var buildEnvironmentType = CheckBuildEnvironmentType();
            var buildEnvironment     = GetBuildEnvironment(buildEnvironmentType);
            // With no matching environment the method returns before creating settings, so the app
            // root is never initialized and the preloader scene stays loaded.
            if (buildEnvironment == null)
                return;

            // Init settings
            _appSettings                     = new AppSettings();
            _appSettings.BuildEnvironment    = buildEnvironment;
           
            // Initialize context and start it
            var appRoot = FindObjectOfType<AppRoot>();
            // Registered before InitializeContext so the callback that unloads the preloader scene
            // is in place when the context starts.
            appRoot.SetContextStarting(() =>
            {
                SceneManager.UnloadScene(AppScenes.Preloader);
            });
            appRoot.InitializeContext(_appSettings);
        }

        /// <summary>
        /// Always returns the serialized default; the None assignment is overwritten at once.
        /// </summary>
        private BuildEnvironmentType CheckBuildEnvironmentType()
        {
            var buildEnvironmentType = BuildEnvironmentType.None;

            buildEnvironmentType = _defaultBuildEnvironmentType;

            return buildEnvironmentType;
        }

        private BuildEnvironment GetBuildEnvironment(BuildEnvironmentType buildEnvironmentType)
        {
            if (_buildEnvironments == null)
            {
                return null;
            }

            BuildEnvironment resultBuildEnvironment = null;
            var numberEnvironments                  = _buildEnvironments.Length;

            for (var i = 0; i < numberEnvironments; ++i)
            {
                var buildEnvironment = _buildEnvironments[i];
                if (buildEnvironment.Type == buildEnvironmentType)
                {
                    resultBuildEnvironment = buildEnvironment;
                    break;
                }
            }

            return resultBuildEnvironment;
        }
    }
}
