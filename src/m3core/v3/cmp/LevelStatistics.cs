/*
 * Records how a level goes step by step and summarizes it when the level ends. The constructor
 * creates one history list per recipe component of the target. Each setStatisticsByStep call
 * appends the target's progress and every component's collected count. Once no steps remain or the
 * target is complete, the same call fills in the final results. The final check compares the
 * recorded progress with given reference points to set isLevelSid.
 */
using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.impl;
using m3core.v3.type;

namespace m3core.v3.cmp {
public class LevelStatistics {
    private const int STEP_ROUND = 3;
    private const double PERCENT_ROUND = 0.1;
    private const int POINT_COUNT = 3;
    /// <summary>
    /// Keys are component colors for RECIPE targets, and a running counter 0, 1, 2 over GRAB-type
    /// components for RECIPE_SPECIAL targets; setStatisticsByStep must walk the configuration the
    /// same way so each count lands in the right list.
    /// </summary>
    private Dictionary<int, List<int>> targetsDynamicList;

    public LevelStatistics(ITarget target) {
        var color = 0;
        dynamicLevel = new List<double>();
        targetsDynamicList = new Dictionary<int, List<int>>();
        foreach (var tr in target.configuration) {
            switch (target.type) {
                case TypeTarget.RECIPE:
                    if (tr.component != null) {
                        color = tr.component.color;
                        // Dictionary.Add throws on a duplicate key, so the constructor fails when
                        // two RECIPE components share a color.
                        targetsDynamicList.Add(color, new List<int>());
                    }

                    break;
                case TypeTarget.RECIPE_SPECIAL:
                    if (tr.component != null && isRecepiComponent(tr.component.typeElement)) {
                        targetsDynamicList.Add(color, new List<int>());
                        color++;
                    }

                    break;
            }
        }
    }

    public List<double> dynamicLevel { get; private set; }

    public bool isWin { get; set; }

    public double totalScore { get; private set; }

    public int starsCount { get; private set; }
    public int stepsCount { get; private set; }

    public double totalPercent { get; private set; }

    public TypeSid typeSid { get; private set; }

    public bool isLevelSid { get; private set; }

    public void setStatisticsByStep(Target target, PointDynamic[] points) {
        dynamicLevel.Add(target.calculateProgress());
        var color = 0;
        List<int> list;
        foreach (var trigger in target.configuration) {
            switch (target.type) {
                case TypeTarget.RECIPE:
                    if (trigger.component != null) {
                        color = trigger.component.color;
                        // A key absent from the dictionary leaves list null and the Add throws, so
                        // the target's configuration must match what the constructor saw.
                        targetsDynamicList.TryGetValue(color, out list);
                        list.Add(trigger.collected);
                    }

                    break;
                case TypeTarget.RECIPE_SPECIAL:
                    if (trigger.component != null && isRecepiComponent(trigger.component.typeElement)) {
                        targetsDynamicList.TryGetValue(color, out list);
                        list.Add(trigger.collected);
                        color++;
                    }

                    break;
            }
        }

        // Final values are written on the step where the remaining count reaches zero or the
        // target completes, and any later call rewrites them.
        if (target.limitation.currentValue <= 0 || target.complete) {
            isWin = target.complete;
            totalScore = target.userScore.collected;
            starsCount = getStarsCount(target);
            // Steps used: a base of 20, an extra of 5 and 3 remaining give 22.
            stepsCount = target.limitation.baseValue + target.limitation.extraValue - target.limitation.currentValue;
            totalPercent = target.calculateProgress();
            // Must follow the stepsCount assignment, because getTypeSidByPoints reads it.
            typeSid = getTypeSidByPoints(target);
            isLevelSid = checkPoints(points);
        }
    }

    private bool isRecepiComponent(TypeElement type) {
        switch (type) {
            case TypeElement.GRAB:
            case TypeElement.GRAB_1:
            case TypeElement.GRAB_2:
            case TypeElement.GRAB_3:
                return true;
        }

        return false;
    }


    /// <summary>
    /// A completed level that used more steps than the base limit is B, for example 22 steps
    /// against a base of 20; an incomplete level is C; any other completed level is A.
    /// </summary>
    private TypeSid getTypeSidByPoints(Target target) {
        if (target.complete && target.limitation.baseValue < stepsCount) return TypeSid.B;
        if (!target.complete) return TypeSid.C;
        return TypeSid.A;
    }

    private int getStarsCount(Target target) {
        var count = 0;
        foreach (var star in target.stars) {
            if (star.complet) {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// True when at least three of the points match the recorded history.
    /// </summary>
    private bool checkPoints(PointDynamic[] points) {
        var counter = 0;
        for (var i = 0; i < points.Length; i++) {
            var v = checkPoint(points[i]);
            if (v) {
                counter++;
            }
        }

        return counter >= POINT_COUNT;
    }

    private bool checkPoint(PointDynamic point) {
        // The window is numberStep plus or minus three, clamped to the recorded range: numberStep
        // 5 with 7 records checks indices 2 to 6. When numberStep lies past the history, or
        // nothing is recorded, begin exceeds end and the point fails.
        var begin = point.numberStep - STEP_ROUND >= 0 ? point.numberStep - STEP_ROUND : 0;
        var end = point.numberStep + STEP_ROUND <= dynamicLevel.Count - 1
            ? point.numberStep + STEP_ROUND
            : dynamicLevel.Count - 1;
        for (var i = begin; i <= end; i++) {
            var percent = dynamicLevel[i];
            // Accepts a progress within 0.1 of the target, with the upper end widened by 0.0001 so
            // a value right at target + 0.1 still passes: a target of 0.5 accepts 0.4 up to just
            // above 0.6.
            if (percent >= point.percentTarget - PERCENT_ROUND && percent < point.percentTarget + PERCENT_ROUND + 0.0001) {
                return true;
            }
        }

        return false;
    }

    public override string ToString() {
        var s = "LevelStatistics: ";
        s += " isWin = " + isWin + " ";
        s += " starsCount = " + starsCount + " ";
        s += " steps = " + stepsCount + " ";
        s += " score = " + totalScore + " \n";
        for (var i = 0; i < dynamicLevel.Count; i++) {
            var value = dynamicLevel[i];
            s += "  step = " + i + " percent = " + value + " \n";
        }

        s += "\n";
        foreach (var kv in targetsDynamicList) {
            var list = kv.Value;
            s += "target " + kv.Key + " : \n";
            for (var i = 0; i < list.Count; i++) {
                s += i + ": count = " + list[i] + " \n";
            }
        }

        return s;
    }
    
}
}
