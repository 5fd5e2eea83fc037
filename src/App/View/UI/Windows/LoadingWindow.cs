namespace Modules.App.View.UI.Windows
{
    using Base;
    using UnityEngine;

    /// <summary>
    /// The loading window.
    /// </summary>
    public class LoadingWindow : UIWindowView
    {
    }
}
