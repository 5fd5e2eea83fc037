using m3core.v3.api;
using m3core.v3.cmp;

namespace m3core.v3.impl {
	/// <summary>
	/// A cell's content. Putting an element in a box makes the box its parent.
	/// </summary>
	public class Box : IBox {
		private IElement _element;

		public Box (PVector2 position) {
			this.position = position;
		}

		public PVector2 position { get; set; }
		public Substrate substrate { get; set; }

		public IElement element {
			get { return _element; }
			set {
				_element = value;
				if (value != null) {
					value.parent = this;
				}
			}
		}

		public void resetElementMarks () {
			if (_element == null) {
				return;
			}
			_element.active = false;
			_element.busy = false;
			_element.create = false;
			_element.remove = false;
			_element.removeImpact = false;
		}
	}
}
