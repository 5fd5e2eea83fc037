namespace m3core.v3.cmp {
/// <summary>
/// Grid position: i is the row, j the column. A reference type compared by value with Equals.
/// </summary>
public class PVector2 {
    public PVector2() {
    }

    public PVector2(int i, int j) {
        this.i = i;
        this.j = j;
    }

    public PVector2(PVector2 position) {
        i = position.i;
        j = position.j;
    }

    public int i { get; set; }

    public int j { get; set; }

    public void setValue(int i, int j) {
        this.i = i;
        this.j = j;
    }

    public void setValue(PVector2 position) {
        setValue(position.i, position.j);
    }

    public PVector2 Clone() {
        return new PVector2(i, j);
    }

    public override bool Equals(object obj) {
        var other = obj as PVector2;
        return other != null && other.i == i && other.j == j;
    }

    public override int GetHashCode() {
        return i * 397 ^ j;
    }

    public static PVector2 operator -(PVector2 a, PVector2 b) {
        return new PVector2(a.i - b.i, a.j - b.j);
    }
}
}
