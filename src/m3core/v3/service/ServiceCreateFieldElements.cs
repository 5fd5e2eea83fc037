using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.impl;
using m3core.v3.type;

namespace m3core.v3.service
{
	/// <summary>
	/// Makes pieces from the element templates of the global config and hands out ids. Boosters
	/// made by matches are kept in cache until the step that scores them takes them.
	/// </summary>
	public class ServiceCreateFieldElements
	{
		private readonly Dictionary<TypeElement, EProperty> templates = new Dictionary<TypeElement, EProperty> ();
		private int lastId;

		public List<IElement> cache = new List<IElement> ();

		public ServiceCreateFieldElements (List<EProperty> properties)
		{
			foreach (EProperty property in properties) {
				templates [property.typeElement] = property;
			}
		}

		/// <summary>
		/// A new id on every read.
		/// </summary>
		public int id {
			get { return ++lastId; }
		}

		/// <summary>
		/// The template of a type with the given number of layers.
		/// </summary>
		public EProperty createProperty (TypeElement type, int numberLayer)
		{
			EProperty property = new EProperty (templates [type]);
			property.numberLayer = numberLayer;
			return property;
		}

		public IElement createElement (TypeElement type, IBox box)
		{
			IElement element = new Element (box);
			element.id = id;
			element.addCloneProperty (templates [type]);
			element.property.id = element.id;
			return element;
		}

		public void addElementToCache (IElement element)
		{
			cache.Add (element);
		}
	}
}
