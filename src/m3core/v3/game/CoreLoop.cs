using System;
using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.game.api;
using m3core.v3.impl;
using m3core.v3.type;

namespace m3core.v3.game {
/// <summary>
/// The steps the game runs on the core, in the order fill, matches, target check, then either
/// packages and fill again, or possible steps (shuffle when there are none) and player input.
/// Once the target is reached: boosters, fireworks, boosters again, finish.
/// </summary>
public class CoreLoop {
    private const int SHUFFLE_ATTEMPTS = 3;

    private readonly CoreLogic core;
    private readonly LevelDescription levelDescription;
    private readonly Random random;
    private bool shuffleFailed;

    public CoreLoop(CoreLogic core, LevelDescription levelDescription, Random random) {
        this.core = core;
        this.levelDescription = levelDescription;
        this.random = random;
    }

    public LevelDescription getLevelDescription() {
        return levelDescription;
    }

    /// <summary>
    /// Lets the pieces fall and spawns new ones; one instruction per piece that moved or appeared.
    /// </summary>
    public List<TrafficInstruction> fill() {
        return core.sFillField.fill();
    }

    /// <summary>
    /// A swap (power NONE) or a power-up. A swap of two neighbouring pieces the player can move,
    /// whose ids are those given, is CORRECT and costs a move when it makes a match or a booster
    /// combo, and INCORRECT (undone, no move) otherwise; bad input is ERROR. Power-ups cost no move.
    /// </summary>
    public TypeInputResult input(TypePower power, int[] ids, PVector2[] coords) {
        if (power != TypePower.NONE) {
            IPowerUp powerUp = core.powerUpManager.findPowerUp(power);
            return powerUp == null ? TypeInputResult.ERROR : powerUp.input(coords);
        }
        if (coords == null || coords.Length != 2) {
            return TypeInputResult.ERROR;
        }
        IBox boxA = core.field.getBox(coords[0]);
        IBox boxB = core.field.getBox(coords[1]);
        if (!core.sSearchMatches.isSwappable(boxA) || !core.sSearchMatches.isSwappable(boxB)) {
            return TypeInputResult.ERROR;
        }
        if (ids != null && (ids.Length != 2 || boxA.element.id != ids[0] || boxB.element.id != ids[1])) {
            return TypeInputResult.ERROR;
        }
        ITileLink<ITile> link = core.field.getTile(boxA).findLinkByTile(core.field.getTile(boxB));
        if (link == null || (int)link.direction > (int)Direction.DIR_3) {
            return TypeInputResult.ERROR;
        }

        core.beginNewRemoveIteration();
        TypePower combo = core.sConnectorDesigns.findComboBooster(boxA.element.power, boxB.element.power);
        swap(boxA, boxB);
        if (combo != TypePower.NONE) {
            core.sDeletionMatches.managerBuildBoosterCombo(boxA, boxB);
            core.resetMarks();
        } else if (core.sSearchMatches.findMatches().Count == 0) {
            swap(boxA, boxB);
            return TypeInputResult.INCORRECT;
        } else {
            core.addPointMatch(coords[0]);
            core.addPointMatch(coords[1]);
        }
        core.target.decLimitation();
        return TypeInputResult.CORRECT;
    }

    /// <summary>
    /// The packages of the next pass: queued combo or power-up packages, else bombs due for their
    /// second blast, else the matches on the field. Empty when nothing happens.
    /// </summary>
    public List<IPackage> matches() {
        if (core.sDeletionMatches.cacheActionPackage == null || core.sDeletionMatches.cacheActionPackage.Count == 0) {
            core.sDeletionMatches.shapeContainers = core.sSearchMatches.findMatches();
        }
        List<IPackage> result = core.sDeletionMatches.activation() ?? new List<IPackage>();
        scoreCreatedBoosters(result);
        core.resetMarks();
        return result;
    }

    /// <summary>
    /// After the target is reached: a pending pass first, else every booster left on the field
    /// fires.
    /// </summary>
    public List<IPackage> boosters() {
        List<IPackage> result = matches();
        if (result.Count > 0) {
            return result;
        }
        foreach (IBox box in core.field.boxes) {
            if (box.element != null && box.element.power != TypePower.NONE) {
                box.element.active = true;
            }
        }
        result = core.sDeletionMatches.activationActiveBoosters();
        core.resetMarks();
        return result;
    }

