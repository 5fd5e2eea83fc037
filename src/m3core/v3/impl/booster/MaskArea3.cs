/*
 * Every pick goes through isFree and area. A box is free when its piece is not busy, or, with no
 * piece, when it has a floor with layers left that is not busy. area gathers the up-to-nine boxes
 * around a centre that lie on the field and are not hidden. takeArea marks the free ones busy and
 * returns them. The busy marks are the only state left on the field between calls, so repeated
 * picks on one field keep moving to fresh cells.
 */
using System;
using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.type;

namespace m3core.v3.impl.booster {
    /// <summary>
    /// Picks 3x3 areas for the area power-up. The pieces and floors of a picked area are marked
    /// busy, so the next area goes elsewhere.
    /// </summary>
    public class MaskArea3 {
        /// <summary>
        /// One unseeded generator per instance, so random picks differ from run to run.
        /// </summary>
        private readonly Random random = new Random();

        /// <summary>
        /// The area around the first listed box whose piece (or floor) is not busy yet.
        /// </summary>
        public List<IBox> findMaskWithPoints(List<IBox> boxes, IField field) {
            // Boxes are tried in list order, so the caller's order sets the priority.
            foreach (IBox box in boxes) {
                if (isFree(box)) {
                    return takeArea(box.position, field);
                }
            }
            // No free box: nothing is marked and the result is empty.
            return new List<IBox>();
        }

        public List<IBox> findMaskWithPoints(List<PVector2> points, IField field) {
            var boxes = new List<IBox>();
            foreach (PVector2 point in points) {
                // Points are turned into boxes in the same order, keeping the priority.
                boxes.Add(field.getBox(point));
            }
            return findMaskWithPoints(boxes, field);
        }

        /// <summary>
        /// Tries number random free points (at least one) and takes the area with most free cells.
        /// </summary>
        public List<IBox> findRandomMaskWithPoints(int number, List<PVector2> points, IField field) {
            // Only free points can be drawn; busy ones are never candidates.
            var free = points.FindAll(p => isFree(field.getBox(p)));
            if (free.Count == 0) {
                return new List<IBox>();
            }
            PVector2 best = null;
            int bestCount = -1;
            // Zero or negative number still gives one draw. Draws repeat freely, so one point can
            // be tried twice. With number 3 and free counts of 4, 7 and 7, the first 7 wins,
            // because the test below is strict.
            for (int n = 0; n < Math.Max(1, number); n++) {
                PVector2 point = free[random.Next(free.Count)];
                int count = countFree(point, field);
                if (count > bestCount) {
                    best = point;
                    bestCount = count;
                }
            }
            return takeArea(best, field);
        }

        private bool isFree(IBox box) {
            if (box.element != null) {
                return !box.element.busy;
            }
            // An empty cell with no floor, or with a floor of 0 layers, is never free.
            return box.substrate != null && box.substrate.numberLayer > 0 && !box.substrate.busy;
        }

        private int countFree(PVector2 center, IField field) {
            int count = 0;
            foreach (IBox box in area(center, field)) {
                if (isFree(box)) {
                    count++;
                }
            }
            return count;
        }

        private List<IBox> area(PVector2 center, IField field) {
            var result = new List<IBox>();
            // At corner (0,0), off-field boxes come back null and are skipped, leaving 4 boxes.
            for (int i = center.i - 1; i <= center.i + 1; i++) {
                for (int j = center.j - 1; j <= center.j + 1; j++) {
                    IBox box = field.getBox(new PVector2(i, j));
                    if (box != null && field.getTile(box).typeTile != TypeTile.HIDE) {
                        result.Add(box);
                    }
                }
            }
            return result;
        }

        private List<IBox> takeArea(PVector2 center, IField field) {
            var result = new List<IBox>();
            foreach (IBox box in area(center, field)) {
                // Boxes already busy are left out, so an overlapping area returns only newly
                // claimed cells.
                if (!isFree(box)) {
                    continue;
                }
                // Marks the piece when there is one, otherwise the floor, the same thing isFree
                // checks, so a returned box is never free again.
                if (box.element != null) {
                    box.element.busy = true;
                } else {
                    box.substrate.busy = true;
                }
                result.Add(box);
            }
            return result;
        }
    }
}
