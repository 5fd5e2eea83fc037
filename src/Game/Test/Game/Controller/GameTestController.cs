/*
 * Drives a match-3 game through a GameProxy for a test scene, using settings held by a
 * GameTestContext. Start caches the proxy and settings, so every public method depends on it
 * having run first. InitializeGame builds a core configurator for the context's level and tutorial
 * flag. It then either starts pool preloading with a callback or, if the pool is already
 * preloaded, goes straight to PoolPreloadingFinished, which hands all settings to the proxy in one
 * InitializeGameVO. The other public methods log when debug logging is on and forward to the
 * proxy.
 */
using m3core.v3;
using m3core.v3.type;
using Modules.Game.Core.Data.Objects.Settings;
using Modules.Game.Core.Data.Objects.VO.Initialize;
using Modules.Game.Core.Proxy;
using Modules.Game.Core.Setup;
using UnityEngine;
using Common.Managers.Pool.Impl;
using Modules.Game.Setup;
using m3core.v3.game;

namespace Modules.Game.Test.Game.Controller
{
    public class GameTestController : MonoBehaviour
    {
        [SerializeField]
        private GameTestContext _context;

        private GameProxy _gameProxy;
        private DebugSettings _debugSettings;
        private CoreSettings _coreSettings;
        private PoolSettings _poolSettings;
        private AssetLibrarySettings _assetLibrarySettings;

        private PoolConfigurator _poolConfigurator;

        #region Built-in

        private void Start()
        {
            Debug.Log("GameTestController Start");

            GameBootstrap gameBootstrap = _context.GameBootstrap;
            _gameProxy = gameBootstrap.GameProxy;
            _debugSettings = _context.DebugSettings;
            _poolSettings = _context.PoolSettings;
            _assetLibrarySettings = _context.AssetLibrarySettings;
        }

        #endregion

        #region Public

        public void InitializeGame()
        {
            if (_debugSettings.LogEnabled)
            {
                Debug.Log("InitializeGame");
            }

            CoreConfigurator coreConfigurator = SetupCoreConfigurator(_context.LevelNumber, _context.IsTutorialMode);
            _coreSettings = new CoreSettings();
            // The core settings are filled before SetupGame because both the pool configurator and
            // the initialize value object read them.
            _coreSettings.CoreConfigurator = coreConfigurator;

            SetupGame();
        }

        public void StartGame(float delay)
        {
            if (_debugSettings.LogEnabled)
            {
                Debug.Log("StartGame");
            }

            // StartGame and RestartGame make the same proxy call; only their log line differs.
            _gameProxy.Start(delay);
        }

        public void RestartGame(float delay)
        {
            if (_debugSettings.LogEnabled)
            {
                Debug.Log("RestartGame");
            }

            _gameProxy.Start(delay);
        }

        public void ContinueGame(float delay)
        {
            if (_debugSettings.LogEnabled)
            {
                Debug.Log("ContinueGame");
            }

            // Extra moves are granted before play resumes.
            _gameProxy.AddPlayerExtraMoves();
            _gameProxy.Continue(delay);
        }

        public void ReleaseGame()
        {
            if (_debugSettings.LogEnabled)
            {
                Debug.Log("ReleaseGame");
            }

            // The proxy is released before the pool manager is unloaded.
            _gameProxy.Release();

            PoolManager poolManager = _poolSettings.PoolManager;
            poolManager.Unload();
        }

        public void ActivatePowerUp(TypePower typePower)
        {
            if (_debugSettings.LogEnabled)
            {
                Debug.Log($"ActivatePowerUp, typePower = {typePower}");
            }

            _gameProxy.ActivatePowerUp(typePower);
        }

        public void DeactivatePowerUp()
        {
            if (_debugSettings.LogEnabled)
            {
                Debug.Log($"DeactivatePowerUp");
            }

            _gameProxy.DeactivatePowerUp();
        }

        public void ApproveInput()
        {
            if (_debugSettings.LogEnabled)
            {
                Debug.Log($"ApproveInput");
            }

            _gameProxy.ApproveInput();
        }

        public void CancelInput()
        {
            if (_debugSettings.LogEnabled)
            {
                Debug.Log($"CancelInput");
            }

            _gameProxy.CancelInput();
        }

        public void StartTutorial(int step)
        {
            _gameProxy.StartTutorial(step);
        }

        public void ChangeTutorialStep()
        {
            _gameProxy.ChangeTutorialStep();
        }

        public void Test1()
        {
            Debug.LogWarning("Test1");

            InputSettings inputSettings = _context.InputSettings;
            Camera inputCamera = inputSettings.InputCamera;
            Vector2 fieldSize = _gameProxy.GetFieldSize();
            Vector2 ortographicSizeVector = fieldSize * 100f;
            // Screen.height and the factor 100 cancel, leaving half the field height. A field 9
            // units tall gives an orthographic size of 4.5, so the field spans the camera's full
            // height.
            float orthographicSize = (Screen.height / 100f / 2f) * (ortographicSizeVector.y / Screen.height);
            inputCamera.orthographicSize = orthographicSize;
        }

