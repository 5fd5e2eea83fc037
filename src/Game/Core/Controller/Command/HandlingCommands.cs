/*
 * Turns the core's results into what the player sees. Fill, swap input and match hints play here
 * as animation timelines, while packages, shuffle and tutorial hints are handed to tasks that the
 * task manager runs over frames. Initialize binds one handler to each signal and Release unbinds
 * the same set, so the two must stay paired. Fill and swap input dispatch their success signal
 * from the timeline's completion callback. Input that needs no animation succeeds at once. The
 * hint handlers record a count and start and end times in the hint model before showing anything.
 */
using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.game.api;
using m3core.v3.game.cmp;
using m3core.v3.type;
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Shuffle;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Tutorial;
using Modules.Game.Core.Controller.Visual.Base.Timeline;
using Modules.Game.Core.Controller.Visual.Impl.Animations.Swap.Types;
using Modules.Game.Core.Data.Types.Const.Animation;
using Modules.Game.Core.Data.Types.Enum.Input;
using Modules.Game.Core.Service.Heartbeat;
using Modules.Game.Core.View.Actor.Views;
using UnityEngine;

namespace Modules.Game.Core.Controller.Command
{
    /// <summary>
    /// Shows what the core did: pieces falling and appearing along their fill paths, the swap of
    /// the player's input (and its swap back when it matched nothing), the packages through their
    /// tasks, the shuffle, and the hints; each reports its handling done when its animation ends.
    /// </summary>
    public class HandlingCommands : CommandBase
    {
        public HandlingCommands(GameContext gameContext) : base(gameContext)
        {
        }

        public override void Initialize()
        {
            _handleFillSignal.AddListener(HandleFill);
            _handleInputSignal.AddListener(HandleInput);
            _handlePackagesSignal.AddListener(HandlePackages);
            _handleShuffleSignal.AddListener(HandleShuffle);
            _handleMatchHintSignal.AddListener(HandleMatchHint);
            _handleTutorialHintSignal.AddListener(HandleTutorialHint);
        }

        public override void Release()
        {
            _handleFillSignal.RemoveListener(HandleFill);
            _handleInputSignal.RemoveListener(HandleInput);
            _handlePackagesSignal.RemoveListener(HandlePackages);
            _handleShuffleSignal.RemoveListener(HandleShuffle);
            _handleMatchHintSignal.RemoveListener(HandleMatchHint);
            _handleTutorialHintSignal.RemoveListener(HandleTutorialHint);
        }

        /// <summary>
        /// Each piece moves through the cells of its path, a waypoint's time per cell; a new piece
        /// gets its view at the path's first cell.
        /// </summary>
        private void HandleFill(List<TrafficInstruction> instructions)
        {
            // One timeline holds every piece's move. All moves are inserted at time 0, so they
            // play together and the timeline lasts as long as the longest path.
            AnimationTimeline timeline = _animationProviderService.GetTimeline();
            // The needed count includes every instruction, even ones skipped below. The filled
            // count catches up with it only when the timeline completes.
            _handlingModel.NeedFillElementsCount = instructions.Count;
            _handlingModel.FilledElementsCount = 0;

            foreach (TrafficInstruction instruction in instructions)
            {
                ElementView view = instruction.create
                    ? _elementViewProviderService.CreateView(instruction.element, false)
                    : _elementViewProviderService.GetView(instruction.element);
                // A piece with no view or no path is left out of the animation but still counted
                // in the needed and filled totals.
                if (view == null || instruction.path == null || instruction.path.Count == 0)
                {
                    continue;
                }
                Vector3[] path = new Vector3[instruction.path.Count];
                for (int i = 0; i < path.Length; i++)
                {
                    path[i] = _gridService.GetPosition(instruction.path[i]);
                }
                // The view is placed at the first cell before the move starts, so a freshly
                // created view plays from its path's start rather than from wherever it was made.
                view.SetLocalPosition(path[0]);
                // One waypoint time is spent per step between cells. A 4-cell path takes 3 ×
                // FillWaypointWaitTime. A 1-cell path, as for a piece that only appears, still
                // takes one waypoint time because of the Max with 1.
                float duration = Mathf.Max(1, path.Length - 1) * AnimationConfigs.FillWaypointWaitTime;
                timeline.Insert(0f, _animationProviderService.GetMovePathAnimation(view, path, duration, DG.Tweening.Ease.Linear, false));
            }

            // The fill is reported done only here, after every move has ended.
            timeline.SetOnComplete(_ =>
            {
                _handlingModel.FilledElementsCount = _handlingModel.NeedFillElementsCount;
                _fillHandlingSuccessSignal.Dispatch();
            });
            _animationManagerService.Start(timeline);
        }

