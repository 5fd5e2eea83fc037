namespace m3core.v3.service
{
	/// <summary>
	/// Maps core colours (1 to the level's colour count; 0 is colourless) to the view colours the
	/// level uses, and back. With no palette set, or for a colour beyond it, the colour is kept.
	/// </summary>
	public static class PaletteConfig
	{
		public static int[] colors { get; set; }

		public static int convertColorWithIndent (int color)
		{
			if (colors == null || color <= 0 || color > colors.Length) {
				return color;
			}
			return colors [color - 1];
		}

		public static int covertColorWithoutIndent (int color)
		{
			if (colors == null) {
				return color;
			}
			int idx = System.Array.IndexOf (colors, color);
			return idx < 0 ? color : idx + 1;
		}
	}
}
