namespace m3core.v3.cmp {
/// <summary>
/// Score a star needs. As in Target.getStarsCount(int), the score must be above the border.
/// </summary>
public class StarBorder {
    public int numberPoints { get; set; }

    public bool complet { get; set; }

    public void checkStart(int score) {
        if (numberPoints < score) {
            complet = true;
        }
    }

    public void reset() {
        complet = false;
    }

    public StarBorder Clone() {
        var star = new StarBorder();
        star.numberPoints = numberPoints;
        return star;
    }
}
}
