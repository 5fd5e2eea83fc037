using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.type;

namespace m3core.v3.impl.booster {
    /// <summary>
    /// Swaps the pieces of two cells, whatever they are next to.
    /// </summary>
    public class BoosterSwap : APower {
        public BoosterSwap() {
            init();
        }

        public override void init() {
            typePower = TypePower.POWER_UP_SWAP;
        }

        public override List<PVector2> selected(ITarget target, IField field, params PVector2[] positions) {
            return new List<PVector2>(positions);
        }

        /// <summary>
        /// Returns the two boxes in the order of positions, each now holding the other's piece.
        /// </summary>
        public override List<IBox> activation(ITarget target, IField field, params PVector2[] positions) {
            IBox boxA = field.getBox(positions[0]);
            IBox boxB = field.getBox(positions[1]);
            IElement element = boxA.element;
            boxA.element = boxB.element;
            boxB.element = element;
            return new List<IBox> { boxA, boxB };
        }
    }
}
