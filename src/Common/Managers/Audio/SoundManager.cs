/*
 * Keeps a name-to-Sound dictionary and sends playback to two SoundPlayer components: effects are
 * played as one-shots, music as a single faded clip. Initialize must run first: it creates the
 * dictionary, initializes both players with their loop defaults, and then registers the sounds
 * assigned in the Inspector. Name lookups go through TryGetSound, which yields null for unknown
 * names, and a null sound makes playback do nothing. Release empties and drops the dictionary but
 * leaves the players as they are, so name lookups need Initialize to run again.
 */
using System.Collections.Generic;

using UnityEngine;
using Common.Managers.Audio.Player;

namespace Common.Managers.Audio
{
    /// <summary>
    /// Sound manager.
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        /// <summary>
        /// Effect player;
        /// </summary>
        [SerializeField]
        SoundPlayer _sfxPlayer;

        /// <summary>
        /// //Music player;
        /// </summary>
        [SerializeField]
        SoundPlayer _musicPlayer;
        
        /// <summary>
        /// Gets _sounds dictionary;
        /// </summary>
        Dictionary<string, Sound> _sounds;

        /// <summary>
        /// /// List all manualy added sounds;
        /// </summary>
        [SerializeField]
        Sound[] _defaultSounds = new Sound[0];

        /// <summary>
        /// Initialize.
        /// </summary>
        public void Initialize()
        {
            // Created before AddDefaultSounds, which adds into it.
            this._sounds = new Dictionary<string, Sound>();
            
            this._sfxPlayer.Initialize();
            this._sfxPlayer.SetLoop(false);

            this._musicPlayer.Initialize();
            // Music defaults to looping here, but each PlayMusic call sets loop again through its
            // isLoop argument.
            this._musicPlayer.SetLoop(true);

            this.AddDefaultSounds();
        }

        /// <summary>
        /// Release.
        /// </summary>
        public void Release()
        {
            if (this._sounds != null)
            {
	            this._sounds.Clear();
            }

            this._sounds = null;
        }

        /// <summary>
        /// Adds sound.
        /// </summary>
        /// <param name="soundName">Sound name.</param>
        /// <param name="clip">Clip.</param>
        public void AddSound(string soundName, AudioClip clip)
        {
            // A null clip is accepted here; the player skips such a sound when asked to play it.
            Sound sound = new Sound
            {
                Name = soundName,
                Clip = clip,
            };

            this.AddSound(sound);
        }

        /// <summary>
        /// Adds the sound.
        /// </summary>
        /// <param name="sound">Sound.</param>
        public void AddSound(Sound sound)
        {
            if (sound == null)
            {
                return;
            }

            // Dictionary.Add throws on a duplicate name or a null Name, so each name can be
            // registered once.
            this._sounds.Add(sound.Name, sound);
        }
        /// <summary>
        /// Play the sound effect;
        /// </summary>
        public void PlaySfx(string soundName)
        {
            // Effects are always one-shot and non-looping, so several can overlap.
            this.PlaySound(soundName, this._sfxPlayer, true, false);
        }

        public void PlayMusic(string soundName, bool continueIfEquals = false, bool isLoop = true)
        {
            bool shouldPlay = true;
            Sound sound = TryGetSound(soundName);

            // Compares the requested clip with the clip assigned to the music source, whether or
            // not it is still playing; e.g. asking again for the clip already assigned skips the
            // fade and restart.
            if (continueIfEquals)
            {
                AudioClip sourceClip = this._musicPlayer.SourceClip;
                if (sound != null && sourceClip != null && sound.Clip == sourceClip)
                {
                    shouldPlay = false;
                }
            }

            if (shouldPlay)
            {
	            // An unknown name leaves sound null here, and the player returns without playing.
	            this.PlaySound(sound, this._musicPlayer, false, isLoop);
            }
        }

        /// <summary>
        /// Plaies the sound.
        /// </summary>
        /// <param name="soundName">Sound name.</param>
        public void PlaySound(string soundName, SoundPlayer soundPlayer, bool isOneShot, bool isLoop)
        {
            // Unknown names stop here, before reaching the player.
            Sound sound = this.TryGetSound(soundName);

            if (sound != null)
            {
	            this.PlaySound(sound, soundPlayer, isOneShot, isLoop);
            }
        }

        public void PlaySound(Sound sound, SoundPlayer soundPlayer, bool isOneShot, bool isLoop)
        {
	        soundPlayer.Play(sound, isOneShot, isLoop);
        }

        public void SetMusicMute(bool isMute)
        {
	        this._musicPlayer.SetPlayerMute(isMute);
        }

        public void SetSfxMute(bool isMute)
        {
	        this._sfxPlayer.SetPlayerMute(isMute);
        }
        
        public bool GetMusicMute()
        {
	        return this._musicPlayer.GetPlayerMute();
        }

		public bool GetSfxMute()
        {
	        return this._sfxPlayer.GetPlayerMute();	        
        }

        /// <summary>
        /// Tries the get sound by name.
        /// </summary>
        /// <returns>The get sound.</returns>
        /// <param name="soundName">Sound name.</param>
        Sound TryGetSound (string soundName)
        {
            Sound sound;
            // TryGetValue leaves sound null when the name is absent; a null name throws.
            this._sounds.TryGetValue(soundName, out sound);

            return sound;
        }

        /// <summary>
        /// Adds the default sounds.
        /// </summary>
        void AddDefaultSounds()
        {
            if (this._defaultSounds == null)
            {
                return;
            }

            // Defaults are added in array order; null entries are skipped by AddSound, and a
            // duplicate name throws and stops the remaining entries.
            for (int i = 0, imax = this._defaultSounds.Length; i < imax; i++)
            {
                Sound sound = this._defaultSounds[i];
                this.AddSound(sound);
            }
        }
    }
}
