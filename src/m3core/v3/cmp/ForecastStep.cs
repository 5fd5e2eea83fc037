/*
 * One predicted move in a forecast tree: the move's two positions, its direction, a field memento
 * and the possible next steps.
 */
using m3core.v3.impl;
using m3core.v3.type;

namespace m3core.v3.cmp {
public class ForecastStep {
    public float realProgress;
    public float factualProgress;

    public PVector2 posA;
    public PVector2 posB;

    public Direction dir;

    public MementoField memento;
    public ForecastStep[] nextForecastSteps;

    public ForecastStep() {
    }

    public ForecastStep(StepMatch stepMatch, Field field) {
        convertStepMatch(stepMatch, field);
    }

    /// <summary>
    /// posA is a copy of the acting element's box position, and posB is the position one step from
    /// it in dir, as given by the field.
    /// </summary>
    public void convertStepMatch(StepMatch stepMatch, Field field) {
        dir = stepMatch.actionDirection;

        posA = new PVector2(stepMatch.actionElements.parent.position);
        posB = field.getPositionByDirectionRect(dir, posA);
    }
}
}
