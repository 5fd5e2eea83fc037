/*
 * Reads and writes the sfx, music and camera settings kept in a single SQLite setting row,
 * creating and storing a default row the first time none exists. Each setter rewrites the whole
 * row and then dispatches a change signal carrying the new value.
 */
using Modules.App.Controller.Commands.Base;
using Modules.App.Data.Settings;
using Modules.App.Services.SQLite.Wrap;

namespace Modules.App.Controller.Commands
{
    public class SettingsCommands : CommandsBase
    {
        public SettingsCommands()
        {
        }

        #region Region: Base Settings

        /// <summary>
        /// Every getter and setter goes through here, so a missing row is created and persisted on
        /// the first access of any kind.
        /// </summary>
        private SqlSetting GetSetting()
        {
            var data = _appInject.SQLGameService.GetSetting();
            if (data == null)
            {
                data = new SqlSetting();
                _appInject.SQLGameService.UpdateSetting(data);
            }

            return data;
        }
        public bool GetSfxSettings()
        {
            var data = GetSetting();
            return data.sfxSettings;
        }

        public bool GetMusicSettings()
        {
            var data = GetSetting();
            return data.musicSettings;
        }

        public float GetCameraSettings()
        {
            var data = GetSetting();
            return data.cameraSettings;
        }

        /// <summary>
        /// Reads the stored value, stores its negation and returns it, so the caller gets the value
        /// now saved.
        /// </summary>
        public bool ToggleSfxSettings()
        {
            var value = !GetSfxSettings();
            SetSfxSettings(value);
            return value;
        }

        public bool ToggleMusicSettings()
        {
            var value = !GetMusicSettings();
            SetMusicSettings(value);
            return value;
        }

        /// <summary>
        /// Persists before dispatching so listeners that read the settings back see the new value.
        /// </summary>
        public void SetSfxSettings(bool value)
        {
            var data = GetSetting();
            data.sfxSettings = value;
            _appInject.SQLGameService.UpdateSetting(data);
            _appInject.PlayerSfxSettingsChangedSignal.Dispatch(value);
        }

        public void SetMusicSettings(bool value)
        {
            var data = GetSetting();
            data.musicSettings = value;
            _appInject.SQLGameService.UpdateSetting(data);
            _appInject.PlayerMusicSettingsChangedSignal.Dispatch(value);
        }

        public void SetCameraSettings(float value)
        {
            var data = GetSetting();
            data.cameraSettings = value;
            _appInject.SQLGameService.UpdateSetting(data);
            _appInject.PlayerCameraSettingsChangedSignal.Dispatch(value);
        }

        #endregion
    }
}
