using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.game.api;
using m3core.v3.type;

namespace m3core.v3.service
{
	/// <summary>
	/// Hits cells. A hit takes one layer off the top property of the piece: a property with no
	/// layers left goes, and a piece with no property left leaves the board. A piece that makes
	/// floors is hit, or an empty cell, also takes a floor layer. Matches also hit the neighbours
	/// that react to matches (stones, ice) once per pass.
	/// </summary>
	public class ServiceDeleteItems
	{
		public IField field;
		public ITarget target;
		public ServiceConnectorDesigns sConnectorDesigns;

		public ActionUnit activationElement (IBox box, ActivationFeature aF)
		{
			ActionUnit unit = createUnit (aF);
			IElement element = box.element;
			if (element == null) {
				hitSubstrate (box, unit, aF);
				return unit;
			}
			bool impactFloor = element.property.impactFloor;
			hitElement (box, element, unit, aF);
			if (impactFloor) {
				hitSubstrate (box, unit, aF);
			}
			if (aF.packageType == TypeActionPackage.MATCH) {
				hitNeighbours (box, unit, aF);
			}
			return unit;
		}

		/// <summary>
		/// For a booster caught in a match: the booster stays for its own package, only its
		/// neighbours take the match's hit.
		/// </summary>
		public void activationImpactElements (IBox box, ActionUnit unit, ActivationFeature aF)
		{
			box.element.busy = true;
			if (aF.packageType == TypeActionPackage.MATCH) {
				hitNeighbours (box, unit, aF);
			}
		}

		private ActionUnit createUnit (ActivationFeature aF)
		{
			ActionUnit unit = new ActionUnit ();
			unit.parent = aF.package;
			unit.numberIteration = aF.numberIteration;
			return unit;
		}

		private void hitElement (IBox box, IElement element, ActionUnit unit, ActivationFeature aF)
		{
			unit.color = PaletteConfig.convertColorWithIndent (element.color);
			unit.lastState = GElement.convertToGObject (element);
			EProperty top = element.property;
			if (!top.remove) {
				unit.typeModified = TypeModified.UPDATE;
				unit.element = GElement.convertToGObject (element);
				return;
			}
			top.reducingLayer (element);
			if (top.numberLayer > 0) {
				unit.typeModified = TypeModified.UPDATE_PROPERTY_LAYER;
			} else {
				element.properties.RemoveLast ();
				if (element.properties.Count > 0) {
					unit.typeModified = TypeModified.UPDATE_PROPERTY;
				} else {
					unit.typeModified = TypeModified.DELETE;
					element.remove = true;
				}
				if (aF.recordScore) {
					target.incValue (element.color, top.typeElement);
				}
			}
			unit.element = GElement.convertToGObject (element);
			if (element.remove) {
				box.element = null;
			}
			if (aF.recordScore) {
				unit.numberPoints += findPoints (top.typeElement, aF);
			}
		}

		private int findPoints (TypeElement type, ActivationFeature aF)
		{
			if (aF.packageType == TypeActionPackage.MATCH) {
				return sConnectorDesigns.findPointsPreProperty (type);
			}
			switch (type) {
			case TypeElement.STONE:
			case TypeElement.LOCKED:
			case TypeElement.FREEZE:
			case TypeElement.PLAGUE:
				return 0;
			}
			return sConnectorDesigns.findPointsPreBoosterItem (aF.powerType);
		}

		private void hitSubstrate (IBox box, ActionUnit unit, ActivationFeature aF)
		{
			Substrate substrate = box.substrate;
			if (substrate == null || substrate.numberLayer <= 0) {
				return;
			}
			substrate.numberLayer--;
			unit.actionSubstrate = new ActionUnitSub ();
			unit.actionSubstrate.substrate = GSubstrate.convertToGObject (box);
			if (substrate.numberLayer > 0) {
				unit.actionSubstrate.typeModified = TypeModified.UPDATE_PROPERTY_LAYER;
			} else {
				unit.actionSubstrate.typeModified = TypeModified.DELETE;
				target.incValue (TypeTrSetting.FLOOR, 1);
			}
			if (aF.recordScore) {
				unit.numberPoints += sConnectorDesigns.findPointsPreProperty (TypeElement.SUBSTRATE);
			}
		}

		private void hitNeighbours (IBox box, ActionUnit unit, ActivationFeature aF)
		{
			for (int d = 0; d < 4; d++) {
				IBox near = field.getBox (field.getPositionByDirectionRect ((Direction)d, box.position));
				if (near == null || near.element == null) {
					continue;
				}
				IElement element = near.element;
				if (element.removeImpact || element.busy || !element.property.impactMatch) {
					continue;
				}
				element.removeImpact = true;
				ActionUnit impact = createUnit (aF);
				impact.isImpactAction = true;
				hitElement (near, element, impact, aF);
				unit.impactItems.Add (impact);
			}
		}
	}
}
