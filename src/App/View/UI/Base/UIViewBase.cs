/*
 * A base view whose visibility is the GameObject's own active flag. IsVisible reads activeSelf,
 * which ignores inactive parents.
 */
namespace Modules.App.View.UI.Base
{
	using Common.Tools.Behaviour;

	public class UIViewBase : CachedBehaviour
	{

		public virtual void Show()
		{
			SetVisible(true);
		}

		public virtual void Hide()
		{
			SetVisible(false);
		}

		public virtual void SetVisible(bool isVisible)
		{
			gameObject.SetActive(isVisible);
		}

		public virtual bool IsVisible()
		{
			return gameObject.activeSelf;
		}
	}
}
