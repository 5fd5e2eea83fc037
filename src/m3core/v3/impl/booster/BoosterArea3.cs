/*
 * Implements a power-up that marks up to three areas of boxes, chosen through MaskArea3, and
 * returns every box in them. One scan of the field sorts the usable boxes by priority: blockers,
 * then boosters, then boxes that serve the goal (recipe elements, floor layers, or positions below
 * grab elements for RECIPE_SPECIAL). Any removable position can still be used by a final random
 * pass. Each stage draws on a shared budget of three areas, and every box added is tagged with the
 * index of its area.
 */
using System;
using System.Collections.Generic;

using m3core.v3.api;
using m3core.v3.type;
using m3core.v3.cmp;

namespace m3core.v3.impl.booster {
    public class BoosterArea3 : APower {
        /// <summary>
        /// Sets the area budget per activation and also the loop bound in each stage.
        /// </summary>
        private const int DEF_NUM_RECK = 3;
        MaskArea3 mask;
        public BoosterArea3(){
            init();
        }

        public override void init(){
            typePower = TypePower.POWER_UP_AREA_3;
            mask = new MaskArea3();
        }

		public override List<PVector2> selected (ITarget target, IField field, params PVector2[] positions) {
            return null;
        }

		public override List<IBox> activation (ITarget target, IField field, params PVector2[] positions) {
            List<IBox> result = new List<IBox>();
            List<IBox> blockerBoxes = new List<IBox>();
            List<IBox> boosterBoxes = new List<IBox>();
            List<PVector2> grapPoints = new List<PVector2>();
            List<IBox> boxRecipes = new List<IBox>();
            List<PVector2> boxesWithRemove = new List<PVector2>();
            
            for (int i = 0; i < field.size.i; i++){
                for (int j = 0; j < field.size.j; j++){
                    IBox box = field.boxes[i, j];
                    if (isValidElementLite(box)){
                        // Grab positions are gathered before the remove check, so even a grab
                        // element that cannot be removed contributes the positions below it.
                        if (target.type == TypeTarget.RECIPE_SPECIAL && isGrabElement(box.element)){
                            findPositionUnderGrabElement(field, box.position, grapPoints);
                        }

                        if (!box.element.property.remove) {
                            continue;
                        }

                        // Every removable element is kept as a fallback position, whether or not
                        // it also falls into one of the priority lists below.
                        boxesWithRemove.Add(box.position);
                        // The else-if chain puts each box into at most one priority list, in this
                        // order.
                        if (isBlocker(box.element)){
                            blockerBoxes.Add(box);
                        }else if (isBooster(box.element)){
                            boosterBoxes.Add(box);
                        }else if (target.type == TypeTarget.RECIPE && isElementRecipe(target, box.element)){
                            boxRecipes.Add(box);
                        }else if (target.type == TypeTarget.CLEAR_FLOOR && isElementWithFloor(box)){
                            boxRecipes.Add(box);
                        }
                    }else if (isValidSubstrate(box) && target.type == TypeTarget.CLEAR_FLOOR && isBoxWithFloor(box)){
                        boxRecipes.Add(box);
                    }
                }
            }

            // Each stage receives the remaining budget and returns what it did not use, so earlier
            // stages take precedence.
            int numReck = DEF_NUM_RECK;
            numReck = findAreaWithElements(numReck, blockerBoxes, result, field);
            numReck = findAreaWithElements(numReck, boosterBoxes, result, field);
            if (target.type == TypeTarget.RECIPE_SPECIAL){
                numReck = findAreaWithPoints(false, numReck, grapPoints, result, field);
            } else {
                numReck = findAreaWithElements(numReck, boxRecipes, result, field);
            }
            
            // The last pass chooses at random from the removable positions; whatever budget it
            // leaves is discarded.
            findAreaWithPoints(true, numReck, boxesWithRemove, result, field);
            
            blockerBoxes = null; boosterBoxes = null; grapPoints = null; boxRecipes = null;
            return result;
        }
        /// <summary>
        /// A stage stops once the budget reaches 0 or no free element is left at the given points.
        /// The random variant passes half the point count, using integer division, to the mask
        /// search.
        /// </summary>
        private int findAreaWithPoints(bool random, int numberRect, List<PVector2> points, List<IBox> result, IField field){
            if (numberRect == 0 || points.Count == 0){
                return numberRect;
            }

            for (int i = 0; i < DEF_NUM_RECK; i++){
                if (numberRect > 0 && countNumberUnBusy(points, field) > 0){
                    if (random){
                        addRect(numberRect, mask.findRandomMaskWithPoints(points.Count / 2, points, field), result);                    
                    }else {
                        addRect(numberRect, mask.findMaskWithPoints(points, field), result);                    
                    }
                    numberRect--;
                }else { break; }
            }
            return numberRect;
        }
        
        
        private int findAreaWithElements(int numberRect, List<IBox> elements, List<IBox> result, IField field){
            if (numberRect == 0 || elements.Count == 0){
                return numberRect;
            }

            for (int i = 0; i < DEF_NUM_RECK; i++){
                if (numberRect > 0 && countNumberUnBusy(elements) > 0){
                    addRect(numberRect, mask.findMaskWithPoints(elements, field), result);
                    numberRect--;
                }else { break; }
            }
            return numberRect;
        }
        /// <summary>
        /// The area index is 3 minus the remaining budget, so the first area is 0, the second 1 and
        /// the third 2. The index goes on the element, or on the substrate if there is no element;
        /// a box with neither is still added.
        /// </summary>
        private void addRect(int numberRect, List<IBox> area, List<IBox> result){
            int number = Math.Abs(DEF_NUM_RECK - numberRect);
            for (int i = 0; i < area.Count; i++){
                if (area[i].element != null){
                    area[i].element.number = number;
                }else if (area[i].substrate != null){
                    area[i].substrate.number = number;
                }
                result.Add(area[i]);
            }
        }
        /// <summary>
        /// Counts points whose box holds an element that is not busy; getBox is expected to return
        /// a box for each point.
        /// </summary>
        private int countNumberUnBusy(List<PVector2> points, IField field){
            int result = 0;
            for (int i = 0; i < points.Count; i++){
                IBox b = field.getBox(points[i]);
                if (b.element != null && !b.element.busy){
                    result++;
                }
            }
            return result;
        }

