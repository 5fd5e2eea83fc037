/*
 * Drives a bomb booster visual built on EffectActor. ConfigBomb records the booster sprite's
 * current shared material as the default, assigns the sprite, places the glow and starts the idle
 * state. PlayBlink and Play later restart the blink or idle state. Every animation start first
 * writes a new random "sync" float in [0, 1] to the animator. SetMask switches both the booster
 * and glow sprites between the serialized mask material and that recorded default, so it needs
 * ConfigBomb to have run first.
 */
using UnityEngine;

namespace Modules.Game.Core.View.Actor.Effects.Booster
{
    public class VFXBBoosterActor : Base.EffectActor
    {
        #region VFXB Booster Actor Fields

        [SerializeField] private SpriteRenderer _boosterSprite;
        [SerializeField] private SpriteRenderer _glowSprite;
        [SerializeField] private Transform      _glow;
        [SerializeField] private Animator       _animatorBomb;
        [SerializeField] private Material       _maskMaterial;
        protected                Material       _defaultMaterial;
        /// <summary>
        /// The state hashes are computed once per type and passed to Animator.Play in place of the
        /// state names.
        /// </summary>
        private static readonly  int            BlinkeHash = Animator.StringToHash("BombBlink");
        private static readonly  int            IdleHash   = Animator.StringToHash("BombIdle");

        #endregion //================================================================ VFXB Booster Actor Fields



        #region VFXB Booster Actor Propertures

        public SpriteRenderer SpriteRenderer => _boosterSprite;

        #endregion //===================================================== VFXB Booster Actor Propertures



        #region Mask Functions

        public override void SetMask(bool isMasked)
        {
            _boosterSprite.material = !isMasked ? _defaultMaterial : _maskMaterial;
            _glowSprite.material    = !isMasked ? _defaultMaterial : _maskMaterial;
            base.SetMask(isMasked);
        }

        #endregion //============================================================================ Mask Functions


        #region Public Functions

        public void ConfigBomb(Sprite sprite, Vector3 posGlow)
        {
            // This is read before the sprite is assigned and is never reset. If ConfigBomb runs
            // while the actor is masked, the mask material becomes the default that SetMask(false)
            // restores.
            _defaultMaterial       = _boosterSprite.sharedMaterial;
            _boosterSprite.sprite  = sprite;
            _glow.localPosition    = posGlow;
            _animatorBomb.SetFloat("sync", UnityEngine.Random.Range(0f, 1f));
            _animatorBomb.Play(IdleHash);
        }

        public void PlayBlink()
        {
            _animatorBomb.SetFloat("sync", UnityEngine.Random.Range(0f, 1f));
            _animatorBomb.Play(BlinkeHash);
        }

        public override void Play()
        {
            _animatorBomb.SetFloat("sync", UnityEngine.Random.Range(0f, 1f));
            _animatorBomb.Play(IdleHash);
        }
        #endregion //========================================================================= Public Functions
    }
}
