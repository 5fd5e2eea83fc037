/*
 * Plays levels through the game controller using touch input only. Start builds a field, loads a
 * level config (optionally with its map replaced), hooks the game event signals into a Session and
 * starts the game. Each test then raises swipe gestures and runs the runtime until those signals
 * report the expected turn, score or result. Session fields are written only by the listeners
 * Start adds.
 */
using System.Collections.Generic;
using HedgehogTeam.EasyTouch;
using Host.Scenes;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.game;
using m3core.v3.impl;
using m3core.v3.type;
using Modules.Game.Core.Controller.Task.Base;
using Modules.Game.Core.View.Actor.Effects.Booster;
using Modules.Game.Setup;
using UnityEngine;
using Xunit;

namespace Game.Tests.Game
{
    public class GamePlayTests
    {
        /// <summary>
        /// Holds the values captured from the controller's event signals during one game.
        /// </summary>
        sealed class Session
        {
            public GameController Controller;
            public CoreConfigurator Core;
            /// <summary>
            /// Moves starts at -1, so a real count shows only once the moves signal has fired.
            /// </summary>
            public int Turns, Moves = -1, Score, ScoreGoalProgress;
            public LevelState? Result;
            public bool Finished;
        }

        /// <summary>
        /// Any map rows given replace the level's board; with none, the stored map of the given
        /// level is used.
        /// </summary>
        static Session Start(int level, params string[] map)
        {
            // Runtime.Reset runs first so each session starts from an empty scene.
            Runtime.Reset();
            var s = new Session { Controller = GameFieldBuilder.Build(), Core = new CoreConfigurator() };
            s.Core.loadPointerToConfig("GameData/configPath");
            LevelConfig config = LoaderLevelDataFromResource.LoadLevel(level, 0);
            if (map.Length > 0) config.map = new List<string>(map);
            s.Core.loadLevelConfig(config, false);
            s.Controller.Setup(s.Core);
            var events = s.Controller.GameEventScope;
            // The listeners are added before InitializeGame so no early signal is missed.
            bool initialized = false;
            events.GameInitializedSignal.AddListener(() => initialized = true);
            events.PlayerTurnStartedSignal.AddListener((turn, tutorial) => s.Turns = turn);
            events.PlayerMovesCountChangedSignal.AddListener((moves, delta, type) => s.Moves = moves);
            events.PlayerScoresCountChangedSignal.AddListener((score, stars, reached, all) => s.Score = score);
            events.TargetScoresProgressChangedSignal.AddListener((score, goal) => s.ScoreGoalProgress = score);
            events.GameTargetCompletedSignal.AddListener((target, state) => s.Result = state);
            events.GameTargetFailedSignal.AddListener((target, state) => s.Result = state);
            events.GameFinishedSignal.AddListener(target => s.Finished = true);

            s.Controller.InitializeGame();
            // Initialization must finish before StartGame is called, and turn 1 marks that the
            // game is ready for input.
            Assert.True(Runtime.RunUntil(() => initialized, 300));
            s.Controller.StartGame();
            Assert.True(Runtime.RunUntil(() => s.Turns == 1, 600));
            return s;
        }

        // The player swipes from one piece of a possible step towards the other.
        static void SwipePossibleStep(Session s)
        {
            // Takes the first step the core loop finds, starting at its action element and moving
            // one cell in its direction.
            StepMatch step = s.Core.loop.possibleSteps()[0];
            PVector2 a = step.actionElements.parent.position.Clone();
            Swipe(s, a, s.Core.core.field.getPositionByDirectionRect(step.actionDirection, a));
        }

        static void Swipe(Session s, PVector2 a, PVector2 b)
        {
            // Board coordinates become world positions through the controller and then screen
            // points through the scene camera, as a real touch would.
            Camera camera = Object.FindObjectOfType<Camera>();
            // The swipe is raised as a start at a and an end at b, with no runtime steps in
            // between.
            EasyTouch.Raise("SwipeStart", new Gesture { position = camera.WorldToScreenPoint(s.Controller.GetCoordWorldPosition(a)) });
            EasyTouch.Raise("SwipeEnd", new Gesture { position = camera.WorldToScreenPoint(s.Controller.GetCoordWorldPosition(b)) });
        }

