using System;

namespace m3core.v3.cmp {
/// <summary>
/// The move limit: baseValue moves at the start, extraValue added by each purchase of extra moves,
/// currentValue left now.
/// </summary>
public class TrLimitation {
    public int baseValue { get; set; }

    public int extraValue { get; set; }

    public int currentValue { get; set; }

    public bool optional { get; set; }

    public void reset() {
        currentValue = baseValue;
    }

    /// <summary>
    /// Takes one move; false when none was left.
    /// </summary>
    public bool decValue() {
        if (currentValue <= 0) {
            return false;
        }
        currentValue--;
        return true;
    }

    /// <summary>
    /// True once the player has used at least one move.
    /// </summary>
    public bool isTakeStep() {
        return currentValue < baseValue;
    }

    /// <summary>
    /// The weight scaled by the share of base moves used; 0 when optional.
    /// </summary>
    public double calculateProgress(double weight) {
        if (optional || baseValue <= 0) {
            return 0;
        }
        return weight * Math.Min(1.0, (double)(baseValue - currentValue) / baseValue);
    }

    public TrLimitation Clone() {
        var limitation = new TrLimitation();
        limitation.baseValue = baseValue;
        limitation.extraValue = extraValue;
        limitation.currentValue = currentValue;
        limitation.optional = optional;
        return limitation;
    }
}
}
