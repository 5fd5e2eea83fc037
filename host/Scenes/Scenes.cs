// Host: registers the builder of each scene of the game with the engine stand-in, as the player's build holds them,
// and the developer's scenes (GameTest, DevTests).
using UnityEngine.SceneManagement;
using AppScenes = Modules.App.Models.Types.Const.AppScenes;

namespace Host.Scenes
{
    public static class Scenes
    {
        public static void Register()
        {
            UnityEngine.Application.URLOpened = Device.OpenedURL;
            SceneManager.Register(AppScenes.Preloader, PreloaderSceneBuilder.Build);
            SceneManager.Register(AppScenes.App, AppSceneBuilder.Build);
            SceneManager.Register(AppScenes.UI, UISceneBuilder.Build);
            SceneManager.Register(AppScenes.Lobby, LobbySceneBuilder.Build);
            SceneManager.Register("Map", LobbySceneBuilder.BuildMapOnly);
            SceneManager.Register("GameTest", GameTestSceneBuilder.Build);
            SceneManager.Register("DevTests", DevTestsSceneBuilder.Build);
        }
    }
}
