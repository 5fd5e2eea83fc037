/*
 * Empty-inbox view; its only behaviour is UIPanelView's visibility handling.
 */
using Modules.App.View.UI.Base;

namespace Modules.App.View.UI.Panels.PopupsPanels.Inbox
{
    public class NoMessagesPanel : UIPanelView
    {

    }
}
