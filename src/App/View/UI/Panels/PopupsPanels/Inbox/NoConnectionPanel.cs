/*
 * Offline notice for the inbox. Its connect handler raises ConnectButtonClicked, which
 * InboxContentPanel re-raises; nothing happens when there are no subscribers.
 */
using System;
using Modules.App.View.UI.Base;
using UnityEngine.UI;

namespace Modules.App.View.UI.Panels.PopupsPanels.Inbox
{
    public class NoConnectionPanel : UIPanelView
    {
        public event Action ConnectButtonClicked;

        public void OnConnectButtonClicked()
        {
            OnConnectClicked();
        }

        private void OnConnectClicked()
        {
            if (ConnectButtonClicked != null)
            {
                ConnectButtonClicked();
            }
        }
    }
}