        /// <summary>
        /// A swap moves the two pieces into each other's cells, and back again when it was not
        /// correct; a power-up's input is shown by its package, so it is done at once.
        /// </summary>
        private void HandleInput(int[] ids, PVector2[] coords, CoreInputType inputType, TypeInputResult result)
        {
            // Only a CORRECT result counts as correct. Any other result plays as a swap and a swap
            // back, except ERROR, which is not animated.
            bool isCorrect = result == TypeInputResult.CORRECT;
            // The started signal goes out before any check. Every path below then ends in one
            // success signal with the same type and flag, so listeners always get the pair.
            _inputHandlingStartedSignal.Dispatch(inputType, isCorrect);

            // Power-up input, an ERROR result, or anything other than exactly two cells needs no
            // swap animation and succeeds at once.
            if (inputType != CoreInputType.Swap || result == TypeInputResult.ERROR || coords == null || coords.Length != 2)
            {
                _inputHandlingSuccessSignal.Dispatch(inputType, isCorrect);
                return;
            }

            Vector3 first = _gridService.GetPosition(coords[0]);
            Vector3 second = _gridService.GetPosition(coords[1]);
            // For a correct swap, firstView is the piece the field holds at coords[1] and it moves
            // to that cell's position, so each view lands on the cell where the field holds its
            // element. For an incorrect swap, each view is the piece at its own cell, which moves
            // across and back.
            ElementView firstView = FindView(isCorrect ? coords[1] : coords[0]);
            ElementView secondView = FindView(isCorrect ? coords[0] : coords[1]);

            AnimationTimeline timeline = _animationProviderService.GetTimeline();
            // If either cell has no view, no moves are added, but the timeline is still started so
            // success keeps going through the same completion callback.
            if (firstView != null && secondView != null)
            {
                timeline.Insert(0f, _animationProviderService.GetCorrectSwapMoveAnimation(firstView, SwapMovePriority.Primary, second));
                timeline.Insert(0f, _animationProviderService.GetCorrectSwapMoveAnimation(secondView, SwapMovePriority.Secondary, first));
                if (!isCorrect)
                {
                    // The return moves start at CorrectSwapMoveDuration, when the forward moves
                    // end, with the two priorities exchanged relative to the forward moves.
                    float back = AnimationConfigs.CorrectSwapMoveDuration;
                    timeline.Insert(back, _animationProviderService.GetCorrectSwapMoveAnimation(firstView, SwapMovePriority.Secondary, first));
                    timeline.Insert(back, _animationProviderService.GetCorrectSwapMoveAnimation(secondView, SwapMovePriority.Primary, second));
                }
            }
            timeline.SetOnComplete(_ => _inputHandlingSuccessSignal.Dispatch(inputType, isCorrect));
            _animationManagerService.Start(timeline);
        }

        /// <summary>
        /// Finds the view of the element the core's field holds at a cell. A missing box or empty
        /// cell gives null.
        /// </summary>
        private ElementView FindView(PVector2 coord)
        {
            IBox box = _coreModel.CoreLogic.field.getBox(coord);
            if (box == null || box.element == null)
            {
                return null;
            }
            return _elementViewProviderService.GetView(GElement.convertToGObject(box.element));
        }

        private void HandlePackages(List<IPackage> packages)
        {
            // This command only sets up the task with the core's packages and starts it. The task
            // manager runs the rest over later frames.
            var task = new HandlePackagesTask(_gameContext);
            task.Setup(packages);
            _taskManagerService.Start(task);
        }

        private void HandleShuffle(List<GElement> elements)
        {
            var task = new ShuffleTask(_gameContext);
            task.Setup(elements);
            _taskManagerService.Start(task);
        }

        /// <summary>
        /// Shakes the piece that the first possible step moves; the hint counts as shown until
        /// its shake ends, so the next one waits the interval from then.
        /// </summary>
        private void HandleMatchHint(List<StepMatch> matches)
        {
            // An empty or missing list changes nothing: no count, no times, no signal.
            if (matches == null || matches.Count == 0)
            {
                return;
            }
            // Count and times are recorded before the view lookup, so they change even when no
            // view is found. The end time is now plus MatchHintShakeDuration.
            _hintModel.MatchHintsCount += 1;
            _hintModel.LastMatchHintsStartTime = HeartbeatService.Time;
            _hintModel.LastMatchHintsEndTime = HeartbeatService.Time + AnimationConfigs.MatchHintShakeDuration;

            // Only the first match is shown. Its action elements are converted to the game object
            // whose view is shaken.
            ElementView view = _elementViewProviderService.GetView(GElement.convertToGObject(matches[0].actionElements));
            if (view != null)
            {
                // A view carrying a bomb shakes the bomb with its own animation; any other view
                // gets the ordinary shake.
                _animationManagerService.Start(view.Bomb != null
                    ? _animationProviderService.GetMatchHintShakeAnimationBomb(view.Bomb)
                    : _animationProviderService.GetMatchHintShakeAnimation(view));
            }
            // The started signal carries the count just raised and goes out even when no view was
            // found.
            _gameContext.EventSignalScope.MatchHintHandlingStartedSignal.Dispatch(_hintModel.MatchHintsCount);
        }

        private void HandleTutorialHint(SGTutorial tutorialStep)
        {
            // Start and end times are both set to now, so a tutorial hint counts as ended as soon
            // as it begins. Showing it is left to TutorialHintTask.
            _hintModel.TutorialHintsCount += 1;
            _hintModel.LastTutorialHintsStartTime = HeartbeatService.Time;
            _hintModel.LastTutorialHintsEndTime = HeartbeatService.Time;

            var task = new TutorialHintTask(_gameContext);
            task.Setup(tutorialStep);
            _taskManagerService.Start(task);
        }
    }
}
