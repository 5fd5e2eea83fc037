/*
 * A popup mediator that adds nothing to its base class.
 */
using Modules.App.View.Mediators.Base;
using Modules.App.View.UI.Popups;

namespace Modules.App.View.Mediators.Popups
{
    public class MessagesPopupMediator : PopupViewMediator
    {
        
    }
}