    /// <summary>
    /// Turns each move left into a line booster on a random plain jewel, scoring
    /// scoreFireworkBooster for each. Empty when no move is left.
    /// </summary>
    public List<IPackage> fireworks() {
        var result = new List<IPackage>();
        var jewels = new List<IElement>();
        foreach (IBox box in core.field.boxes) {
            IElement element = box.element;
            if (element != null && element.power == TypePower.NONE && element.properties.Count == 1 && element.property.typeElement == TypeElement.JEWEL) {
                jewels.Add(element);
            }
        }
        if (core.target.limitation.currentValue <= 0 || jewels.Count == 0) {
            return result;
        }
        Package package = new Package();
        package.typePackage = TypeActionPackage.FIREWORKS;
        package.packageState = PackageState.ACTIVE;
        while (jewels.Count > 0 && core.target.decLimitation()) {
            IElement element = jewels[random.Next(jewels.Count)];
            jewels.Remove(element);
            ActionUnit unit = new ActionUnit();
            unit.parent = package;
            unit.typeModified = TypeModified.UPDATE_POWER;
            unit.color = GElement.convertToGObject(element).color;
            unit.lastState = GElement.convertToGObject(element);
            element.power = random.Next(2) == 0 ? TypePower.BOOSTER_LINE_HOR : TypePower.BOOSTER_LINE_VER;
            unit.element = GElement.convertToGObject(element);
            unit.numberPoints = core.sConnectorDesigns.scoreFireworkBooster;
            package.packageUnits.Add(unit);
        }
        core.target.limitation.currentValue = 0;
        core.target.incValue(TypeTrSetting.USER_SCORE, package.score);
        result.Add(package);
        return result;
    }

    public List<StepMatch> possibleSteps() {
        return core.sSearchMatches.findPossibleSteps();
    }

    /// <summary>
    /// Shuffles the field; the moved pieces at their new cells, or null when no arrangement has a
    /// move, after which the target check reports NO_MORE_MOVES.
    /// </summary>
    public List<GElement> shuffle() {
        List<ShuffleUnit> units = core.sShufflingField.shuffleFieldWithInfo(SHUFFLE_ATTEMPTS);
        if (units == null) {
            shuffleFailed = true;
            return null;
        }
        var result = new List<GElement>();
        foreach (ShuffleUnit unit in units) {
            result.Add(GElement.convertToGObject(core.field.getBox(unit.finishPos).element));
        }
        return result;
    }

    /// <summary>
    /// COMPLETE when the goals are met (FIREWORK while moves are left to turn into boosters),
    /// NO_MORE_MOVES when the field could not be shuffled, FAIL when the moves ran out, NO_STATE
    /// while playing.
    /// </summary>
    public LevelState checkTarget() {
        core.target.checkTarget();
        core.target.checkStars();
        if (core.target.complete) {
            return core.target.limitation.currentValue > 0 ? LevelState.FIREWORK : LevelState.COMPLETE;
        }
        if (shuffleFailed) {
            return LevelState.NO_MORE_MOVES;
        }
        if (core.target.limitation.currentValue <= 0) {
            return LevelState.FAIL;
        }
        return LevelState.NO_STATE;
    }

    public GTile[,] getTiles() {
        var result = new GTile[core.field.size.i, core.field.size.j];
        for (int i = 0; i < core.field.size.i; i++) {
            for (int j = 0; j < core.field.size.j; j++) {
                result[i, j] = GTile.convertToGObject(core.field.getTile(new PVector2(i, j)));
            }
        }
        return result;
    }

    private void swap(IBox boxA, IBox boxB) {
        IElement element = boxA.element;
        boxA.element = boxB.element;
        boxB.element = element;
    }

    /// <summary>
    /// A booster made by a match scores its creation points on the target and on its package.
    /// </summary>
    private void scoreCreatedBoosters(List<IPackage> packages) {
        foreach (IElement element in core.sCreateElements.cache) {
            int points = core.sConnectorDesigns.findPointsPreBooster(element.power);
            core.target.incValue(TypeTrSetting.USER_SCORE, points);
            foreach (IPackage item in packages) {
                Package package = item as Package;
                ActionUnit unit = package == null ? null : package.packageUnits.Find(u => u.typeModified == TypeModified.CREATE && u.element.id == element.id);
                if (unit != null) {
                    unit.numberPoints = points;
                    package.numberPoints += points;
                }
            }
        }
        core.sCreateElements.cache.Clear();
    }
}
}
