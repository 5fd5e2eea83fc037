using System;
using m3core.v3.service;
using m3core.v3.type;

namespace m3core.v3.cmp {
/// <summary>
/// One goal of a target: how much is needed and how much was collected.
/// </summary>
public class TrSetting {
    public TypeTrSetting type { get; set; }

    public TrComponent component { get; set; }

    public int needToCollected { get; set; }

    public int collected { get; set; }

    public bool optional { get; set; }

    public bool complete {
        get { return collected >= needToCollected; }
    }

    public int leftOfCollected {
        get { return needToCollected - collected; }
    }

    public void reset() {
        collected = 0;
    }

    /// <summary>
    /// The weight scaled by the collected share, capped at the full weight.
    /// </summary>
    public double calculateProgress(double weight) {
        if (needToCollected <= 0) {
            return weight;
        }
        return weight * Math.Min(1.0, (double)collected / needToCollected);
    }

    /// <summary>
    /// The type must match; the colour (a core colour, turned into the view colour the goal is
    /// written with) only when the goal names one.
    /// </summary>
    public bool isValidElement(int color, TypeElement typeElement) {
        if (component == null || component.typeElement != typeElement) {
            return false;
        }
        return component.color == 0 || component.color == PaletteConfig.convertColorWithIndent(color);
    }

    public TrSetting Clone() {
        var setting = new TrSetting();
        setting.type = type;
        setting.needToCollected = needToCollected;
        setting.collected = collected;
        setting.optional = optional;
        if (component != null) {
            setting.component = new TrComponent();
            setting.component.color = component.color;
            setting.component.typeElement = component.typeElement;
        }
        return setting;
    }
}
}
