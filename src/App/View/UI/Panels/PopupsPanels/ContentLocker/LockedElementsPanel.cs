/*
 * Shows exactly one of two buttons: ask friends when isLanmezaConnected is true, connect when it
 * is false.
 */
using UnityEngine;
using UnityEngine.UI;

using Modules.App.View.UI.Base;

namespace Modules.App.View.UI.Panels.PopupsPanels.ContentLocker
{
    public class LockedElementsPanel : UIPanelView
    {
        [SerializeField] Button _askFriendsButton;
        [SerializeField] Button _connectButton;

        public void Setup(bool isLanmezaConnected)
        {
            _askFriendsButton.gameObject.SetActive(isLanmezaConnected);
            _connectButton.gameObject.SetActive(!isLanmezaConnected);
        }
    }
}
