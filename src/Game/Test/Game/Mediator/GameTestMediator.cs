/*
 * Connects the test scene's buttons and keyboard to the game test controller and reflects game
 * events in the test view. Start reaches the GameProxy through the context's bootstrap and
 * subscribes handlers to its event signal scope. Those handlers log when debug logging is on and
 * toggle view buttons and texts. The click methods forward presses to the controller. A tutorial
 * flag, set by the tutorial start and end signals, gates the C key in Update.
 */
using Modules.Game.Core.Context.Scope.Signals;
using Modules.Game.Core.Data.Objects.Settings;
using Modules.Game.Core.Data.Types.Enum.Input;
using Modules.Game.Core.Proxy;
using Modules.Game.Core.Setup;
using Modules.Game.Test.Game.Controller;
using Modules.Game.Test.Game.View;
using UnityEngine;

namespace Modules.Game.Test.Game.Mediator
{
    public class GameTestMediator : MonoBehaviour
    {
        [SerializeField]
        private GameTestContext _context;
        [SerializeField]
        private GameTestController _controller;
        [SerializeField]
        private GameTestView _view;

        private DebugSettings _debugSettings;
        private EventSignalScope _eventSignalScope;

        /// <summary>
        /// True between the tutorial started and tutorial ended signals; false before any tutorial
        /// starts.
        /// </summary>
        private bool _isTutorialMode;

