/*
 * Inherits the MediatorBase lifecycle unchanged and adds no members.
 */
using Modules.App.View.Mediators.Base;
using UnityEngine;

namespace Modules.App.View.Mediators.Base
{
    public class PopupViewMediator : MediatorBase
    {
    }
}
