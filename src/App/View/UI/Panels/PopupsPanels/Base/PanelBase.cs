using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Modules.App.View.UI.Base;

namespace Modules.App.View.UI.Panels.PopupsPanels.Base
{
    /// <summary>
    /// Base for panels that list friend items of type T inside a container.
    /// </summary>
    public abstract class PanelBase<T> : UIPanelView
    {
        /// <summary>
        /// Items built from the prefab are kept here; subclasses decide how adding, clearing and
        /// removal work.
        /// </summary>
        [SerializeField] protected List<T> _panelItems;
        [SerializeField] protected T _panelItemPrefab;
        [SerializeField] protected RectTransform _panelItemConteiner;

        /// <summary>
        /// Добавить элемент на форму.
        /// </summary>
        public abstract T AddPanelItem(string userID, Sprite avatarSprite, string nameString);

        /// <summary>
        /// Удалить все элементы на форме.
        /// </summary>
        public abstract void ResetAllItems();

        /// <summary>
        /// Удалить конкретный элемент формы.
        /// </summary>
        public abstract void RemovePanelItem(string userID);
    }
}
