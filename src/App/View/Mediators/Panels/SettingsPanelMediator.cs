/*
 * Drives the settings panel. The settings button expands or collapses the sub-panel. The music and
 * sound buttons flip the stored settings, apply the mute to the sound service and mirror it on the
 * panel. Every button handler plays the click sound first.
 */
using Modules.App.View.Mediators.Base;
using Modules.App.View.UI.Panels;

namespace Modules.App.View.Mediators.Panels
{
	public class SettingsPanelMediator : PanelViewMediator
	{
		#region Private properties

		private SettingsPanel _settingsPanel;

		#endregion

		#region Protected properties

		protected override void Activation()
		{
			_settingsPanel = (SettingsPanel) _view;
			_settingsPanel.SettingsButtonClicked += SettingsPanel_SettingsClicked;
			_settingsPanel.MusicButtonClicked += SettingsPanel_MusicClicked;
			_settingsPanel.SoundButtonClicked += SettingsPanel_SoundClicked;
			_settingsPanel.CloseButtonClicked += SettingsPanel_CloseClicked;
		}

		protected override void Deactivation()
		{
			_settingsPanel.SettingsButtonClicked -= SettingsPanel_SettingsClicked;
			_settingsPanel.MusicButtonClicked -= SettingsPanel_MusicClicked;
			_settingsPanel.SoundButtonClicked -= SettingsPanel_SoundClicked;
			_settingsPanel.CloseButtonClicked -= SettingsPanel_CloseClicked;
			_settingsPanel = null;
		}

		#endregion

		#region Handlers

		private void SettingsPanel_SettingsClicked()
		{
			_appInject.SoundService.PlayClickSfx();

			// Button states are refreshed only when the sub-panel opens. The stored settings are
			// mute flags, so the panel is given their inverse.
			if (_settingsPanel.IsSettingsPanelVisible)
			{
				_settingsPanel.HideSettingsPanel();
			}
			else
			{
				_settingsPanel.ShowSettingsPanel();
				_settingsPanel.SetMusicEnabled(!_appInject.SettingsCommands.GetMusicSettings());
				_settingsPanel.SetSoundEnabled(!_appInject.SettingsCommands.GetSfxSettings());
			}
		}
		
		private void SettingsPanel_MusicClicked()
		{
			_appInject.SoundService.PlayClickSfx();
			// The toggle returns the new mute state, which is both applied to audio and inverted
			// for the panel's enabled look.
			var muteMusic = _appInject.SettingsCommands.ToggleMusicSettings();
			_appInject.SoundService.SetMusicMute(muteMusic);
			_settingsPanel.SetMusicEnabled(!muteMusic);
		}
		
		private void SettingsPanel_SoundClicked()
		{
			_appInject.SoundService.PlayClickSfx();
			var muteSfx = _appInject.SettingsCommands.ToggleSfxSettings();
			_appInject.SoundService.SetSfxMute(muteSfx);
			_settingsPanel.SetSoundEnabled(!muteSfx);
		}

		/// <summary>
		/// Closing only plays the sound; this handler changes no state.
		/// </summary>
		private void SettingsPanel_CloseClicked()
		{
			_appInject.SoundService.PlayClickSfx();
		}
		
		#endregion
	}
}
