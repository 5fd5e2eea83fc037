/*
 * Names of the app's scenes as static readonly strings, shared by every caller and never
 * reassigned.
 */
namespace Modules.App.Models.Types.Const
{
    public class AppScenes
    {
        public AppScenes()
        {
        }

        public static readonly string Preloader = "Preloader";
        public static readonly string App = "App";
        public static readonly string UI = "UI";
        public static readonly string Lobby = "Lobby";
    }
}
