/*
 * Wraps a MeshFilter found on the actor or, failing that, in its children, and recolors its mesh
 * through vertex colors.
 */
using UnityEngine;

namespace Modules.Game.Core.View.Actor.Base.Meshes
{
    public class MeshActor : GameActor
    {
        #region Fields

        protected MeshFilter _meshFilter;

        #endregion
        
        #region Properties

        public MeshFilter MeshFilter => _meshFilter;

        #endregion


        #region Methods

        public void SetMesh(Mesh mesh)
        {
            if (_meshFilter == null)
            {
                return;
            }

            _meshFilter.mesh = mesh;
        }

        /// <summary>
        /// Writes one color per vertex, so a quad gets 4 entries. Vertex colors show only if the
        /// material's shader uses them. Reading MeshFilter.mesh gives this filter its own mesh
        /// instance, so the shared asset is left unchanged. Child actors are not recolored, because
        /// base is not called.
        /// </summary>
        public override void SetColor(Color color)
        {
            if (_meshFilter == null)
            {
                return;
            }

            Mesh mesh = _meshFilter.mesh;

            if (mesh != null)
            {
                Color[] colors = new Color[mesh.vertexCount];

                for (int i = 0, length = colors.Length; i < length; i++)
                {
                    colors[i] = color;
                }

                mesh.colors = colors;
            }
        }

        protected override void Initialize()
        {
            base.Initialize();
            
            _meshFilter = GetComponent<MeshFilter>();

            if (_meshFilter == null)
            {
                _meshFilter = GetComponentInChildren<MeshFilter>();
            }
        }

        protected override void Release()
        {
            _meshFilter = null;
            
            base.Release();
        }

        #endregion
    }
}
