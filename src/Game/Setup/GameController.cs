/*
 * Hosts a match-three game in a Unity scene and forwards gameplay commands to the GameProxy taken
 * from a child GameBootstrap. Setup must run first: it fetches the proxy and wraps the core
 * configurator in CoreSettings, which later calls depend on. InitializeGame preloads object pools
 * through PoolConfigurator, with counts sized from the current level description, and only then
 * initializes the proxy with every inspector setting. Clear and ReleaseGame release the proxy and
 * unload every pool, so the next InitializeGame preloads again.
 */
using UnityEngine;

using m3core.v3.cmp;
using m3core.v3.game;
using m3core.v3.type;

using Modules.Game.Core.Setup;
using Modules.Game.Core.Proxy;
using Modules.Game.Core.Data.Objects.Settings;
using Modules.Game.Core.Data.Objects.VO.Initialize;
using Modules.Game.Core.Data.Types.Enum.Game;
using Modules.Game.Core.Context.Scope.Signals;

using Common.Managers.Pool.Impl;
using Common.Managers.Pool.Types.Delegate;

namespace Modules.Game.Setup
{
	/// <summary>
	/// Inspector-edited bundle of the settings objects that are passed into the proxy's
	/// initialization data. Normal and tutorial hints share one settings type.
	/// </summary>
	[System.Serializable]
	public class GameConfiguration
	{
		#region Public
		public DebugSettings DebugSettings;
		public FieldSettings FieldSettings;
		public PoolSettings PoolSettings;
		public InputSettings InputSettings;
		public AssetLibrarySettings AssetLibrarySettings;
		public HintsSettings HintsSettings;
		public HintsSettings TutorialHintsSettings;
		#endregion
	}

    /// <summary>
    /// Works only after Setup has stored the proxy and core settings. Until then, every forwarding
    /// method dereferences a null proxy.
    /// </summary>
    public class GameController : MonoBehaviour
    {
        #region Public

		public GameConfiguration GameConfiguration {get {return _gameConfiguration;}}
		/// <summary>
		/// The stage transform from the field settings; world positions are computed in its space.
		/// </summary>
		public Transform GameField {get {return _gameConfiguration.FieldSettings.Stage;}}
		public GameProxy GameProxy {get {return _gameProxy;}}
		public EventSignalScope GameEventScope {get {return _gameProxy.EventSignalScope;}}
		public CoreConfigurator CoreConfigurator {get {return _coreSettings.CoreConfigurator;}}
		
		/// <summary>
		/// Finds the bootstrap once, including inactive children, and keeps it for later calls. A
		/// fresh CoreSettings is created on every call, so calling Setup again replaces the
		/// configurator that later pool configuration reads.
		/// </summary>
		public void Setup(CoreConfigurator coreConfigurator)
		{
			if (_gameBootstrap == null)
				_gameBootstrap = GetComponentInChildren<GameBootstrap>(true);

			_gameProxy = _gameBootstrap.GameProxy;

			_coreSettings  = new CoreSettings();
			_coreSettings.CoreConfigurator = coreConfigurator; 
		}

		public void Clear()
		{
			// Makes Clear safe to call before Setup, where it does nothing at all.
			if (_gameProxy == null)
				return;

			_gameProxy.Release();

			// Unloading the pools means the next PrepareGame finds them not preloaded and runs a
			// full preload again.
			var poolSettings = _gameConfiguration.PoolSettings;
			var poolManager = poolSettings.PoolManager;
			poolManager.Unload();
		}

		public void InitializeGame() {PrepareGame();}
        /// <summary>
        /// Always starts after a fixed half-second delay, while RestartGame lets the caller choose
        /// the delay, with zero by default.
        /// </summary>
        public void StartGame() {_gameProxy.Start(0.5f);}
		public void AddPlayerExtraMoves() {_gameProxy.AddPlayerExtraMoves();}
		public void RestartGame(float delay = 0) {_gameProxy.Start(delay);}

		/// <summary>
		/// Same teardown as Clear but without the null check, so it requires Setup to have run.
		/// </summary>
		public void ReleaseGame()
		{
			_gameProxy.Release();

			var poolSettings = _gameConfiguration.PoolSettings;
			var poolManager = poolSettings.PoolManager;
			poolManager.Unload();
		}

