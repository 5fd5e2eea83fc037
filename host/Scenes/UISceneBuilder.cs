// Host: builds the UI scene's objects as the scene would hold them: the UIManager and its windows, panels, strips
// and popups, each with the parts its fields name, and what the scene sets on them (each power-up item's type, the
// three gifts of a social level and a level's three stars on their bars, the stars panels' images and clips, a goal
// element for each goal type with its check mark, the goal trail's image and particles, the panel of the gift timer
// text, the settings panels closed, the shop's container of coin packs and each pack's free-coins badge, the add-lives
// and refill buttons bound to their handlers). The in-game window's canvas draws through the UI camera. Every view
// starts hidden.
using System.Collections.Generic;
using System.Linq;
using Common.Managers.UI;
using Modules.App.Data.Powerups;
using Modules.App.View.UI.Panels;
using Modules.App.View.UI.Panels.PopupsPanels;
using Modules.App.View.UI.Panels.PopupsPanels.Shop;
using Modules.App.View.UI.Panels.PopupsPanels.SocialActivity;
using Modules.App.View.UI.Popups;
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
            // An elements goal panel holds a goal element for each goal type; its done image plays its check (no score).
            var goalTypes = System.Enum.GetValues<GoalElementType>().Skip(1).ToArray();
            foreach (var panel in manager.GetComponentsInChildren<ElementsGoalPanel>(true))
            {
                var elements = panel.GetComponentsInChildren<GoalElement>(true).ToList();
                while (elements.Count < goalTypes.Length) elements.Add(SceneObjects.Add<GoalElement>(panel.gameObject, "goalElements" + elements.Count));
                for (int i = 0; i < goalTypes.Length; i++)
                {
                    SceneObjects.Set(elements[i], "_goalElementType", goalTypes[i]);
                    // A met goal's check mark plays its effect.
                    var done = Image(elements[i], "Done");
                    var check = done.gameObject.AddComponent<BoosterVFXControl>();
                    check.scorePrefab = null;
                    check.animationState = global::AnimationState.DoneCheck;
                    SceneObjects.Set(elements[i], "_doneImage", done);
                }
                SceneObjects.Set(panel, "_goalElements", elements);
            }
            // A goal trail flies an image with its particles.
            foreach (var trails in manager.GetComponentsInChildren<GoalTrailSystem>(true))
            {
                var trail = Image(trails, "GoalTrail").gameObject;
                trail.AddComponent<ParticleSystem>();
                trail.SetActive(false);
                SceneObjects.Set(trails, "_goalTrailPrefub", trail);
            }
            // A gift item's timer text sits on a panel of its own, which shows it.
            foreach (var item in manager.GetComponentsInChildren<GiftPanelItem>(true))
                SceneObjects.Set(item, "_nextGiftTimerText", Text(item, "NextGiftTimer"));
            // A stars panel holds three star images and its clips for one, two and three stars and idle.
            foreach (var panel in manager.GetComponentsInChildren<StarsPanel>(true))
            {
                SceneObjects.Set(panel, "_stars", Enumerable.Range(1, 3).Select(i => Image(panel, "Star" + i)).ToArray());
                SceneObjects.Set(panel, "vfxAnimations", new[] { "Stars1", "Stars2", "Stars3", "StarsIdle" }.Select(n => new AnimationClip { name = n, length = 1f }).ToArray());
            }
            // The settings panels are authored closed (their background off); the shop's coin packs go in a container of its list,
            // each pack's free-coins text on its badge.
            foreach (var panel in manager.GetComponentsInChildren<SettingsPanel>(true))
            {
                var background = Image(panel, "BackgroundPanelImage");
                background.enabled = false;
                SceneObjects.Set(panel, "_backgroundPanelImage", background);
            }
            foreach (var panel in manager.GetComponentsInChildren<ShopItemsPanel>(true))
            {
                var container = new GameObject("shopItemConteiner");
                container.transform.SetParent(panel.transform, false);
                SceneObjects.Set(panel, "_shopItemConteiner", container.AddComponent<RectTransform>());
            }
            foreach (var item in manager.GetComponentsInChildren<ShopItem>(true))
            {
                var badge = Image(item, "FreeCoinsBadge");
                var text = new GameObject("FreeCoinsAmountText");
                text.transform.SetParent(badge.transform, false);
                SceneObjects.Set(item, "_freeCoinsAmountText", text.AddComponent<UnityEngine.UI.Text>());
            }
            // The add-lives and refill buttons that the panel and popup enable are the ones bound to their handlers.
            foreach (var panel in manager.GetComponentsInChildren<ResourcesPanel>(true))
                SceneObjects.Set(panel, "_addLifesButton", panel.transform.Find("AddLifesButton").GetComponent<UnityEngine.UI.Button>());
            foreach (var popup in manager.GetComponentsInChildren<GetLivesPopup>(true))
                SceneObjects.Set(popup, "_refillLifesButton", popup.transform.Find("RefillOnButton").GetComponent<UnityEngine.UI.Button>());
            var camera = new GameObject("UICamera").AddComponent<Camera>();
            foreach (var window in manager.GetComponentsInChildren<InGameWindow>(true))
            {
                window.Canvas.worldCamera = camera;
                var masker = new GameObject("TutorialMasker");
                masker.AddComponent<MeshRenderer>();
                masker.transform.SetParent(window.transform, false);
                masker.SetActive(false);
                SceneObjects.Set(window, "_tutorialMasker", masker);
            }
            foreach (var part in manager.GetComponentsInChildren<Transform>(true))
                if (!(part is RectTransform)) part.gameObject.AddComponent<RectTransform>();
            foreach (Transform view in manager.transform)
                if (view.GetComponent<UIViewBase>() != null) view.gameObject.SetActive(false);
        }

        static UnityEngine.UI.Image Image(Component parent, string name)
        {
            var image = new GameObject(name);
            image.transform.SetParent(parent.transform, false);
            return image.AddComponent<UnityEngine.UI.Image>();
        }

        static UnityEngine.UI.Text Text(Component parent, string panel)
        {
            var holder = new GameObject(panel);
            holder.transform.SetParent(parent.transform, false);
            var text = new GameObject(panel + "Text");
            text.transform.SetParent(holder.transform, false);
            return text.AddComponent<UnityEngine.UI.Text>();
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
