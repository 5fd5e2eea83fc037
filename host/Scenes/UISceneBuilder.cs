// Host: builds the UI scene's objects as the scene would hold them: the UIManager and its windows, panels, strips
// and popups, each with the parts its fields name, and what the scene sets on them (each power-up item's type, the
// three gifts of a social level and a level's three stars on their bars). The in-game window's canvas draws through the UI camera. Every view
// starts hidden.
using System.Collections.Generic;
using System.Linq;
using Common.Managers.UI;
using Modules.App.Data.Powerups;
using Modules.App.View.UI.Panels;
using Modules.App.View.UI.Panels.PopupsPanels.SocialActivity;
using Modules.App.View.UI.Windows;
using Modules.App.View.UI.Base;
using UnityEngine;

namespace Host.Scenes
{
    public static class UISceneBuilder
    {
        public static void Build()
        {
            var manager = SceneObjects.Add<UIManager>(null, "UI");
            manager.gameObject.AddComponent<Canvas>();
            var powerups = new[] { PowerUpType.RemoveOne, PowerUpType.RemoveLine, PowerUpType.SwapTwo, PowerUpType.Remove3Area3x3, PowerUpType.Shuffle };
            foreach (var panel in manager.GetComponentsInChildren<PowerupPanel>(true))
                for (int i = 0; i < powerups.Length; i++)
                    SceneObjects.Set(panel.GetComponentsInChildren<PowerupItem>(true)[i], "_powerupType", powerups[i]);
            // A social level's three gifts and a level's three stars stand along their bars, each at the end of its third.
            foreach (var bar in manager.GetComponentsInChildren<SocialPointsProgressPanel>(true))
                SceneObjects.Set(bar, "_progressGifts", Thirds(bar.GetComponentsInChildren<ProgressGift>(true)));
            foreach (var bar in manager.GetComponentsInChildren<StarProgressBarPanel>(true))
                SceneObjects.Set(bar, "_activeStars", Thirds(bar.GetComponentsInChildren<ProgressStar>(true)));
            var camera = new GameObject("UICamera").AddComponent<Camera>();
            foreach (var window in manager.GetComponentsInChildren<InGameWindow>(true)) window.Canvas.worldCamera = camera;
            foreach (var part in manager.GetComponentsInChildren<Transform>(true))
                if (!(part is RectTransform)) part.gameObject.AddComponent<RectTransform>();
            foreach (Transform view in manager.transform)
                if (view.GetComponent<UIViewBase>() != null) view.gameObject.SetActive(false);
        }

        static List<T> Thirds<T>(T[] marks) where T : Component
        {
            var kept = marks.Take(3).ToList();
            foreach (var extra in marks.Skip(3)) Object.DestroyImmediate(extra.gameObject);
            for (int i = 0; i < kept.Count; i++)
            {
                SceneObjects.Set(kept[i], "_leftBoundary", (i + 0.8f) / kept.Count);
                SceneObjects.Set(kept[i], "_rightBoundary", (i + 1f) / kept.Count);
            }
            return kept;
        }
    }
}
