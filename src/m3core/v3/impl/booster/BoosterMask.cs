using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.impl.tile;
using m3core.v3.type;

namespace m3core.v3.impl.booster {
    /// <summary>
    /// Booster whose area is a mask of linked cells read from the global config. The mask centre
    /// ((size-1)/2) is laid on the booster's cell and the blast spreads along the links; a piece
    /// that stops boosters is hit but passes nothing on.
    /// </summary>
    public class BoosterMask : APower, IBooster {
        public TypeField typeField { get; set; }
        public PVector2 size { get; set; }
        public BTile[,] mask { get; private set; }

        TypeBalancePower IBooster.typeBalance { get { return typeBalance; } }
        TypePower IBooster.typePower { get { return typePower; } }
        bool IBooster.removeImpact { get { return impactRemove; } }

        /// <summary>
        /// Needs size; makes an unlinked mask of that size.
        /// </summary>
        public override void init() {
            mask = new BTile[size.i, size.j];
            for (int i = 0; i < size.i; i++) {
                for (int j = 0; j < size.j; j++) {
                    mask[i, j] = new BTile(new PVector2(i, j));
                }
            }
        }

        public BTile getTile(int i, int j) {
            if (i < 0 || j < 0 || i >= size.i || j >= size.j) {
                return null;
            }
            return mask[i, j];
        }

        public override List<PVector2> selected(ITarget target, IField field, params PVector2[] positions) {
            var result = new List<PVector2>();
            foreach (IBox box in activation(target, field, positions)) {
                result.Add(box.position.Clone());
            }
            return result;
        }

        /// <summary>
        /// Boxes hit around positions[0], each holding a piece or a floor, with the mask cell's
        /// number written on the piece (or floor) as its wave. Busy pieces other than the booster
        /// itself (bombs waiting for their own blast, boosters already caught) are passed over.
        /// </summary>
        public override List<IBox> activation(ITarget target, IField field, params PVector2[] positions) {
            var result = new List<IBox>();
            PVector2 center = positions[0];
            BTile start = mask[(size.i - 1) / 2, (size.j - 1) / 2];
            var visited = new HashSet<BTile>();
            var queue = new Queue<BTile>();
            visited.Add(start);
            queue.Enqueue(start);
            while (queue.Count > 0) {
                BTile bTile = queue.Dequeue();
                var pos = new PVector2(center.i + bTile.pos.i - start.pos.i, center.j + bTile.pos.j - start.pos.j);
                IBox box = field.getBox(pos);
                if (box == null) {
                    continue;
                }
                bool spread = true;
                if (field.getTile(pos).typeTile != TypeTile.HIDE) {
                    if (box.element != null && box.element.busy && bTile != start) {
                        spread = !box.element.property.stopsBooster;
                    } else if (box.element != null) {
                        box.element.number = bTile.number;
                        result.Add(box);
                        spread = bTile == start || !box.element.property.stopsBooster;
                    } else if (box.substrate != null && box.substrate.numberLayer > 0) {
                        box.substrate.number = bTile.number;
                        result.Add(box);
                    }
                }
                if (!spread) {
                    continue;
                }
                foreach (ITileLink<BTile> link in bTile.links) {
                    if (visited.Add(link.tile)) {
                        queue.Enqueue(link.tile);
                    }
                }
            }
            return result;
        }
    }
}