		public void ContinueGame(float delay = 0) 
		{
			// Extra moves are granted before the game resumes, so play continues with the added
			// moves.
			_gameProxy.AddPlayerExtraMoves();
			_gameProxy.Continue(delay);
		}

		public void ActivatePowerUp(TypePower typePower) {_gameProxy.ActivatePowerUp(typePower);}
		/// <summary>
		/// After the power-up is deactivated, control is explicitly handed back to the player.
		/// </summary>
		public void DeactivatePowerUp() 
		{
			_gameProxy.DeactivatePowerUp();
			ChangeGameControl(GameControlType.Player);
		}

		/// <summary>
		/// Works only while the player has control. If Shuffle is active and Shuffle is toggled, it
		/// is deactivated. If another power-up or none is active, Shuffle is activated instead,
		/// replacing any active one as far as the proxy allows.
		/// </summary>
		public void TogglePowerUp(TypePower typePower)
		{
			GameControlType type = GetGameControl();
			if (type != GameControlType.Player)
				return;

			TypePower activatedPowerUp = GetActivatedPowerUp();
			if (activatedPowerUp == typePower) DeactivatePowerUp();
			else ActivatePowerUp(typePower);
		}

		public TypePower GetActivatedPowerUp() {return _gameProxy.GetActivatedPowerUp();}

		public void ApproveInput() {_gameProxy.ApproveInput();}
		public void CancelInput() {_gameProxy.CancelInput();}
		public void ChangeGameControl(GameControlType controlType) {_gameProxy.ChangeGameControl(controlType);}
		public GameControlType GetGameControl() {return _gameProxy.GetGameControl();}

		public void StartTutorial() {_gameProxy.StartTutorial();}
		public void StartTutorial(int step) {_gameProxy.StartTutorial(step);}
		public void ChangeTutorialStep() {_gameProxy.ChangeTutorialStep();}

		public Vector2 GetCoordLocalPosition(PVector2 coord) {return _gameProxy.GetPosition(coord);}
		/// <summary>
		/// The proxy gives a position local to the field, and the stage transform turns it into
		/// world space. The Vector3 result is narrowed back to Vector2, so z is dropped.
		/// </summary>
		public Vector2 GetCoordWorldPosition(PVector2 coord)
		{
			Vector2 localPosition = _gameProxy.GetPosition(coord);
			Vector3 worldPosition = GameField.TransformPoint(localPosition);
			return worldPosition;
		}

		public Vector2 GetGameFieldActualSize()
		{
			Vector2 size = _gameProxy.GetFieldSize();
			return size;
		} 

		/// <summary>
		/// Nine times the configured tile width, independent of the loaded level; for example, a
		/// tile width of 0.8 gives 7.2.
		/// </summary>
		public float GetGameFieldMaxSize()
		{
			var fieldSettings = _gameConfiguration.FieldSettings;
			float size = fieldSettings.TileSize.x * 9;
			return size;
		}
        #endregion

        #region Interior

		/// <summary>
		/// Has three paths: it returns without acting while a preload is running, it builds and
		/// preloads pools the first time, or it initializes the game at once when the pools are
		/// already loaded.
		/// </summary>
		private void PrepareGame()
		{
			var poolSettings = _gameConfiguration.PoolSettings;
			var poolManager = poolSettings.PoolManager;

			if (poolManager.IsPreloading)
				return;

			if (!poolManager.IsPreloaded)
			{
				var assetLibrarySettings = _gameConfiguration.AssetLibrarySettings;

				// The finished callback is set before Configure, because Configure copies the
				// callbacks onto the pool manager before it starts preloading.
				var configurator = new PoolConfigurator(_coreSettings, poolSettings, assetLibrarySettings);
				configurator.SetOnPoolPreloadingFinished(PoolPreloadingFinished);
				configurator.Configure();
			}
			else
			{
				PoolPreloadingFinished();
			}
		}

