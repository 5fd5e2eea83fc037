/*
 * Shows a message and turns a connect press into the ConnectButtonClicked event, which is raised
 * only when it has subscribers.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using Modules.App.View.UI.Base;

namespace Modules.App.View.UI.Panels.PopupsPanels
{
    public class ConnectPanel : UIViewBase
    {
        [SerializeField] Text _message;
        public event Action ConnectButtonClicked;

        public void SetMessageText(string message)
        {
            _message.text = message;
        }

        /// <summary>
        /// Public parameterless entry point that forwards to the private raiser.
        /// </summary>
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
