// Host: builds the UI scene's objects as the scene would hold them: the UIManager and its windows, panels, strips
// and popups, each with the parts its fields name. Every view starts hidden.
using Common.Managers.UI;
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
            foreach (Transform view in manager.transform)
                if (view.GetComponent<UIViewBase>() != null) view.gameObject.SetActive(false);
        }
    }
}
