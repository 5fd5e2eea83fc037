/*
 * Appearance effect that shows one sprite and switches to a second on demand. SetSpites must run
 * before ChangeSprite, otherwise ChangeSprite assigns a null sprite.
 */
using Modules.Game.Core.View.Actor.Base;
using UnityEngine;

namespace Modules.Game.Core.View.Actor.Effects.Booster
{
    public class BBoosterAppearanceActor : EffectActor
    {
        #region Fields

        [SerializeField] 
        private SpriteRenderer _boosterSprite;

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
        
        #endregion
    }
}
