/*
 * Holds the settings objects the game is started with: debug, pool, input, asset library, core and
 * field settings, plus two separate HintsSettings for regular and tutorial hints. The payload
 * overload unpacks an InitializeGameVO into locals and forwards them to the explicit overload.
 * That overload stores each reference as given, and Release sets all eight back to null. The
 * properties are read-only and there is no Reset override, so new values come in only through
 * Initialize.
 */
using Modules.Game.Core.Context;
using Modules.Game.Core.Data.Objects.Settings;
using Modules.Game.Core.Data.Objects.VO.Initialize;
using Modules.Game.Core.Model.Base;

namespace Modules.Game.Core.Model.Settings
{
    public class GameSettingsModel : ModelBase
    {
        private DebugSettings _debugSettings;
        private PoolSettings _poolSettings;
        private InputSettings _inputSettings;
        private AssetLibrarySettings _assetLibrarySettings;

        /// <summary>
        /// Both hint fields have the HintsSettings type and are told apart only by name. Mixing up
        /// the payload's HintsSettings and TutorialHintsSettings would still compile.
        /// </summary>
        private HintsSettings _hintsSettings;
        private HintsSettings _tutorialHintsSettings;

        private CoreSettings _coreSettings;
        private FieldSettings _fieldSettings;


        public GameSettingsModel(GameContext gameContext) : base(gameContext)
        {

        }


        #region Public properties

        public DebugSettings DebugSettings
        {
            get { return _debugSettings; }
        }


        public PoolSettings PoolSettings
        {
            get { return _poolSettings; }
        }


        public InputSettings InputSettings
        {
            get { return _inputSettings; }
        }


        public AssetLibrarySettings AssetLibrarySettings
        {
            get { return _assetLibrarySettings; }
        }


        public HintsSettings HintsSettings
        {
            get { return _hintsSettings; }
        }


        public HintsSettings TutorialHintsSettings
        {
            get { return _tutorialHintsSettings; }
        }


        public CoreSettings CoreSettings
        {
            get { return _coreSettings; }
        }


        public FieldSettings FieldSettings
        {
            get { return _fieldSettings; }
        }

        #endregion


        #region Public members

        /// <summary>
        /// Reads each settings object from the payload, then passes them in the parameter order of
        /// the other overload, which puts pool before input, unlike the read order. Arguments are
        /// matched by position, so the order in the call is what decides which field gets which
        /// object.
        /// </summary>
        public void Initialize(InitializeGameVO payload)
        {
            DebugSettings debugSettings = payload.DebugSettings;
            InputSettings inputSettings = payload.InputSettings;
            PoolSettings poolSettings = payload.PoolSettings;
            AssetLibrarySettings assetLibrarySettings = payload.AssetLibrarySettings;
            CoreSettings coreSettings = payload.CoreSettings;
            HintsSettings hintsSettings = payload.HintsSettings;
            HintsSettings tutorialHintsSettings = payload.TutorialHintsSettings;
            FieldSettings fieldSettings = payload.FieldSettings;

            Initialize(debugSettings, poolSettings, inputSettings, assetLibrarySettings, hintsSettings,
                       tutorialHintsSettings, coreSettings, fieldSettings);
        }


        /// <summary>
        /// Assigns over the current fields without calling Release first; passing null for an
        /// argument leaves that setting null.
        /// </summary>
        public void Initialize(DebugSettings debugSettings, PoolSettings poolSettings, InputSettings inputSettings,
                               AssetLibrarySettings assetLibrarySettings, HintsSettings hintsSettings,
                               HintsSettings tutorialHintsSettings, CoreSettings coreSettings,
                               FieldSettings fieldSettings)
        {
            _debugSettings = debugSettings;
            _poolSettings = poolSettings;
            _inputSettings = inputSettings;
            _assetLibrarySettings = assetLibrarySettings;
            _hintsSettings = hintsSettings;
            _tutorialHintsSettings = tutorialHintsSettings;
            _coreSettings = coreSettings;
            _fieldSettings = fieldSettings;
        }


        /// <summary>
        /// Only the references are dropped; the settings objects themselves are not changed.
        /// </summary>
        public override void Release()
        {
            _debugSettings = null;
            _poolSettings = null;
            _inputSettings = null;
            _assetLibrarySettings = null;
            _hintsSettings = null;
            _tutorialHintsSettings = null;
            _coreSettings = null;
            _fieldSettings = null;
        }

        #endregion
    }
}