        /// <summary>
        /// An element that is busy does not end the check: the box still counts if its substrate
        /// exists and is free.
        /// </summary>
        private int countNumberUnBusy(List<IBox> elements){
            int result = 0;
            for (int i = 0; i < elements.Count; i++){
                if (elements[i].element != null && !elements[i].element.busy){
                    result++;
                }else if (elements[i].substrate != null && !elements[i].substrate.busy){
                    result++;
                }
            }
            return result;
        }
        /// <summary>
        /// Rejects empty boxes and elements in any transient state: busy, being created, active,
        /// being removed or hit.
        /// </summary>
        private bool isValidElementLite(IBox box){
            if (box.element == null) {
                return false;
            }

            IElement element = box.element;
            if (element.busy || element.create || element.active || element.remove || element.removeImpact) {
                return false;
            }

            return true;
        }
        private bool isValidSubstrate(IBox box){
            if (box.element != null){
                return false;
            }

            if (box.substrate == null){
                return false;
            }
            return box.substrate.numberLayer > 0;
        }

        private bool isGrabElement(IElement element){
            return element.property.grab;
        }
        /// <summary>
        /// Stone, locked, freeze and plague elements count as blockers.
        /// </summary>
        private bool isBlocker(IElement element){
            switch (element.property.typeElement) {
                case TypeElement.STONE:
                case TypeElement.LOCKED:
                case TypeElement.FREEZE:
                case TypeElement.PLAGUE:
                    return true;
                default:
                    return false;
            }
        }

        private bool isBooster(IElement element){
            return !(element.power == TypePower.NO_POWER);
        }

        private bool isElementRecipe(ITarget target, IElement element){
            return target.isRecipeColor(element.color, element.property.typeElement);
        }
        private bool isBoxWithFloor (IBox box) {
            return (box.substrate != null && box.substrate.numberLayer > 0);
        }

        /// <summary>
        /// Counts only elements that affect the floor and sit on a substrate with at least one
        /// layer.
        /// </summary>
        private bool isElementWithFloor(IBox box){
            if (!box.element.property.impactFloor){
                return false;
            }

            if (box.substrate != null && box.substrate.numberLayer > 0) {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Starting from a grab element's tile, this follows MAIN links, or the portal destination
        /// when a tile has no MAIN link. Along the way it skips HIDE tiles, empty boxes and boxes
        /// holding grab elements, and records every other position until no link is left.
        /// </summary>
        private void findPositionUnderGrabElement(IField field, PVector2 pos, List<PVector2> array){
            ITile tile = field.getTile(pos);
            ITileLink<ITile> tileLink;
            while (true) {
                if (tile == null) { return;}

                tileLink = tile.findMainLink();
                if (tileLink == null){
                    tileLink = tile.findPortalLink();
                    if (tileLink != null) {
                        tile = tileLink.linkPortal;
                    } else {
                        return;
                    }
                }else {
                    tile = tileLink.tile;
                }

                if (tile.typeTile == TypeTile.HIDE){
                    continue;
                }
                IBox box = field.getBox (tile);
                if (box.element == null || box.element.property.grab) {
                    continue;
                }

                // The Equals check avoids duplicate positions when the chains from several grab
                // elements overlap; a clone is stored rather than the box's own position.
                if (!array.Exists(delegate (PVector2 x) {
					return x.Equals (box.position);
				})) {
					array.Add (box.position.Clone ());
				}

            }
        }
    }
}
