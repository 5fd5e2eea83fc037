/*
 * A JSON form of a booster mask, with conversions in both directions. The mask is stored as a flat
 * list of tiles in row-major order. For size (2,3), the tile at row 1, column 2 sits at index
 * 1*3+2 = 5. convertToJSON flattens a booster's mask grid into that list and keeps only the
 * direction of each link. convertToObject builds a BoosterMask, calls init, then walks the same
 * order and turns each stored direction back into a link to the neighbouring tile. Newtonsoft.Json
 * handles the string form.
 */
using System.Collections.Generic;
using m3core.v3.cmp;
using m3core.v3.impl;
using m3core.v3.impl.booster;
using m3core.v3.impl.tile;
using Newtonsoft.Json;
using m3core.v3.type;
using m3core.v3.api;

namespace m3core.v3.json
{
    public class JSBooster
    {
        public TypeBalancePower typeBalance { get; set; }
        public TypePower typePower { get; set; }
        public TypeField typeField { get; set; }
        public bool removeImpact { get; set; }
        public PVector2 size { get; set; }
        public List<JSBTile> mask { get; set; }        
        
        public JSBooster()
        {
            this.mask = new List<JSBTile>();
        }

        public BoosterMask convertToObject()
        {
            BoosterMask booster = new BoosterMask();
            booster.typeBalance = this.typeBalance;
            booster.typePower = this.typePower;
            booster.impactRemove = this.removeImpact;
            // The size must be set before init and before binding, because the binding loops read
            // booster.size.
            booster.size = new PVector2(this.size);
            booster.init();
            bindMaskBooster(booster);
            return booster;
        }

        public static JSBooster convertToJSON(IBooster booster)
        {
            JSBooster jsBooster = new JSBooster();
            jsBooster.typeBalance = booster.typeBalance;
            jsBooster.typePower = booster.typePower;
            jsBooster.typeField = booster.typeField;
            jsBooster.removeImpact = booster.removeImpact;
            jsBooster.size = new PVector2(booster.size);

            jsBooster.mask = new List<JSBTile>();
            convertMaskToJSMask(booster.size, jsBooster.mask, booster.mask);

            return jsBooster;
        }

        public string serializeJSON()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static JSBooster deserializeJSON(string value)
        {
            return JsonConvert.DeserializeObject<JSBooster>(value);
        }

        private void bindMaskBooster(BoosterMask booster)
        {
            bindMaskRect(booster);
        }

        private void bindMaskRect(BoosterMask booster)
        {
            int countJSonTile = 0;

            for (int i = 0; i < booster.size.i; i++)
            {
                for (int j = 0; j < booster.size.j; j++)
                {
                    // The list must hold at least size.i*size.j tiles; the counter reads them in
                    // the same row-major order that convertMaskToJSMask writes them.
                    JSBTile jSBTile = this.mask[countJSonTile];
                    BTile bTile = booster.mask[i, j];

                    bindBTileRect(booster, bTile, jSBTile);

                    countJSonTile++;
                }
            }
        }

        private void bindBTileRect(BoosterMask booster, BTile bTile, JSBTile jsBTile)
        {
            bTile.number = jsBTile.number;
            // The tile's links are replaced with a new list, so any links it already had are
            // discarded.
            bTile.links = new List<ITileLink<BTile>>();
            foreach (Direction dir in jsBTile.links)
            {
                BTile linkTile = getBTileByDirRect(booster, dir, bTile.pos);
                // A direction whose neighbour lookup returns null is dropped silently, so that
                // link is missing when the mask is written back out.
                if (linkTile != null)
                {
                    bTile.links.Add(new TileLink<BTile>(linkTile, dir));
                }
            }
        }

        private BTile getBTileByDirRect(BoosterMask booster, Direction direction, PVector2 pos)
        {
            // Offsets in (i, j) are: DIR_0 is j-1, DIR_1 is i-1, DIR_2 is j+1, DIR_3 is i+1, and
            // DIR_4 to DIR_7 are the diagonals (-1,-1), (-1,+1), (+1,+1) and (+1,-1). For example,
            // from (2,2) DIR_5 asks for (1,3). Any other direction gives null.
            switch (direction)
            {
                case Direction.DIR_0:
                    return booster.getTile(pos.i, pos.j - 1);
                case Direction.DIR_1:
                    return booster.getTile(pos.i - 1, pos.j);
                case Direction.DIR_2:
                    return booster.getTile(pos.i, pos.j + 1);
                case Direction.DIR_3:
                    return booster.getTile(pos.i + 1, pos.j);
                case Direction.DIR_4:
                    return booster.getTile(pos.i - 1, pos.j - 1);
                case Direction.DIR_5:
                    return booster.getTile(pos.i - 1, pos.j + 1);
                case Direction.DIR_6:
                    return booster.getTile(pos.i + 1, pos.j + 1);
                case Direction.DIR_7:
                    return booster.getTile(pos.i + 1, pos.j - 1);
                default:
                    return null;

            };
        }

        private static void convertMaskToJSMask(PVector2 size, List<JSBTile> jsMask, BTile[,] mask)
        {
            for (int i = 0; i < size.i; i ++)
            {
                for (int j = 0; j < size.j; j ++)
                {
                    JSBTile jBTile = new JSBTile();
                    jBTile.links = new List<m3core.v3.type.Direction>();
                    BTile bTile = mask[i, j];
                    jBTile.number = bTile.number;

                    foreach(ITileLink<BTile> link in bTile.links)
                    {
                        // Only the direction is kept; the linked tile is found again from the
                        // tile's position when the mask is read back.
                        jBTile.links.Add(link.direction);
                    }

                    jsMask.Add(jBTile);
                }
            }
        }
    }
}
