/*
 * Appearance effect that pairs the two-step sprite swap (SetSpites, then ChangeSprite) with a
 * horizontal or vertical rotation of its VFX root.
 */
using Modules.Game.Core.View.Actor.Base;
using UnityEngine;

namespace Modules.Game.Core.View.Actor.Effects.Booster
{
    public class HVBoosterAppearanceActor : EffectActor
    {
        #region Fields

        [SerializeField] 
        private SpriteRenderer _boosterSprite;
        
        [SerializeField] 
        private Transform _transformVFX;

        private Sprite _toSprite;

        #endregion

        #region Methods

        public void SetSpites(Sprite fromSprite, Sprite toSprite)
        {
            _boosterSprite.sprite = fromSprite;
            _toSprite = toSprite;
        }
        
        public void ChangeSprite()
        {
            _boosterSprite.sprite = _toSprite;
        }

        public void SetDirection(bool isHorizontal)
        {
            // World rotation, 90 degrees about z for horizontal and 0 otherwise.
            _transformVFX.rotation = Quaternion.Euler(0, 0, isHorizontal ? 90f : 0);
        }
        
        #endregion
    }
}
