/*
 * Wraps a SoundManager in the app's service lifecycle. Initialize stores and starts the manager
 * and then runs the base injection setup, and Release tears both down in that order. Play calls
 * ignore null or empty keys and otherwise pass straight through, while four helpers play fixed UI
 * keys from AppSounds.
 */
using Common.Managers.Audio;
using Modules.App.Services.Audio.Const;
using Modules.App.Services.Base;

namespace Modules.App.Services.Audio
{
    public class SoundService : ServiceBase
    {
        protected SoundManager _soundManager;

        /// <summary>
        /// Must run before any other method, because every call forwards to _soundManager, which is
        /// null until now and again after Release.
        /// </summary>
        public void Initialize(SoundManager soundManager)
        {
            _soundManager = soundManager;
            _soundManager.Initialize();

            base.Initialize();
        }
        
        public override void Release()
        {
            _soundManager.Release();
            _soundManager = null;

            base.Release();
        }

        public void SetMusicMute(bool isMute)
        {
            _soundManager.SetMusicMute(isMute);
        }
        
        public void SetSfxMute(bool isMute)
        {
            _soundManager.SetSfxMute(isMute);
        }

        public void PlaySfx(string key)
        {
            if (string.IsNullOrEmpty(key)) return;
            _soundManager.PlaySfx(key);
        }

        /// <summary>
        /// Both flags are passed to the manager unchanged, and looping defaults to on.
        /// </summary>
        public void PlayMusic(string key, bool continueIfEquals = false, bool isLoop = true)
        {
            if(string.IsNullOrEmpty(key)) return;
            _soundManager.PlayMusic(key, continueIfEquals, isLoop);
        }

        public void PlayClickSfx()
        {
            PlaySfx(AppSounds.CommonClick);
        }
        
        public void PlayCloseClickSfx()
        {
            PlaySfx(AppSounds.CloseClick);
        }

        public void PlayOpenPopupSfx()
        {
            PlaySfx(AppSounds.PopupOpen);
        }
        
        public void PlayClosePopupSfx()
        {
            PlaySfx(AppSounds.PopupClose);
        }
    }
}
