/*
 * Plays audio through the AudioSource on the same GameObject, either as overlapping one-shots or
 * as one current clip that is switched with DOTween volume fades. Initialize must run before any
 * other call: it caches the source and its starting volume, and every fade-in returns to that
 * volume. Release drops the source reference, so only Initialize may be called after it.
 */
using DG.Tweening;
using System;
using UnityEngine;

namespace Common.Managers.Audio.Player
{
    /// <summary>
    /// Pairs a lookup name with a clip; serializable so arrays of it can be filled in the
    /// Inspector.
    /// </summary>
    [System.Serializable]
    public class Sound
    {
        public string Name;
        public AudioClip Clip;
    }

    public class SoundPlayer : MonoBehaviour
    {
        AudioSource _audioSource;

        /// <summary>
        /// Volume read at Initialize; the target of every fade-in, so later changes to the source
        /// volume are not restored by fades.
        /// </summary>
        float _defaultVolume;
        private const float FadeOutDuration = 0.5f;
        private const float FadeInDuration = 1.0f;
        public AudioSource AudioSource { get { return this._audioSource; } }
        public AudioClip SourceClip { get { return this._audioSource.clip; } }

        public void Initialize()
        {
            this._audioSource = GetComponent<AudioSource>();
            this._defaultVolume = this._audioSource.volume;
        }

        public void Release()
        {
            this._audioSource = null;
        }

        public void SetLoop(bool isLoop)
        {
            this._audioSource.loop = isLoop;
        }

        public void Play(Sound sound, bool isOneShot, bool isLoop = false)
        {
            if (sound == null || sound.Clip == null)
            {
                return;
            }

            if (isOneShot)
            {
                this._audioSource.PlayOneShot(sound.Clip);
            }
            else
            {
                // A non-one-shot request is dropped when volume is under 0.01, which also happens
                // if Play is called near the end of a running fade-out.
                bool isSilent = this._audioSource.volume < 0.01f;
                
                if (isSilent) {
                    return;
                }
                if (!this._audioSource.isPlaying)
                {
                    // Starting at zero lets the new clip fade up to the default volume over 1
                    // second instead of starting at full volume.
                    this._audioSource.volume = 0;
                    this.PlayClip(sound.Clip, isLoop);
                    this._audioSource.DOFade(this._defaultVolume, FadeInDuration).Play();
                }
                else
                {
                    // While a clip is playing, it fades to 0 over 0.5 s, and only then is the clip
                    // swapped and faded back up over 1 s, so a switch takes about 1.5 s.
                    this._audioSource.DOFade(0, FadeOutDuration).OnComplete(() =>
                    {
                        this.PlayClip(sound.Clip, isLoop);
                        this._audioSource.DOFade(this._defaultVolume, FadeInDuration).Play();
                    }).Play();
                }
            }
        }

        public void SetPlayerMute(bool isMute)
        {
            this._audioSource.mute = isMute;
        }

        public bool GetPlayerMute()
        {
            return this._audioSource.mute;

        }

        /// <summary>
        /// Sets loop on every call, overriding whatever SetLoop set earlier.
        /// </summary>
        private void PlayClip(AudioClip clip, bool isLoop = false)
        {
            this._audioSource.clip = clip;
            this._audioSource.loop = isLoop;
            this._audioSource.Play();
        }
    }
}
