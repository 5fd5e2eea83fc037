/*
 * Gives the game access to the match-3 core. Initialize takes the CoreConfigurator from
 * CoreSettings and keeps its core and loop members as CoreLogic and CoreLoop. Release sets all
 * three references to null.
 */
using m3core.v3.game;
using Modules.Game.Core.Context;
using Modules.Game.Core.Data.Objects.Settings;
using Modules.Game.Core.Model.Base;

namespace Modules.Game.Core.Model.Core
{
    public class CoreModel : ModelBase
    {
        #region Variables

        #region Backing variables

        private CoreConfigurator _coreConfigurator;

        private CoreLogic _coreLogic;

        private CoreLoop _coreLoop;

        #endregion

        #endregion

        #region Constructors

        public CoreModel(GameContext gameContext) : base(gameContext)
        {
        }

        #endregion

        #region Getters/Setters

        public CoreConfigurator CoreConfigurator
        {
            get { return _coreConfigurator; }
        }

        public CoreLogic CoreLogic
        {
            get { return _coreLogic; }
        }

        public CoreLoop CoreLoop
        {
            get { return _coreLoop; }
        }

        #endregion

        #region Initialize/Release

        /// <summary>
        /// Release runs first, so calling this again replaces all three references. Core and loop
        /// are read only once here; if the configurator's members change later, the stored values
        /// stay the same. A null configurator throws when its core member is read.
        /// </summary>
        public void Initialize(CoreSettings coreSettings)
        {
            Release();

            _coreConfigurator = coreSettings.CoreConfigurator;
            _coreLogic = _coreConfigurator.core;
            _coreLoop = _coreConfigurator.loop;
        }

        /// <summary>
        /// Only references are cleared. Reset is not overridden, so Reset keeps all three
        /// references.
        /// </summary>
        public override void Release()
        {
            _coreConfigurator = null;
            _coreLogic = null;
            _coreLoop = null;
        }

        #endregion
    }
}
