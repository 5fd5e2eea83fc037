/*
 * Swap powerup effect that carries an element transform under its _element child. It reports that
 * child as its root and resets the child when the effect is cleared.
 */
using Common.Extensions;
using UnityEngine;

namespace Modules.Game.Core.View.Actor.Effects.PowerUp
{
    public class SwapTwoPowerupActor : Base.EffectActor
    {
        #region Swap Two Powerup Actor Fields

        [SerializeField] private Transform _element;

        #endregion //================================================== Swap Two Powerup Actor Fields


        #region Swap Two Powerup Actor Propertures
        #endregion //====================================== Swap Two Powerup Actor Propertures


        #region Swap Two Powerup Actor Public Functions

        public void SetElement(Transform element)
        {
            // SetParent is called without worldPositionStays, so it defaults to true and the
            // element keeps its world position under _element.
            element.transform.SetParent(_element);
        }

        public override Transform GetRootTransform()
        {
            return _element;
        }

        public override void Clear()
        {
            // _element is reset through the ResetLocal extension before the base clear runs.
            _element.ResetLocal();
            base.Clear();
        }
        #endregion //============================== Swap Two Powerup Actor Public Functions
    }
}
