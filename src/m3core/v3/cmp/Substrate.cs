namespace m3core.v3.cmp {
/// <summary>
/// Floor under a cell. numberLayer is how many hits it still needs; number is the wave index an
/// area power-up gives it.
/// </summary>
public class Substrate {
    public int number { get; set; }

    public int numberLayer { get; set; }

    public bool busy { get; set; }
}
}
