/*
 * Shape of a found match, held by MShapeContainer as its mask.
 */
using m3core.v3.type;

namespace m3core.v3.impl {
	public class MShapeMask {
		public TypeMatchMask type;
	}
}
