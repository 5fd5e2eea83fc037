/*
 * Serializable board settings: the stage transform, the backdrop outline and cell colors, and the
 * tile size and spacing vectors.
 */
using System;
using UnityEngine;

namespace Modules.Game.Core.Data.Objects.Settings
{
    [Serializable]
    public class FieldSettings
    {
        public Transform Stage;
        public Color BackdropOutlineColor;
        public Color BackdropCellColor;
        public Vector2 TileSize;
        public Vector2 TileSpacing;
    }
}
