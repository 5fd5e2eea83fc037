using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.type;

namespace m3core.v3.impl {
	/// <summary>
	/// A piece on the board. Creating it puts it in the box. properties runs from the bottom layer
	/// (what the piece is) to the top layer (what covers it), and property is the top one.
	/// </summary>
	public class Element : IElement {
		public Element (IBox box) {
			properties = new LinkedList<EProperty> ();
			box.element = this;
		}

		public int id { get; set; }
		public int color { get; set; }
		public TypePower power { get; set; }
		public int number { get; set; }
		public int multiplier { get; set; }
		public bool active { get; set; }
		public bool busy { get; set; }
		public bool create { get; set; }
		public bool remove { get; set; }
		public bool removeImpact { get; set; }
		public IBox parent { get; set; }
		public LinkedList<EProperty> properties { get; set; }

		public EProperty property {
			get { return properties.Count > 0 ? properties.Last.Value : null; }
		}

		public void addCloneProperty (EProperty property) {
			properties.AddLast (new EProperty (property));
		}
	}
}