        public void Test2(RectTransform rectPanel)
        {
            Debug.LogWarning("Test2");

            InputSettings inputSettings = _context.InputSettings;
            FieldSettings fieldSettings = _context.FieldSettings;
            Transform stage = fieldSettings.Stage;
            Camera inputCamera = inputSettings.InputCamera;
            Vector2 fieldSize = _gameProxy.GetFieldSize();
            Vector2 ortographicSizeVector = fieldSize * 100f;
            Rect rect = rectPanel.rect;
            // This reduces to field height × Screen.height / (2 × panel height). A 9-unit field, a
            // 1920-pixel screen and a 960-pixel panel give 9, so the field spans the panel's
            // height. A zero-height panel divides by zero.
            float orthographicSize = (Screen.height / 100f / 2f) * (ortographicSizeVector.y / rect.height);
            inputCamera.orthographicSize = orthographicSize;

            // The panel's world position is passed as a screen point, and the stage's local
            // position is set to the resulting world point.
            Vector3 panelPositionInWorldUnits = inputCamera.ScreenToWorldPoint(rectPanel.position);
            stage.localPosition = panelPositionInWorldUnits;
        }

        public void Test3(RectTransform rectPanel)
        {
            Debug.LogWarning("Test3");

            InputSettings inputSettings = _context.InputSettings;
            FieldSettings fieldSettings = _context.FieldSettings;
            Transform stage = fieldSettings.Stage;
            Camera inputCamera = inputSettings.InputCamera;
            Vector2 fieldSize = _gameProxy.GetFieldSize();
            Vector2 ortographicSizeVector = fieldSize * 100f;
            Rect rect = rectPanel.rect;
            // Like Test2 but fitted by width: field width × Screen.height / (2 × panel width). An
            // 8-unit field, a 1920-pixel screen and a 960-pixel panel give 8, so the field spans
            // the panel's width.
            float orthographicSize = (Screen.height / 100f / 2f) * (ortographicSizeVector.x / rect.width);
            inputCamera.orthographicSize = orthographicSize;

            Vector3 panelPositionInWorldUnits = inputCamera.ScreenToWorldPoint(rectPanel.position);
            stage.localPosition = panelPositionInWorldUnits;
        }

        #endregion

        #region Private

        private CoreConfigurator SetupCoreConfigurator(int levelNumber, bool isTutorialMode)
        {
            CoreConfigurator coreConfigurator = new CoreConfigurator();
            // The config pointer is loaded first, then the level, and then the tutorial flag is
            // applied.
            coreConfigurator.loadPointerToConfig("GameData/configPath");
            coreConfigurator.loadLevel(levelNumber);
            coreConfigurator.setTutorialMode(isTutorialMode);

            return coreConfigurator;
        }

        private void SetupGame()
        {
            PoolManager poolManager = _poolSettings.PoolManager;
            // While a preload is under way, this returns without registering anything.
            // PoolPreloadingFinished reads the fields only when it runs, so it picks up whatever
            // _coreSettings is in place at that time.
            if (poolManager.IsPreloading)
            {
                return;
            }

            if (!poolManager.IsPreloaded)
            {
                _poolConfigurator = new PoolConfigurator(_coreSettings, _poolSettings, _assetLibrarySettings);
                // The callback is set before Configure starts the preload.
                _poolConfigurator.SetOnPoolPreloadingFinished(new Common.Managers.Pool.Types.Delegate.PoolCallback(PoolPreloadingFinished));
                _poolConfigurator.Configure();
            }
            else
            {
                // An already preloaded pool skips configuration, and the game is initialized
                // straight away.
                PoolPreloadingFinished();
            }
        }

        private void PoolPreloadingFinished()
        {
            // Gathers the controller's cached settings and the context's hint, input and field
            // settings into one value object for the proxy's Initialize.
            InitializeGameVO initializeGameVO = new InitializeGameVO();
            initializeGameVO.DebugSettings = _debugSettings;
            initializeGameVO.CoreSettings = _coreSettings;
            initializeGameVO.PoolSettings = _poolSettings;
            initializeGameVO.AssetLibrarySettings = _assetLibrarySettings;
            initializeGameVO.HintsSettings = _context.HintsSettings;
            initializeGameVO.TutorialHintsSettings = _context.TutorialHintsSettings;
            initializeGameVO.InputSettings = _context.InputSettings;
            initializeGameVO.FieldSettings = _context.FieldSettings;
            _gameProxy.Initialize(initializeGameVO);
        }

        #endregion
    }
}
