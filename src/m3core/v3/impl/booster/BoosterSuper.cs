using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.service;
using m3core.v3.type;

namespace m3core.v3.impl.booster {
    /// <summary>
    /// Colour bomb. positions[0] is the super booster, positions[1], if given, the piece it was
    /// swapped with; the combo table decides what it does with that piece.
    /// </summary>
    public class BoosterSuper : APower {
        public ServiceConnectorDesigns sConnectorDesigns { get; set; }

        public BoosterSuper() {
            init();
        }

        public override void init() {
            typePower = TypePower.BOOSTER_SUPER;
        }

        public override List<PVector2> selected(ITarget target, IField field, params PVector2[] positions) {
            var result = new List<PVector2>();
            foreach (IBox box in findBoxes(field, positions)) {
                result.Add(box.position.Clone());
            }
            return result;
        }

        /// <summary>
        /// The super booster's box first, then: with a plain piece (or alone, taking the commonest
        /// colour) every piece of that colour; with a line or bomb every piece of its colour turned
        /// into that booster and marked active; with another super booster every piece.
        /// </summary>
        public override List<IBox> activation(ITarget target, IField field, params PVector2[] positions) {
            List<IBox> result = findBoxes(field, positions);
            IElement other = positions.Length > 1 ? field.getBox(positions[1]).element : null;
            TypePower combo = other == null ? TypePower.BOOSTER_SUPER : sConnectorDesigns.findComboBooster(TypePower.BOOSTER_SUPER, other.power);
            if (combo == TypePower.COMBO_SUPER_LINES || combo == TypePower.COMBO_SUPER_BOMB) {
                foreach (IBox box in result) {
                    if (box.element != other && box.element.power == TypePower.NONE) {
                        box.element.power = other.power;
                        box.element.active = true;
                    }
                }
            }
            return result;
        }

        private List<IBox> findBoxes(IField field, PVector2[] positions) {
            IBox superBox = field.getBox(positions[0]);
            IElement other = positions.Length > 1 ? field.getBox(positions[1]).element : null;
            bool all = other != null && other.power == TypePower.BOOSTER_SUPER;
            int color = other != null ? other.color : findCommonColor(field);

            var result = new List<IBox> { superBox };
            for (int i = 0; i < field.size.i; i++) {
                for (int j = 0; j < field.size.j; j++) {
                    IBox box = field.boxes[i, j];
                    IElement element = box.element;
                    if (box == superBox || element == null || element.remove || element.busy || element.properties.First.Value.typeElement != TypeElement.JEWEL) {
                        continue;
                    }
                    if (all || element.color == color) {
                        result.Add(box);
                    }
                }
            }
            return result;
        }

        private int findCommonColor(IField field) {
            var counts = new Dictionary<int, int>();
            int best = 0;
            int bestCount = 0;
            foreach (IBox box in field.boxes) {
                if (box.element == null || box.element.color <= 0 || box.element.power != TypePower.NONE) {
                    continue;
                }
                int count;
                counts.TryGetValue(box.element.color, out count);
                counts[box.element.color] = ++count;
                if (count > bestCount) {
                    best = box.element.color;
                    bestCount = count;
                }
            }
            return best;
        }
    }
}
