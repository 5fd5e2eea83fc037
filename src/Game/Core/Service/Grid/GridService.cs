using System.Collections.Generic;
using m3core.v3.cmp;
using m3core.v3.game.api;
using Modules.Game.Core.Context;
using Modules.Game.Core.Data.Types.Const.Layer;
using Modules.Game.Core.Service.Base;
using UnityEngine;

namespace Modules.Game.Core.Service.Grid
{
    /// <summary>
    /// Field positions of core coordinates (i is the row, j the column) on the field model's grid,
    /// at a given sorting layer, and distances between them.
    /// </summary>
    public class GridService : ServiceBase
    {
        public GridService(GameContext gameContext) : base(gameContext)
        {
        }

        public Vector3 GetPosition(PVector2 coord, float layer = SortingLayers.Default)
        {
            Vector2 position = _fieldModel.Grid.GetPositionByCoords(coord.i, coord.j);
            return new Vector3(position.x, position.y, layer);
        }

        /// <summary>
        /// The centre of the units' positions.
        /// </summary>
        public Vector3 GetPosition(List<ActionUnit> units, float layer)
        {
            Vector3 sum = Vector3.zero;
            foreach (ActionUnit unit in units)
            {
                sum += GetPosition(unit.getPosition, layer);
            }
            return units.Count == 0 ? new Vector3(0f, 0f, layer) : sum / units.Count;
        }

        /// <summary>
        /// Distance of each unit from the given one, in the units' order.
        /// </summary>
        public float[] GetDistance(List<ActionUnit> units, ActionUnit from, float layer)
        {
            Vector3 origin = GetPosition(from.getPosition, layer);
            float[] distances = new float[units.Count];
            for (int i = 0; i < units.Count; i++)
            {
                distances[i] = Vector3.Distance(origin, GetPosition(units[i].getPosition, layer));
            }
            return distances;
        }

        /// <summary>
        /// Distance of each element's cell from the given point, in the elements' order.
        /// </summary>
        public float[] GetDistanceForShuffle(List<GElement> elements, Vector3 center, float layer)
        {
            float[] distances = new float[elements.Count];
            for (int i = 0; i < elements.Count; i++)
            {
                distances[i] = Vector3.Distance(center, GetPosition(elements[i].position, layer));
            }
            return distances;
        }
    }
}
