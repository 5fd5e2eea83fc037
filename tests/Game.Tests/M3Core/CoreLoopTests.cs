/*
 * Drives the match-3 core directly, without a view. A CoreConfigurator loads the config pointer
 * and then either a stored level or a level config with its map and target replaced. Input goes
 * through loop.input, and each test then calls the loop's phase methods itself (matches, boosters,
 * fill, checkTarget, fireworks, shuffle), reading the field, target and packages after each.
 * Board-wide checks leave out boxes whose tile is hidden.
 */
using System.Collections.Generic;
using System.Linq;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.game;
using m3core.v3.impl;
using m3core.v3.type;
using Newtonsoft.Json;
using Xunit;

namespace Game.Tests.M3Core
{
    public class CoreLoopTests
    {
        // Fixed 5x5 boards: swapping (0,2) with (1,2) makes a row of four, or of five.
        private static readonly string[] Four = { "1 1 2 1 3", "2 3 1 4 5", "3 4 5 2 1", "4 5 3 1 2", "5 2 4 3 4" };
        private static readonly string[] Five = { "1 1 2 1 1", "2 3 1 4 5", "3 4 5 2 3", "4 5 3 1 2", "5 2 4 3 4" };
        /// <summary>
        /// A takes the third value of the first map row (2) and B the third value of the second row
        /// (1). Swapping them turns the first row into 1 1 1 1 3 in Four and 1 1 1 1 1 in Five.
        /// </summary>
        private static readonly PVector2 A = new PVector2(0, 2);
        private static readonly PVector2 B = new PVector2(1, 2);

        /// <summary>
        /// Loads a stored level with its own map and target; level 1 starts with 20 moves, which
        /// the assertions below rely on.
        /// </summary>
        private static CoreConfigurator Load(int level)
        {
            var configurator = new CoreConfigurator();
            configurator.loadPointerToConfig("GameData/configPath");
            configurator.loadLevel(level);
            return configurator;
        }

        /// <summary>
        /// Starts from level 1's config and replaces its map with the given rows. When target is
        /// not null, it also replaces the target with one parsed from JSON; a null target keeps
        /// level 1's target and its 20 moves.
        /// </summary>
        private static CoreConfigurator Board(string target, params string[] map)
        {
            LevelConfig config = LoaderLevelDataFromResource.LoadLevel(1, 0);
            config.map = new List<string>(map);
            if (target != null)
            {
                config.target = JsonConvert.DeserializeObject<Target>(target);
            }
            var configurator = new CoreConfigurator();
            configurator.loadPointerToConfig("GameData/configPath");
            configurator.loadLevelConfig(config, false);
            return configurator;
        }

        private static TypeInputResult Swap(CoreConfigurator c, PVector2 a, PVector2 b)
        {
            IField field = c.core.field;
            // A plain swap passes TypePower.NONE, the ids of the elements in both boxes and their
            // two positions.
            return c.loop.input(TypePower.NONE, new[] { field.getBox(a).element.id, field.getBox(b).element.id }, new[] { a, b });
        }

        private static IEnumerable<IBox> Boxes(CoreConfigurator c)
        {
            // Hidden tiles are left out so board-wide checks cover only playable cells.
            return c.core.field.boxes.Cast<IBox>().Where(b => c.core.field.getTile(b).typeTile != TypeTile.HIDE);
        }

        [Fact]
        public void SwapThatMatchesRemovesRefillsAndScores()
        {
            CoreConfigurator c = Load(1);
            StepMatch step = c.loop.possibleSteps()[0];
            PVector2 a = step.actionElements.parent.position.Clone();
            // b is the neighbour of a in the step's direction.
            PVector2 b = c.core.field.getPositionByDirectionRect(step.actionDirection, a);

            Assert.Equal(TypeInputResult.CORRECT, Swap(c, a, b));
            // matches() runs the match phase after the input; the emptied boxes stay empty until
            // fill() is called.
            List<IPackage> packages = c.loop.matches();

            Assert.Equal(TypeActionPackage.MATCH, packages[0].typePackage);
            Assert.Contains(Boxes(c), box => box.element == null);
            Assert.True(c.core.target.userScore.collected > 0);
            // 20 moves minus the one swap.
            Assert.Equal(19, c.core.target.limitation.currentValue);
            Assert.Contains(c.loop.fill(), t => t.create);
            // After fill, every playable box holds an element again.
            Assert.All(Boxes(c), box => Assert.NotNull(box.element));
        }