        [Fact]
        public void AMatchingSwipeCostsAMoveScoresAndGivesTheNextTurn()
        {
            Session s = Start(1);
            // The move count is read from the core before the swipe; the moves signal should then
            // report one fewer.
            int movesBefore = s.Core.core.target.limitation.currentValue;

            SwipePossibleStep(s);

            Assert.True(Runtime.RunUntil(() => s.Turns == 2, 900));
            Assert.Equal(movesBefore - 1, s.Moves);
            Assert.True(s.Score > 0);
            // The target progress signal reports the same score as the score signal.
            Assert.Equal(s.Score, s.ScoreGoalProgress);
        }

        [Fact]
        public void APlayerWhoIdlesIsShownAHintAfterTheDelay()
        {
            Session s = Start(1);
            float inactivity = 0f;
            int hints = 0;
            s.Controller.GameEventScope.PlayerInactivityOccurredSignal.AddListener(delay => inactivity = delay);
            s.Controller.GameEventScope.MatchHintHandlingStartedSignal.AddListener(count => hints = count);

            // After 100 runtime steps of idling no hint has appeared yet; one appears within the
            // next 100, and the inactivity delay reported is 5.
            Runtime.RunUntil(() => false, 100);
            Assert.Equal(0, hints);
            Assert.True(Runtime.RunUntil(() => hints == 1, 100));
            Assert.Equal(5f, inactivity);
        }

        [Fact]
        public void TwoSwappedBombsPlayTheirComboToItsEndAndItsActorsGoBackToTheirPool()
        {
            // The two "b" pieces at (0,0) and (1,0) are the bombs swapped below. Each row and
            // column holds five different colours, so nothing matches before the swipe.
            Session s = Start(1, "1b 2 3 4 5", "2b 3 4 5 1", "3 4 5 1 2", "4 5 1 2 3", "5 1 2 3 4");
            var effects = new List<int>();
            s.Controller.GameEventScope.TaskCompletingSignal.AddListener(task => effects.Add(task.Label));

            // Swiping from (0,0) to (1,0) swaps the two bombs.
            Swipe(s, new PVector2(0, 0), new PVector2(1, 0));

            Assert.True(Runtime.RunUntil(() => s.Turns == 2, 3000));
            Assert.Contains(LabelType.LABEL_ACTION_PACKAGE_ACTIVE_GROUP_BB, effects);
            Assert.Contains(LabelType.LABEL_ACTIVATION_BB_TIME_BOMB, effects);
            // Once the combo ends, no booster activation actors are left in the scene.
            Assert.True(Runtime.RunUntil(() => Object.FindObjectsOfType<BBoosterActivationActor>().Length == 0, 300));
        }

        [Fact]
        public void PlayingALevelToItsEndWinsItOrRunsOutOfMoves()
        {
            // Always playing the first possible step, level 1 is expected to be won and level 2 to
            // run out of moves.
            foreach (int level in new[] { 1, 2 })
            {
                Session s = Start(level);
                int turn = 1;
                // The 60-turn cap stops the loop if a level never finishes.
                while (!s.Finished && turn < 60)
                {
                    SwipePossibleStep(s);
                    // Waits for either the end of the game or a later turn; on a timeout, the
                    // message names the level and turn.
                    Assert.True(Runtime.RunUntil(() => s.Finished || s.Turns > turn, 3000), "level " + level + " turn " + turn);
                    turn = s.Turns;
                }
                Assert.True(s.Finished);
                Assert.Equal(level == 1 ? LevelState.COMPLETE : LevelState.FAIL, s.Result);
            }
        }
    }
}