        #region Built-in

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.C))
            {
                // Pressing C advances the tutorial step only while a tutorial is running;
                // otherwise the key is ignored.
                if (_isTutorialMode)
                {
                    _controller.ChangeTutorialStep();
                }
            }
        }

        private void Start()
        {
            Debug.Log("GameTestMediator Start");

            _debugSettings = _context.DebugSettings;
            GameBootstrap gameBootstrap = _context.GameBootstrap;
            GameProxy gameProxy = gameBootstrap.GameProxy;
            // Handlers are attached only here, once per Start. _debugSettings is set before them
            // because every logging handler reads it.
            _eventSignalScope = gameProxy.EventSignalScope;
            _eventSignalScope.GameInitializedSignal.AddListener(GameInitialized);
            _eventSignalScope.GameStartedSignal.AddListener(GameStarted);
            _eventSignalScope.GameFinishedSignal.AddListener(GameFinished);
            _eventSignalScope.GameReleasedSignal.AddListener(GameReleased);
            _eventSignalScope.GameTargetStateCheckedSignal.AddListener(GameTargetStateChecked);
            _eventSignalScope.GameTargetCompletedSignal.AddListener(GameTargetCompleted);
            _eventSignalScope.GameTargetFailedSignal.AddListener(GameTargetFailed);
            _eventSignalScope.PowerUpActivationSuccessSignal.AddListener(PowerUpActivationSuccess);
            _eventSignalScope.InputApprovingAwaitingSignal.AddListener(InputApprovingAwaiting);
            _eventSignalScope.InputSelectionResetSuccessSignal.AddListener(InputSelectionResetSuccess);
            _eventSignalScope.PlayerInactivityOccurredSignal.AddListener(PlayerInactivityOccurred);
            _eventSignalScope.TutorialStartedSignal.AddListener(TutorialStarted);
            _eventSignalScope.TutorialEndedSignal.AddListener(TutorialEnded);
            _eventSignalScope.TutorialStepStartedSignal.AddListener(TutorialStepStarted);
            _eventSignalScope.TutorialStepEndedSignal.AddListener(TutorialStepEnded);
            _eventSignalScope.TutorialStepChangedSignal.AddListener(TutorialStepChanged);
            _eventSignalScope.PlayerTurnStartedSignal.AddListener(PlayerTurnStarted);
            _eventSignalScope.PlayerTurnEndedSignal.AddListener(PlayerTurnEnded);
        }

        #endregion

        #region Public

        public void InitializeGameClick()
        {
            // Releasing first releases any current game through the proxy and unloads the pool
            // before a new game is set up.
            _controller.ReleaseGame();
            _controller.InitializeGame();
        }

        public void StartGameClick()
        {
            // Start passes a delay of 0.25 to the proxy; restart and continue pass 0.
            _controller.StartGame(0.25f);
        }

        public void RestartGameClick()
        {
            _controller.RestartGame(0);
        }

        public void ContinueGameClick()
        {
            _controller.ContinueGame(0);
            // The continue button is hidden once used; GameTargetFailed is what shows it again.
            _view.SetContinueGameButtonVisible(false);
        }

        public void ReleaseGameClick()
        {
            _controller.ReleaseGame();
        }

        public void RemoveOnePowerUpClick()
        {
            // Each power-up button maps to one TypePower value, which the controller logs and
            // forwards to the proxy.
            _controller.ActivatePowerUp(m3core.v3.type.TypePower.POWER_UP_REMOVE_ONE);
        }

        public void RemoveLinePowerupClick()
        {
            _controller.ActivatePowerUp(m3core.v3.type.TypePower.POWER_UP_LINE);
        }

        public void Remove3GroupPowerupClick()
        {
            _controller.ActivatePowerUp(m3core.v3.type.TypePower.POWER_UP_AREA_3);
        }

        public void SwapTwoPowerupClick()
        {
            _controller.ActivatePowerUp(m3core.v3.type.TypePower.POWER_UP_SWAP);
        }

        public void ShufflePowerupClick()
        {
            _controller.ActivatePowerUp(m3core.v3.type.TypePower.POWER_UP_SHUFFLE);
        }

        public void ApproveInputClick()
        {
            _controller.ApproveInput();
        }

        public void CancelInputClick()
        {
            _controller.CancelInput();
        }

        public void Test1Click()
        {
            _controller.Test1();
        }

        public void Test2Click()
        {
            // Test2 fits the field to the first panel by height, and Test3 fits it to the second
            // panel by width.
            _controller.Test2(_view.GetRectPanel1());
        }

        public void Test3Click()
        {
            _controller.Test3(_view.GetRectPanel2());
        }

        #endregion

        #region Private

        private void GameInitialized()
        {
            if (_debugSettings.LogEnabled)
            {
                Debug.Log($"GameInitialized");
            }
        }

        /// <summary>
        /// A new or continued game refreshes the goal and progress texts and blanks both result
        /// texts; isContinue is not consulted.
        /// </summary>
        private void GameStarted(m3core.v3.api.ITarget target, bool isContinue)
        {
            if (_debugSettings.LogEnabled)
            {
                Debug.Log($"GameStarted");
            }

            _view.SetTargetText(target);
            _view.SetTargetProgressText(target);
            _view.ClearGameResultText();
            _view.ClearTargetResultText();
        }

        private void GameTargetStateChecked(m3core.v3.api.ITarget target)
        {
            if (_debugSettings.LogEnabled)
            {
                Debug.Log($"GameTargetStateChecked");
            }

            // Only the progress text changes on each target check; the goal text keeps the values
            // set at start.
            _view.SetTargetProgressText(target);
        }

        /// <summary>
        /// Any completed target shows the achieved label; the level state argument is not read.
        /// </summary>
        private void GameTargetCompleted(m3core.v3.api.ITarget target, m3core.v3.type.LevelState state)
        {
            if (_debugSettings.LogEnabled)
            {
                Debug.Log($"GameTargetCompleted");
            }

            _view.SetTargetResultText(true);
        }

        private void GameTargetFailed(m3core.v3.api.ITarget target, m3core.v3.type.LevelState state)
        {
            if (_debugSettings.LogEnabled)
            {
                Debug.Log($"GameTargetFailed");
            }

            // A failed target marks the goal as failed and shows the continue button, letting
            // ContinueGameClick grant extra moves.
            _view.SetTargetResultText(false);
            _view.SetContinueGameButtonVisible(true);
        }

        private void GameFinished(m3core.v3.api.ITarget target)
        {
            if (_debugSettings.LogEnabled)
            {
                Debug.Log($"GameFinished");
            }

            // Always shows the finished state; the target is not read.
            _view.SetGameResultText(true);
        }

        private void GameReleased()
        {
            if (_debugSettings.LogEnabled)
            {
                Debug.Log($"GameReleased");
            }
        }

        private void PowerUpActivationSuccess(m3core.v3.type.TypePower typePower, bool isActivated, bool needValidate)
        {
            if (_debugSettings.LogEnabled)
            {
                Debug.Log($"PowerUpActivationSuccess, typePower = {typePower}, isActivated = {isActivated}");
            }
        }

        private void InputApprovingAwaiting(CoreInputType inputType)
        {
            if (_debugSettings.LogEnabled)
            {
                Debug.Log($"InputApprovingAwaiting, inputType = {inputType}");
            }

            // Both confirmation buttons appear while the core waits for input approval, and
            // InputSelectionResetSuccess hides them again.
            _view.SetApproveInputButtonVisible(true);
            _view.SetCancelInputButtonVisible(true);
        }
        
        private void InputSelectionResetSuccess()
        {
            if (_debugSettings.LogEnabled)
            {
                Debug.Log($"InputSelectionResetSuccess");
            }

            _view.SetApproveInputButtonVisible(false);
            _view.SetCancelInputButtonVisible(false);
        }

        /// <summary>
        /// Only logs the reported delay; nothing in the view reacts to inactivity.
        /// </summary>
        private void PlayerInactivityOccurred(float delay)
        {
            if (_debugSettings.LogEnabled)
            {
                Debug.Log($"PlayerInactivityOccurred, delay = {delay}");
            }
        }

        private void TutorialStarted(int turnNumber)
        {
            // Turn numbers are ignored; only the flag that gates the C key changes.
            _isTutorialMode = true;
        }

        private void TutorialEnded(int turnNumber)
        {
            _isTutorialMode = false;
        }

        /// <summary>
        /// The step start, end and change signals are subscribed but have empty handlers.
        /// </summary>
        private void TutorialStepStarted(int turnNumber, m3core.v3.game.cmp.SGTutorial tutorialStep, bool isFirstTutorialStep)
        {

        }

        private void TutorialStepEnded(int turnNumber, m3core.v3.game.cmp.SGTutorial tutorialStep, bool isLastTutorialStep)
        {

        }

        private void TutorialStepChanged(int turnNumber, bool needContinueTutorial, m3core.v3.game.cmp.SGTutorial tutorialStep)
        {

        }

        private void PlayerTurnStarted(int turnNumber, bool isTutorial)
        {
            // The first player turn starts the tutorial at step 0 whatever isTutorial says; later
            // turns do nothing here.
            if (turnNumber == 1)
            {
                _controller.StartTutorial(0);
            }
        }

        private void PlayerTurnEnded(int turnNumber, bool isTutorial)
        {

        }

        #endregion
    }
}
