using m3core.v3.api;

namespace m3core.v3.impl {
	/// <summary>
	/// A found match: its boxes (for L and T the corner first) and its shape.
	/// </summary>
	public class MShapeContainer {
		public IBox[] elements;
		public MShapeMask mask;
	}
}