        [Fact]
        public void SwapWithoutMatchIsIncorrectAndCostsNoMove()
        {
            CoreConfigurator c = Board(null, Four);
            // Swapping the first two values of the last row turns it into 2 5 4 3 4, which makes
            // no line. The element stays where it was and no move is spent.
            int id = c.core.field.getBox(new PVector2(4, 0)).element.id;

            Assert.Equal(TypeInputResult.INCORRECT, Swap(c, new PVector2(4, 0), new PVector2(4, 1)));
            Assert.Equal(id, c.core.field.getBox(new PVector2(4, 0)).element.id);
            Assert.Equal(20, c.core.target.limitation.currentValue);
        }

        [Fact]
        public void MatchOfFourCreatesLineBoosterThatClearsItsColumn()
        {
            CoreConfigurator c = Board(null, Four);
            Swap(c, A, B);

            // The horizontal four leaves a vertical line booster at A, the cell that was swapped
            // into the row.
            var match = (Package)c.loop.matches()[0];
            Assert.Equal(TypeMatchShape.MASK_MATCH4_HOR, match.typeMatch);
            Assert.Equal(TypePower.BOOSTER_LINE_VER, c.core.field.getBox(A).element.power);

            // boosters() fires that booster, which empties the whole column, boxes[0,2] to
            // boxes[4,2].
            var fired = (Package)c.loop.boosters()[0];
            Assert.Equal(TypePower.BOOSTER_LINE_VER, fired.typePower);
            Assert.All(Enumerable.Range(0, 5), i => Assert.Null(c.core.field.boxes[i, 2].element));
        }

        [Fact]
        public void MatchOfFiveCreatesSuperBoosterThatClearsTheSwappedColour()
        {
            CoreConfigurator c = Board(null, Five);
            Swap(c, A, B);
            // The first swap's matches() turns A into a super booster; no fill follows, so the
            // rest of that row stays empty.
            c.loop.matches();
            Assert.Equal(TypePower.BOOSTER_SUPER, c.core.field.getBox(A).element.power);

            // B now holds the colour-2 piece moved there by the first swap. Swapping the super
            // booster with it clears every colour-2 element.
            Assert.Equal(TypeInputResult.CORRECT, Swap(c, A, B));
            var fired = (Package)c.loop.matches()[0];

            Assert.Equal(TypePower.BOOSTER_SUPER, fired.typePower);
            Assert.DoesNotContain(Boxes(c), box => box.element != null && box.element.color == 2);
        }

        [Fact]
        public void PowerUpRemoveOneClearsTheCellWithoutAMove()
        {
            CoreConfigurator c = Load(1);
            // Remove-one takes no element ids, only the target position, and it costs no move.
            Assert.Equal(TypeInputResult.CORRECT, c.loop.input(TypePower.POWER_UP_REMOVE_ONE, null, new[] { new PVector2(3, 3) }));

            Assert.Equal(TypePower.POWER_UP_REMOVE_ONE, c.loop.matches()[0].typePower);
            Assert.Null(c.core.field.boxes[3, 3].element);
            Assert.Equal(20, c.core.target.limitation.currentValue);
        }

        [Fact]
        public void PowerUpLineClearsTheRow()
        {
            CoreConfigurator c = Load(1);
            // POWER_UP_LINE comes back in its horizontal form and clears all eight cells from
            // boxes[2,0] to boxes[2,7].
            c.loop.input(TypePower.POWER_UP_LINE, null, new[] { new PVector2(2, 5) });

            Assert.Equal(TypePower.POWER_UP_LINE_HOR, c.loop.matches()[0].typePower);
            Assert.All(Enumerable.Range(0, 8), j => Assert.Null(c.core.field.boxes[2, j].element));
        }