		/// <summary>
		/// Copies every configuration setting plus the core settings into one initialization object
		/// and hands it to the proxy. It relies on Setup having created _coreSettings.
		/// </summary>
		private void PoolPreloadingFinished()
		{
			InitializeGameVO initializeVO = new InitializeGameVO();
			initializeVO.DebugSettings = _gameConfiguration.DebugSettings;
			initializeVO.CoreSettings = _coreSettings;
			initializeVO.PoolSettings = _gameConfiguration.PoolSettings;
			initializeVO.AssetLibrarySettings = _gameConfiguration.AssetLibrarySettings;
			initializeVO.HintsSettings = _gameConfiguration.HintsSettings;
			initializeVO.TutorialHintsSettings = _gameConfiguration.TutorialHintsSettings;
			initializeVO.InputSettings = _gameConfiguration.InputSettings;
			initializeVO.FieldSettings = _gameConfiguration.FieldSettings;

			_gameProxy.Initialize(initializeVO);
		}


        #endregion

        #region Inspector

        /// <summary>
        /// Assigned in the Unity inspector; no code here creates it.
        /// </summary>
        [SerializeField]
        protected GameConfiguration _gameConfiguration;

        #endregion

        #region Fields

		/// <summary>
		/// Found lazily in Setup, so a bootstrap assigned elsewhere beforehand is kept.
		/// </summary>
		private GameBootstrap _gameBootstrap;
		private GameProxy _gameProxy;

		private CoreSettings _coreSettings;

        #endregion
    }

	/// <summary>
	/// Registers one object pool per prefab on the shared pool manager, sized from the current
	/// level, and then starts preloading. Callbacks must be set before Configure to reach the pool
	/// manager.
	/// </summary>
	public class PoolConfigurator
	{
		#region Public

		public PoolConfigurator(CoreSettings coreSettings, PoolSettings poolSettings, AssetLibrarySettings assetLibrarySettings) 
		{
			_coreSettings = coreSettings;
			_poolSettings = poolSettings;
			_assetLibrarySettings = assetLibrarySettings;
		}

		public void SetOnPoolPreloadingStarted(PoolCallback callback) {_poolPreloadingStartedCallback = callback;}
		public void SetOnPoolPreloadingFinished(PoolCallback callback) {_poolPreloadingFinishedCallback = callback;}

		/// <summary>
		/// Reads the level description from the core loop of the configurator held in the core
		/// settings. All pools are added before Preload is called.
		/// </summary>
		public void Configure()
		{
			CoreConfigurator coreConfigurator = _coreSettings.CoreConfigurator;
			CoreLoop coreLoop = coreConfigurator.loop;
			LevelDescription levelDescription = coreLoop.getLevelDescription();

			AddObjectPools(levelDescription);

			var poolManager = _poolSettings.PoolManager;

			poolManager.SetOnPreloadingStarted(_poolPreloadingStartedCallback);
			poolManager.SetOnPreloadingFinished(_poolPreloadingFinishedCallback);
			poolManager.Preload();
		}

		#endregion
		#region Interior

		/// <summary>
		/// Pool sizes are derived from the level's tile count; for example, 80 tiles give 40 gems,
		/// 160 elements and 320 sprites. In every call here, the second argument becomes both the
		/// pool's limit and its preload count, and the third becomes its preload frames. So the
		/// count variables set the size, and limitCount, which is 60, ends up as preload frames.
		/// </summary>
		private void AddObjectPools(LevelDescription levelDescription) 
		{
			int countTiles = levelDescription.numberTiles;
			int countGems = countTiles / 2;
			int countElements = countTiles * 2;
			int countSprites = countTiles * 4; 

			int preloadFrames = 1;
			int limitCount = 60;
			float preloadDelay = 0f;
			
			float pendingTime = 0.5f;

			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.Container, countElements, limitCount, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.Sprite, countSprites, limitCount, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.TileView, countTiles, limitCount, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.ElementView, countElements, limitCount, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.TileMasker, countTiles, limitCount, preloadDelay);

