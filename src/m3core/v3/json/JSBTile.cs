/*
 * A serializable cell of a booster mask: a number plus the directions of its linked neighbour
 * cells. clone copies the number into a new list holding the same directions, so editing one
 * tile's links leaves the other's unchanged.
 */
using System.Collections.Generic;
using m3core.v3.cmp;
using m3core.v3.impl;
using m3core.v3.impl.booster;
using m3core.v3.type;
using Newtonsoft.Json;

namespace m3core.v3.json
{
    public class JSBTile
    {
        public int number { get; set; }
        public List<Direction> links { get; set; }
        public JSBTile()
        {
            this.links = new List<Direction>();
        }

        public void addLink(Direction dir)
        {
            this.links.Add(dir);
        }

        public JSBTile clone()
        {
            JSBTile tile = new JSBTile();
            tile.number = this.number;
            foreach(Direction dir in this.links)
            {
                tile.links.Add(dir);
            }
            return tile;
        }
    }
}