        [Fact]
        public void PowerUpArea3ClearsThreeAreas()
        {
            CoreConfigurator c = Load(1);
            // Area-3 takes no positions. Its package has three parts, and its unit count equals
            // the number of emptied playable boxes.
            c.loop.input(TypePower.POWER_UP_AREA_3, null, new PVector2[0]);

            var package = (FrobscottlePackage)c.loop.matches()[0];
            Assert.Equal(3, package.frobscottleParts.Count);
            Assert.Equal(package.packageUnits.Count, Boxes(c).Count(box => box.element == null));
        }

        [Fact]
        public void PowerUpSwapExchangesTwoPieces()
        {
            CoreConfigurator c = Load(1);
            int idA = c.core.field.boxes[0, 0].element.id;
            int idB = c.core.field.boxes[7, 7].element.id;
            // The swap power-up exchanges two cells by position alone, even opposite corners that
            // are not neighbours.
            c.loop.input(TypePower.POWER_UP_SWAP, null, new[] { new PVector2(0, 0), new PVector2(7, 7) });

            Assert.Equal(TypePower.POWER_UP_SWAP, c.loop.matches()[0].typePower);
            Assert.Equal(idB, c.core.field.boxes[0, 0].element.id);
            Assert.Equal(idA, c.core.field.boxes[7, 7].element.id);
        }

        [Fact]
        public void PowerUpShuffleMovesPiecesAndLeavesNoMatch()
        {
            CoreConfigurator c = Load(1);
            c.loop.input(TypePower.POWER_UP_SHUFFLE, null, new PVector2[0]);

            var package = (PackagePowerUpShuffle)c.loop.matches()[0];
            // At least one unit ends somewhere other than where its element started, and the
            // shuffled board has no ready match.
            Assert.Contains(package.units, u => !u.finishPos.Equals(u.gElementA.position));
            Assert.Empty(c.core.sSearchMatches.findMatches());
        }

        [Fact]
        public void ReachingTheGoalCompletesWithStarsAndFireworks()
        {
            // The target allows a limit of 2 with star thresholds of 10, 50 and 1000 points, and
            // needs 4 colour-1 jewels. The row-of-four swap collects all four at once.
            const string target = "{'type':'RECIPE','limitation':{'baseValue':2,'optional':false},'stars':[{'numberPoints':10},{'numberPoints':50},{'numberPoints':1000}]," +
                "'configuration':[{'type':'ELEMENT','component':{'color':1,'typeElement':'JEWEL'},'needToCollected':4}]}";
            CoreConfigurator c = Board(target, Four);
            Swap(c, A, B);
            c.loop.matches();

            // checkTarget first reports FIREWORK because one of the two moves is left, and
            // fireworks() turns that move into a single unit. Two stars means the score reached 50
            // but not 1000. Only after that does checkTarget report COMPLETE.
            Assert.Equal(LevelState.FIREWORK, c.loop.checkTarget());
            Assert.Equal(2, c.core.target.getStarsCount());
            Assert.Single(((Package)c.loop.fireworks()[0]).packageUnits);
            Assert.Equal(LevelState.COMPLETE, c.loop.checkTarget());
        }

        [Fact]
        public void RunningOutOfMovesFails()
        {
            // With a limit of 1 and 30 jewels needed, the only swap collects four, so the limit
            // runs out short of the goal.
            const string target = "{'type':'RECIPE','limitation':{'baseValue':1,'optional':false}," +
                "'configuration':[{'type':'ELEMENT','component':{'color':1,'typeElement':'JEWEL'},'needToCollected':30}]}";
            CoreConfigurator c = Board(target, Four);
            Swap(c, A, B);
            c.loop.matches();

            Assert.Equal(LevelState.FAIL, c.loop.checkTarget());
        }

        [Fact]
        public void BoardWithoutPossibleStepIsShuffled()
        {
            // On this 4x4 board of alternating colour pairs, possibleSteps finds nothing.
            CoreConfigurator c = Board(null, "1 2 1 2", "3 4 3 4", "2 1 2 1", "4 3 4 3");
            Assert.Empty(c.loop.possibleSteps());

            // shuffle() returns a non-empty result and leaves a board that has a possible step but
            // no ready match.
            Assert.NotEmpty(c.loop.shuffle());
            Assert.NotEmpty(c.loop.possibleSteps());
            Assert.Empty(c.core.sSearchMatches.findMatches());
        }
    }
}
