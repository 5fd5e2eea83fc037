using m3core.v3.type;

namespace m3core.v3.impl {
	/// <summary>
	/// A random seed a level can be played with, and its grade.
	/// </summary>
	public class SeedConfig {
		public int id { get; set; }
		public TypeSid typeSID { get; set; }
	}
}