			// The backdrop pieces each get a single preloaded instance spread over one frame.
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.BackdropFace, 1, preloadFrames, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.BackdropCells, 1, preloadFrames, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.BackdropFaceBorderRBT, 1, preloadFrames, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.BackdropFaceBorderBLR, 1, preloadFrames, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.BackdropFaceBorderBRL, 1, preloadFrames, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.BackdropFaceBorderLBT, 1, preloadFrames, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.BackdropFaceBorderLTB, 1, preloadFrames, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.BackdropFaceBorderRTB, 1, preloadFrames, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.BackdropFaceBorderTLR, 1, preloadFrames, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.BackdropFaceBorderTRL, 1, preloadFrames, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.BackdropFaceCornerEmptyBL, 1, preloadFrames, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.BackdropFaceCornerEmptyBR, 1, preloadFrames, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.BackdropFaceCornerEmptyTL, 1, preloadFrames, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.BackdropFaceCornerEmptyTR, 1, preloadFrames, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.BackdropFaceCornerFillBL, 1, preloadFrames, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.BackdropFaceCornerFillBR, 1, preloadFrames, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.BackdropFaceCornerFillTL, 1, preloadFrames, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.BackdropFaceCornerFillTR, 1, preloadFrames, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.BackdropFaceInnerBL, 1, preloadFrames, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.BackdropFaceInnerBR, 1, preloadFrames, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.BackdropFaceInnerTL, 1, preloadFrames, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.BackdropFaceInnerTR, 1, preloadFrames, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.BackdropCenter, 1, preloadFrames, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.BackdropCell, 1, preloadFrames, preloadDelay);

			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.GemDestructionBlue, countGems, limitCount, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.GemDestructionGreen, countGems, limitCount, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.GemDestructionOrange, countGems, limitCount, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.GemDestructionPink, countGems, limitCount, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.GemDestructionRed, countGems, limitCount, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.GemDestructionYellow, countGems, limitCount, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.GemDestructionSuper, countGems, limitCount, preloadDelay);
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.GemBottomDestruction, countGems, limitCount, preloadDelay);

			// The substrate array is read at indexes 0 to 2, one destruction effect per level. A
			// pool is added only for levels whose count is positive, so absent features cost
			// nothing.
			int[] numberSubstrate = levelDescription.numberSubstrate;
			if (numberSubstrate[0] > 0)
				AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.BaseDestruction1, numberSubstrate[0], limitCount, preloadDelay);
			if (numberSubstrate[1] > 0)
				AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.BaseDestruction2, numberSubstrate[1], limitCount, preloadDelay);
			if (numberSubstrate[2] > 0)
				AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.BaseDestruction3, numberSubstrate[2], limitCount, preloadDelay);

			int numberStones = levelDescription.numberStone;
			if (numberStones > 0)
				AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.StoneDestruction, numberStones, limitCount, preloadDelay);

			int numberStopper = levelDescription.numberStopper;
			if (numberStopper > 0)
				AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.StopperDestruction, numberStopper, limitCount, preloadDelay);

			int numberLocked = levelDescription.numberLocked;
			if (numberLocked > 0)
				AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.LockDestruction, numberLocked, limitCount, preloadDelay);

			int numberPortals = levelDescription.numberPortals;
			if (numberPortals > 0)
				AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.PortalFunnel, numberPortals, limitCount, preloadDelay);

			// Only index 1 of the plague counts sizes both the appearance and destruction pools.
			int[] numberPlague = levelDescription.numberPlague;
			int numberPlagues = numberPlague[1];
			if (numberPlagues > 0)
			{
				AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.PlagueAppearance, numberPlagues, limitCount, preloadDelay);
				AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.PlagueDestruction, numberPlagues, limitCount, preloadDelay);
			}

			// The sand counts at indexes 0 to 2 size the three freeze destruction pools, again
			// only when positive.
			int[] numberSand = levelDescription.numberSand;
			if (numberSand[0] > 0)
				AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.FreezeDestruction1, numberSand[0], limitCount, preloadDelay);
			if (numberSand[1] > 0)
				AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.FreezeDestruction2, numberSand[1], limitCount, preloadDelay);
			if (numberSand[2] > 0)
				AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.FreezeDestruction3, numberSand[2], limitCount, preloadDelay);
		 
			// From here on, pendingTime is passed as the fourth argument, so these effect pools
			// get a 0.5 preload delay instead of 0. Their sizes are either tied to the gem or tile
			// count or fixed at 1, 2 or 3.
			int computedCount;
			computedCount = countGems;
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.HVBoosterAppearance, computedCount, limitCount, pendingTime);
			computedCount = countGems;
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.BBoosterAppearance, computedCount, limitCount, pendingTime);
			computedCount = countGems;
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.SBoosterAppearance, computedCount, limitCount, pendingTime);

			computedCount = countTiles;
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.ScoresText, computedCount, limitCount, pendingTime);

			computedCount = countGems;
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.BBoosterActivation, computedCount, limitCount, pendingTime);
			computedCount = countGems;
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.HVBoosterActivation, computedCount, limitCount, pendingTime);
			computedCount = countGems;
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.SBoosterActivation, computedCount, limitCount, pendingTime);

			computedCount = 1;
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.SSComboActivation, computedCount, limitCount, pendingTime);

			computedCount = 3;
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.Remove3Group3x3Powerup, computedCount, limitCount, pendingTime);

			computedCount = 1;
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.RemoveOnePowerup, computedCount, limitCount, pendingTime);

			computedCount = countGems;
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.RemoveLinePowerup, computedCount, limitCount, pendingTime);

			computedCount = 1;
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.ShufflePowerup, computedCount, limitCount, pendingTime);

			computedCount = 2;
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.SwapTwoPowerup, computedCount, limitCount, pendingTime);

			computedCount = countGems;
			AddObjectPool(Core.Data.Types.Const.Assets.PrefabLibrary.VFXBBooster, computedCount, limitCount, pendingTime);
		}

		/// <summary>
		/// Looks up the prefab by key and parents the pool under the pool manager's transform. The
		/// pool has grouping and limiting on and the Grow strategy, preloads over frames, and uses
		/// a fixed 0.5 pending time.
		/// </summary>
		private void AddObjectPool(string prefabKey, int limitCount, int preloadFrames, float preloadDelay)
		{
			var assetLibrary = _assetLibrarySettings.PrefabAssetLibrary;
			Transform prefab = assetLibrary.GetPrefab(prefabKey);
			var poolManager = _poolSettings.PoolManager;
			GameObjectPool objectPool = CreateObjectPool(prefabKey, prefab, poolManager.Transform, true, true, limitCount, 
				Common.Managers.Pool.Types.Enum.PoolLimitStrategy.Grow, 
				limitCount, preloadDelay, true, preloadFrames, 0.5f);

			poolManager.AddPool(objectPool);
		}

		/// <summary>
		/// Copies each argument onto a new pool without validation; the pool applies them when the
		/// manager preloads.
		/// </summary>
		private GameObjectPool CreateObjectPool(string name, Transform prefab, Transform parent, bool grouping, bool limitObjects, 
			int limitCount, Common.Managers.Pool.Types.Enum.PoolLimitStrategy limitStrategy,
			int preloadCount, float preloadDelay, bool preloadOverFrames, int preloadFrames, float pendingTime)
		{
			GameObjectPool objectPool = new GameObjectPool(prefab);
			objectPool.Name = name;

			objectPool.Parent = parent;
			objectPool.Grouping = grouping;

			objectPool.LimitObjects = limitObjects;
			objectPool.LimitCount = limitCount;
			objectPool.LimitStrategy = limitStrategy;

			objectPool.PreloadCount = preloadCount;
			objectPool.PreloadDelay = preloadDelay;
			objectPool.PreloadOverFrames = preloadOverFrames;
			objectPool.PreloadFrames = preloadFrames;

			objectPool.PendingTime = pendingTime;
			
			return objectPool;
		}

		#endregion

		/// <summary>
		/// Supplied once by the constructor. The callbacks stay null unless set, and null callbacks
		/// are passed on to the pool manager as they are.
		/// </summary>
		private CoreSettings _coreSettings = null;
		private PoolSettings _poolSettings = null;
		private AssetLibrarySettings _assetLibrarySettings = null;

		private PoolCallback _poolPreloadingStartedCallback = null;
		private PoolCallback _poolPreloadingFinishedCallback = null;

	}
}
