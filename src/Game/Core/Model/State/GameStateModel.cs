/*
 * Holds the game's current state and control mode, typed GameStateType and GameControlType, plus
 * flags for continue and fireworks. All four are plain settable values that Reset returns to None,
 * None, false and false.
 */
using Modules.Game.Core.Context;
using Modules.Game.Core.Data.Types.Enum.Game;
using Modules.Game.Core.Model.Base;

namespace Modules.Game.Core.Model.State
{
    public class GameStateModel : ModelBase
    {
        private GameStateType _state;
        private GameControlType _control;
        private bool _isContinue;
        private bool _needFireworks;


        public GameStateModel(GameContext gameContext) : base(gameContext)
        {

        }


        #region Public properties

        public GameStateType State
        {
            get { return _state; }
            set { _state = value; }
        }


        /// <summary>
        /// GameProxy.GetGameControl returns this value directly, whereas
        /// GameProxy.ChangeGameControl dispatches a signal instead of writing it.
        /// </summary>
        public GameControlType Control
        {
            get { return _control; }
            set { _control = value; }
        }


        public bool IsContinue
        {
            get { return _isContinue; }
            set { _isContinue = value; }
        }


        public bool NeedFireworks
        {
            get { return _needFireworks; }
            set { _needFireworks = value; }
        }

        #endregion


        #region Public members

        public override void Initialize()
        {
            Release();
        }


        /// <summary>
        /// Initialize and Release both end here, so a newly initialized model and a released one
        /// hold the same values.
        /// </summary>
        public override void Reset()
        {
            _state = GameStateType.None;
            _control = GameControlType.None;
            _isContinue = false;
            _needFireworks = false;
        }


        public override void Release()
        {
            Reset();
        }

        #endregion
    }
}
