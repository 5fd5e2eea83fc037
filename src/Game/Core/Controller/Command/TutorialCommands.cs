/*
 * Walks the core's tutorial steps by index and mirrors the current step in the tutorial model.
 * StartTutorial sets the index and the first step. Each ChangeTutorialStep reports the current
 * step as ended, then either advances or, on the last step, ends the tutorial. StartTutorialStep
 * announces whatever step the model holds. The changed signal carries the turn number and whether
 * a step is now active.
 */
using System.Collections.Generic;
using m3core.v3.game.cmp;
using Modules.Game.Core.Context;
using Modules.Game.Core.Context.Scope.Signals;

namespace Modules.Game.Core.Controller.Command
{
    /// <summary>
    /// The level's tutorial: it starts at a step of the core's tutorial steps, each change ends
    /// the current step and moves to the next, and the tutorial ends after the last one. A MATCH_SET
    /// step waits for the player's match: it ends with the player's turn.
    /// </summary>
    public class TutorialCommands : CommandBase
    {
        /// <summary>
        /// Index into Steps of the current step. It is read only after StartTutorial has set it.
        /// </summary>
        private int _stepIndex;

        public TutorialCommands(GameContext gameContext) : base(gameContext)
        {
        }

        private EventSignalScope Events => _gameContext.EventSignalScope;
        private List<SGTutorial> Steps => _coreModel.CoreLogic.tutorialSteps;

        public override void Initialize()
        {
            _startTutorialSingal.AddListener(StartTutorial);
            _changeTutorialStepSignal.AddListener(ChangeTutorialStep);
            _startTutorialStepSignal.AddListener(StartTutorialStep);
            _endPlayerTurnSignal.AddListener(EndPlayerTurn);
        }

        public override void Release()
        {
            _startTutorialSingal.RemoveListener(StartTutorial);
            _changeTutorialStepSignal.RemoveListener(ChangeTutorialStep);
            _startTutorialStepSignal.RemoveListener(StartTutorialStep);
            _endPlayerTurnSignal.RemoveListener(EndPlayerTurn);
        }

        private void StartTutorial(int step)
        {
            // Nothing starts unless the tutorial is needed and the start step exists. With 3
            // steps, a start at step 3 is ignored.
            if (!_tutorialModel.NeedTutorial || Steps == null || step >= Steps.Count)
            {
                return;
            }
            _stepIndex = step;
            _tutorialModel.IsTutorialStarted = true;
            _tutorialModel.IsTutorialEnded = false;
            _tutorialModel.TutorialStartTurnNumber = _playerActivityModel.TurnNumber;
            Events.TutorialStartedSignal.Dispatch(step);
            SetStep(true);
        }

        private void ChangeTutorialStep()
        {
            // Changes before the start or after the end are ignored, so a later turn end cannot
            // move past the last step.
            if (!_tutorialModel.IsTutorialStarted || _tutorialModel.IsTutorialEnded)
            {
                return;
            }
            Events.TutorialStepEndedSignal.Dispatch(_stepIndex, _tutorialModel.TutorialStep, _tutorialModel.IsLastTutorialStep);

            // On the last step the tutorial ends instead of advancing. The changed signal carries
            // false and the same step, and the index stays on that step.
            if (_tutorialModel.IsLastTutorialStep)
            {
                _tutorialModel.IsTutorialEnded = true;
                _tutorialModel.TutorialEndTurnNumber = _playerActivityModel.TurnNumber;
                _tutorialStepChangedSignal.Dispatch(_playerActivityModel.TurnNumber, false, _tutorialModel.TutorialStep);
                Events.TutorialEndedSignal.Dispatch(_stepIndex);
                return;
            }
            _stepIndex++;
            SetStep(false);
        }

        private void EndPlayerTurn()
        {
            // Only a MATCH_SET step advances when the player's turn ends; other steps wait for an
            // explicit change.
            if (_tutorialModel.IsTutorialMode && _tutorialModel.TutorialStep.type == m3core.v3.type.TypeTutorial.MATCH_SET)
            {
                ChangeTutorialStep();
            }
        }

        private void StartTutorialStep()
        {
            Events.TutorialStepStartedSignal.Dispatch(_stepIndex, _tutorialModel.TutorialStep, _tutorialModel.IsFirstTutorialStep);
        }

        private void SetStep(bool isFirst)
        {
            _tutorialModel.TutorialStep = Steps[_stepIndex];
            _tutorialModel.IsFirstTutorialStep = isFirst;
            // With 3 steps, the indices are 0, 1 and 2. Index 2 is the last, so the next change
            // ends the tutorial.
            _tutorialModel.IsLastTutorialStep = _stepIndex == Steps.Count - 1;
            _tutorialStepChangedSignal.Dispatch(_playerActivityModel.TurnNumber, true, _tutorialModel.TutorialStep);
        }
    }
}
