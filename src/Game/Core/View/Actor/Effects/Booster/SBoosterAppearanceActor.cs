/*
 * Appearance effect that shows a single sprite; unlike the other appearance actors, it has no
 * second sprite to switch to.
 */
using Modules.Game.Core.View.Actor.Base;
using UnityEngine;

namespace Modules.Game.Core.View.Actor.Effects.Booster
{
    public class SBoosterAppearanceActor : EffectActor
    {
        #region Fields

        [SerializeField] 
        private SpriteRenderer _boosterSprite;
        
        #endregion

        #region Methods

        public void SetSpite(Sprite booster)
        {
            _boosterSprite.sprite = booster;
        }
        
        #endregion
    }
}
