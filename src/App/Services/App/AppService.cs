using System;
using System.Collections;
using Modules.App.Controller.Lobby;
using Modules.App.Services.Base;
using UnityEngine;
using UnityEngine.SceneManagement;
using AppScenes = Modules.App.Models.Types.Const.AppScenes;

namespace Modules.App.Services.App
{
    /// <summary>
    /// Loads and unloads the additive Lobby scene and frees the assets that nothing uses any more.
    /// </summary>
    public class AppService : ServiceBase
    {
        /// <summary>
        /// Adds the Lobby scene and hands its LobbyController to the callback once it is loaded.
        /// </summary>
        public IEnumerator LoadLobby(Action<LobbyController> loadedCallback)
        {
            yield return SceneManager.LoadSceneAsync(AppScenes.Lobby, LoadSceneMode.Additive);

            if (loadedCallback != null)
                loadedCallback(UnityEngine.Object.FindObjectOfType<LobbyController>());
        }

        public IEnumerator UnloadLobby(Action unloadedCallback)
        {
            SceneManager.UnloadScene(AppScenes.Lobby);
            yield return null;

            if (unloadedCallback != null)
                unloadedCallback();
        }

        public void UnloadUnusedAssets()
        {
            Resources.UnloadUnusedAssets();
        }
    }
}
