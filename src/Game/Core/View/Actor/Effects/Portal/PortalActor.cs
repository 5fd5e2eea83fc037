/*
 * Portal effect. Play selects the portal animator state and then hands off to the base playback.
 * SetColor tints every mesh material and particle start colour. SetDirection shifts the holder
 * above or below the origin.
 */
using UnityEngine;

namespace Modules.Game.Core.View.Actor.Effects.Portal
{
    public class PortalActor : Base.EffectActor
    {
        #region Portal Actor Fields

        [SerializeField] private Transform            _holder;
        [SerializeField] private ParticleSystem[]     _particles;
        [SerializeField] private MeshRenderer[]       _renderers;
        private static readonly  int                  AnimationHash = Animator.StringToHash("PowerupPortal");

        #endregion // ================================================================ Portal Actor Fields

        public override void Play()
        {
            // The state hash is set before base.Play runs, so the base playback uses this state.
            SetAnimatorStateHash(AnimationHash);
            base.Play();
        }

        public override void SetColor(Color color)
        {
            foreach (var renderer in _renderers)
            {
                renderer.material.color = color;
            }

            foreach (var particle in _particles)
            {
                // Null entries in the particle array are skipped here; the renderer loop has no
                // such check.
                if (particle != null)
                {
                    particle.startColor = color;
                }
            }
        }

        #region Portal Actor Public Functions

        public void SetDirection(bool isIn)
        {
            // For an inward portal (true), y is -0.6; for an outward portal (false), y is +0.6. x
            // and z stay 0.
            _holder.localPosition = !isIn ? new Vector3(0, 0.6f, 0f) : new Vector3(0, -0.6f, 0f);
        }

        #endregion // ====================================================== Portal Actor Public Functions
    }
}
