/*
 * Turns matched shapes, triggered boosters, booster combos and power-ups on a match-3 field into
 * Package objects. Each package holds per-cell action units, cursor units and nested chain
 * packages, and building one marks elements and adds score to the target. activation() is the
 * entry point: it first returns packages cached by the combo and power-up builders, then slow
 * bombs whose layer counter reached one, and otherwise match packages from shapeContainers plus
 * any idle active boosters. Every booster goes through managerBuildBooster, which dispatches by
 * power to a mask, super or special builder and then recursively expands chain packages for
 * boosters caught in the blast. field, target, sConnectorDesigns, boosters, sIntellij and
 * sCreateElements must be assigned before packages are built.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.type;
using m3core.v3.game.api;
using m3core.v3.impl;
using m3core.v3.impl.booster;

namespace m3core.v3.service
{

	public class ServiceDeletionMatches 
	{
		/// <summary>
		/// Backing field; the property setter also forwards the field to sDeleteItems, so assign
		/// through the property.
		/// </summary>
		private IField _field;
		private ITarget _target;
		/// <summary>
		/// Backing field; the setter pushes the value into both sDeleteItems and boosterSuper,
		/// which keeps the three in step.
		/// </summary>
		private ServiceConnectorDesigns _sConnectorDesigns;

		/// <summary>
		/// Running iteration counter stamped on new packages; it is incremented once per match
		/// package and once per passive booster. A value of 1 marks the first match package built
		/// from the player's own move.
		/// </summary>
		public int numberIterativeDeletion;
		/// <summary>
		/// Next index handed to a PASSIVE package; each PASSIVE assignment uses the current value
		/// and then increments it.
		/// </summary>
		public int indexPassivePackage;

		/// <summary>
		/// Cells the player's move touched; findPointMatch overwrites a consumed point with (-1,-1)
		/// so it is not picked twice.
		/// </summary>
		public List<PVector2> pointsMatches;

		public BoosterSwap boosterSwap;
		public BoosterSuper boosterSuper;
		public BoosterArea3 boosterArea3;

		public ServiceCreateFieldElements sCreateElements;
		public ServiceIntellij sIntellij;

		/// <summary>
		/// Declared but not read in the code here; boosters are looked up through boosterMasks
		/// instead.
		/// </summary>
		private Dictionary<TypePower, IBooster> dicBoosters;
		/// <summary>
		/// Mask boosters keyed by power, filled by the boosters setter and read by
		/// getBoosterByType.
		/// </summary>
		private Dictionary<TypePower, BoosterMask> boosterMasks;

		/// <summary>
		/// Shapes found by match detection, consumed once by buildMathes and then set to null.
		/// </summary>
		public List<MShapeContainer> shapeContainers;
		/// <summary>
		/// Match packages whose colorMatch equals this value never spawn a booster in
		/// tryCreateBoosterByMatch.
		/// </summary>
		private readonly int COLOR_TRONGGLEHUMPERS = 7;

		/// <summary>
		/// Packages prepared by managerBuildBoosterCombo or buildPowerUpPackage; each call replaces
		/// the list, and activation() returns it once and clears it.
		/// </summary>
		public List<IPackage> cacheActionPackage;

		public ServiceDeleteItems sDeleteItems;

		/// <summary>
		/// Creates its own booster helpers and item-deletion service; the services that depend on
		/// the field are wired later through the property setters.
		/// </summary>
		public ServiceDeletionMatches()
		{
			boosterSwap = new BoosterSwap ();
			boosterSuper = new BoosterSuper ();
			boosterArea3 = new BoosterArea3 ();

			sDeleteItems = new ServiceDeleteItems ();
		}

		public IField field 
		{
			get{return _field;}
			set
			{
				_field = value;
				sDeleteItems.field = value;
			}
		}
		
		public ITarget target 
		{
			get{return _target;} 
			set
			{ 
				_target = value;
				sDeleteItems.target = value;
			}
		}

		public ServiceConnectorDesigns sConnectorDesigns
		{
			get{return _sConnectorDesigns;}
			set
			{
				_sConnectorDesigns = value;
				sDeleteItems.sConnectorDesigns = value;
				boosterSuper.sConnectorDesigns = value;
			}
		}

		/// <summary>
		/// Write-only; rebuilds boosterMasks from scratch on each assignment. Dictionary.Add throws
		/// ArgumentException if two masks share a typePower.
		/// </summary>
		public List<BoosterMask> boosters
		{
			set
			{
				boosterMasks = new Dictionary<TypePower, BoosterMask>();

				foreach(BoosterMask item in value)
				{
					boosterMasks.Add(item.typePower,item);
				}
			}
		}

		/// <summary>
		/// Returns the next batch of packages, or null when nothing is left to do. The order of
		/// priority is the cached combo or power-up packages first, then slow bombs ready to fire,
		/// then matches together with idle boosters.
		/// </summary>
		public List<IPackage> activation ()
		{
			// The cache is cleared before it is returned, so the next call falls through to the
			// field-driven phases.
			if (cacheActionPackage != null && cacheActionPackage.Count > 0)
			{
				List<IPackage> result = cacheActionPackage;
				if(result.Count > 1)
				{
					result[0].packageIndex = 0;
					result[0].packageState = PackageState.ACTIVE;
					for(int i = 1;i < result.Count;i++)
					{
						result[0].packageIndex = indexPassivePackage;
						result[0].packageState = PackageState.PASSIVE;
						indexPassivePackage++;
					}
				}
				cacheActionPackage = null;
				return result;
			}
			else
			{

				// Bombs due this turn take precedence over matches; when any fire, shapeContainers
				// are left untouched for a later call.
				List<IPackage> resultPhase = actionPhaseOfBooster();
				if(resultPhase != null)
				{
					return resultPhase;
				}

				// Package derives from IPackage, so the match list is copied into a list of the
				// interface type to match the return type.
				List<Package> result = action ();
				if (result != null)
				{
					List<IPackage> resultPackage = new List<IPackage>();
					for(int i = 0;i < result.Count;i++)
					{
						resultPackage.Add(result[i]);
					}
					return resultPackage;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Collects match packages and then appends passive booster packages to the same list.
		/// Element marks are reset only after both scans, because passiveActivationBoosters reads
		/// the busy and remove marks set while building matches.
		/// </summary>
		private List<Package> action()
		{
			List<Package> result = buildMathes();
			passiveActivationBoosters(result);
			resetElementsMarksInField();
			if(result.Count > 0)
			{
				return result;
			}
			return null;
		}

		/// <summary>
		/// Fires every jewel holding a 3x3, 5x6 or 6x5 bomb power whose numberLayer is exactly 1.
		/// tryCreateBoosterByMatch creates 3x3 bombs with layer 2, and
		/// buildBoosterMaskComboModifier sets layer 0 to keep a bomb out of this pass.
		/// </summary>
		private List<IPackage> actionPhaseOfBooster()
		{
			List<IBox> boxes = new List<IBox> ();
			for(int i = 0;i < field.size.i;i++)
			{
				for(int j = 0;j < field.size.j;j++)
				{
					IBox box = field.boxes[i,j];
					if( box == null || box.element == null || 
					   box.element.property.typeElement != TypeElement.JEWEL || 
					   (box.element.power != TypePower.BOOSTER_BOMB_3x3 &&
				       box.element.power != TypePower.COMBO_BOMB_5x6 &&
				       box.element.power != TypePower.COMBO_BOMB_6x5))
					{
						continue;
					}
					if(box.element.property.numberLayer == 1)/// for bomb slow
					{
						// Marked busy so that passiveActivationBoosters, which skips busy
						// elements, does not fire the same bomb a second time.
						box.element.busy = true;
						boxes.Add(box);
					}
				}
			}

			if(boxes.Count == 0){return null;}

			List<IPackage> result = new List<IPackage>();
			for(int i = 0;i < boxes.Count;i++)
			{
				result.Add(managerBuildBooster(boxes[i]));
			}
			if(result.Count > 0){return result;}
			return null;
		}

		/// <summary>
		/// Returns null for a power that has no registered mask.
		/// </summary>
		public BoosterMask getBoosterByType(TypePower typePower)
		{
			if(boosterMasks.ContainsKey(typePower))
			{
				return boosterMasks[typePower];
			}
			return null;
		}

		/// <summary>
		/// Builds one package per shape container, then expands chain reactions for every package
		/// in outList, then adds booster-creation units. The chain pass runs over all matches
		/// before the creation pass, so booster cells are resolved before new boosters are placed.
		/// </summary>
		public List<Package> buildMathes(List<Package> outList = null)
		{
			if(outList == null)
				outList = new List<Package>();

			if(shapeContainers != null && shapeContainers.Count > 0)
			{
				for(int i = 0;i < shapeContainers.Count;i++)
				{
					Package pack = buildMatchPackage(shapeContainers[i]);
					if(pack != null)
					{
						// Only when the counter is exactly 1 and the shape covers a cell from the
						// player's move does the package become ACTIVE at index 0. Later or
						// unrelated shapes queue as PASSIVE with increasing indexes, for example
						// 3, then 4, then 5.
						if(numberIterativeDeletion == 1 && isFindPointMatches(pack))
						{
							pack.packageIndex = 0;
							pack.packageState = PackageState.ACTIVE;
						}
						else
						{
							pack.packageIndex = indexPassivePackage;
							pack.packageState = PackageState.PASSIVE;
							indexPassivePackage++;
						}
						numberIterativeDeletion++;
						outList.Add(pack);
					}
				}

				for(int i = 0;i < outList.Count;i++)
				{
					managerChainBoosterReaction(outList[i]);
				}

				for(int i = 0;i < outList.Count;i++)
				{
					tryCreateBoosterByMatch(outList[i]);
				}

				// Cleared so the same shapes are not turned into packages again on the next call.
				shapeContainers = null;
			}
			return outList;
		}

		/// <summary>
		/// True when any unit's position equals any recorded move point; false when there are no
		/// points.
		/// </summary>
		private bool isFindPointMatches(Package package)
		{
			if(pointsMatches == null || pointsMatches.Count == 0){return false;}
			for(int i = 0;i < package.packageUnits.Count;i++)
			{
				for(int j = 0;j < pointsMatches.Count;j++)
				{
					if(pointsMatches[j].Equals(package.packageUnits[i].getPosition))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// passiveActivationBoosters always returns a list, so the result here is never null,
		/// though it can be empty. The outList parameter is not passed on.
		/// </summary>
		public List<IPackage> activationActiveBoosters(List<Package> outList = null)
		{
			List<Package> passivePackages = passiveActivationBoosters ();
			if(passivePackages != null)
			{
				List<IPackage> result = new List<IPackage>();
				for(int i = 0;i < passivePackages.Count;i++)
				{
					result.Add(passivePackages[i]);
				}
				return result;
			}
			return null;
		}
		
		/// <summary>
		/// Scans the whole field for elements that carry a usable power and are active but neither
		/// busy nor marked for removal, then builds a booster package centred on each one's own
		/// cell. The features never set ACTIVE, so the standard and super builders give every such
		/// package a PASSIVE index.
		/// </summary>
		public List<Package> passiveActivationBoosters(List<Package> outList = null)
		{
			if(outList == null)
				outList = new List<Package>();

			for(int i = 0;i < field.size.i;i++)
			{
				for(int j = 0;j < field.size.j;j++)
				{
					IBox box = field.boxes[i,j];

					if(box == null || box.element == null)
					{
						continue;
					}
					IElement element = box.element;

					if(element.power == TypePower.NONE || element.property.usingPower == false)
					{
						continue;
					}

					if(element.active && !element.busy && !element.remove && !element.removeImpact)
					{
						BoosterFeatures bF = new BoosterFeatures();
						bF.numberIteration = numberIterativeDeletion;
						bF.centerAction = box.position.Clone();
						bF.typeAction = TypeActionPackage.BOOSTER;
						bF.power = element.power;
						bF.performers = new PVector2[]{box.position.Clone()};

						Package pack = managerBuildBooster(bF);

						numberIterativeDeletion++;

						outList.Add(pack);
					}
				}
			}
			return outList;
		}

		/// <summary>
		/// Builds the package for two boosters swapped into each other and caches it for the next
		/// activation() call. convertPowerCombob picks the branch: super combos put the
		/// BOOSTER_SUPER cell first, a big-bomb combo becomes an oriented 5x6 or 6x5 bomb, and any
		/// other combo lists boxB before boxA.
		/// </summary>
		public void managerBuildBoosterCombo(IBox boxA,IBox boxB)
		{
			BoosterFeatures bF = new BoosterFeatures ();
			bF.packageState = PackageState.ACTIVE;
			bF.numberIteration = numberIterativeDeletion;
			bF.typeAction = TypeActionPackage.BOOSTER_COMBO;
			TypePower typePower = sConnectorDesigns.findComboBooster(boxA.element.power,boxB.element.power);
			TypePower powerComboActivation = convertPowerCombob(typePower, boxA, boxB);

			// For super combos the power stays as the combo power (or BOOSTER_SUPER), because the
			// converted value only selects this branch; isSuperBooster then routes it to the super
			// builder.
			bF.power = typePower;
			if(powerComboActivation == TypePower.BOOSTER_SUPER)
			{
				if(boxA.element.power == TypePower.BOOSTER_SUPER)
				{
					bF.performers = new PVector2[]{ boxA.position.Clone(), boxB.position.Clone() };
					bF.centerAction = bF.performers[0];
				}
				else
				{
					bF.performers = new PVector2[]{ boxB.position.Clone(), boxA.position.Clone() };
					bF.centerAction = bF.performers[0];
				}

				if(bF.performers.Length == 1) // for mono colored
				{
					bF.typeAction = TypeActionPackage.BOOSTER;
				}
			}
			else if(typePower == TypePower.COMBO_BIG_BOMB)
			{
				bF.power = powerComboActivation;
				// The combo bomb takes the oriented power, and the cell ordered first by
				// comboBombProcessing becomes the centre.
				bF.performers = comboBombProcessing(powerComboActivation,boxA,boxB);
				bF.centerAction = bF.performers[0];
			}
			else
			{
				bF.performers = new PVector2[]{ boxB.position.Clone(), boxA.position.Clone() };
				bF.centerAction = bF.performers[0];
			}

			cacheActionPackage = new List<IPackage> ();
			cacheActionPackage.Add(managerBuildBooster(bF));
		}

		/// <summary>
		/// Orders the two cells along the bomb's axis with the smaller coordinate first: by row
		/// index i for 6x5 and by column index j for 5x6. On a tie boxB comes first. For example,
		/// 6x5 with A at (4,2) and B at (3,2) returns B, then A.
		/// </summary>
		private PVector2[] comboBombProcessing(TypePower power,IBox boxA,IBox boxB)
		{
			if(power == TypePower.COMBO_BOMB_6x5)
			{
				if(boxA.position.i < boxB.position.i)
				{
					return new PVector2[]{ boxA.position.Clone(), boxB.position.Clone() };
				}
				else
				{
					return new PVector2[]{ boxB.position.Clone(), boxA.position.Clone() };
				}
			}
			else if(power == TypePower.COMBO_BOMB_5x6)
			{
				if(boxA.position.j < boxB.position.j)
				{
					return new PVector2[]{ boxA.position.Clone(), boxB.position.Clone() };
				}
				else
				{
					return new PVector2[]{ boxB.position.Clone(), boxA.position.Clone() };
				}
			}
			// Only reached for powers other than the two combo bombs; convertPowerCombob only ever
			// passes those two.
			return null;
		}

		/// <summary>
		/// Builds an ACTIVE power-up package at a chosen cell and caches it for activation(). No
		/// performers are set, so the centre cell is treated as an ordinary hit, and the cursor is
		/// only attached when the package holds a unit with an element at that position.
		/// </summary>
		public void buildPowerUpPackage(TypePower typePowerUp,PVector2 position)
		{
			BoosterFeatures bF = new BoosterFeatures ();
			bF.packageState = PackageState.ACTIVE;
			bF.centerAction = position.Clone();
			bF.numberIteration = numberIterativeDeletion;
			bF.power = typePowerUp;
			bF.typeAction = TypeActionPackage.BOOSTER;
			
			Package pack = managerBuildBooster(bF);
			pack.typePackage = TypeActionPackage.POWER_UP;
			
			CursorUnit cursor = new CursorUnit();
			cursor.type = TypeCursorUnit.CURSOR_POWER_UP;
			cursor.packageUnit = pack.findUnitByPosition(position);
			
			if(cursor.packageUnit != null && cursor.packageUnit.element != null)
			{
				cursor.element = cursor.packageUnit.element;
				if(cursor.packageUnit.element.power != TypePower.NONE)
				{
					// A powered element at the target cell gets points and score of its own here,
					// because the builder scored the package before this unit's points were set.
					cursor.packageUnit.numberPoints = getNumberPointForElement(pack,cursor.packageUnit);
					if(target != null)
						target.incValue(TypeTrSetting.USER_SCORE,cursor.packageUnit.score);
				}
				pack.cursorsUnits.Add(cursor);
			}

			cacheActionPackage = new List<IPackage> ();
			cacheActionPackage.Add(pack);
		}

		/// <summary>
		/// Uses caller-prepared features, only refreshing their iteration number; the typePowerUp
		/// argument is not read.
		/// </summary>
		public void buildPowerUpPackage(TypePower typePowerUp,BoosterFeatures boosterFeatures)
		{
			boosterFeatures.numberIteration = numberIterativeDeletion;

			Package pack = managerBuildBooster(boosterFeatures);
			pack.typePackage = TypeActionPackage.POWER_UP;

			cacheActionPackage = new List<IPackage> ();
			cacheActionPackage.Add(pack);
		}

		/// <summary>
		/// Maps a combo power to the power that steers managerBuildBoosterCombo. A big bomb becomes
		/// 5x6 when the tile link between the two cells has direction DIR_0 or DIR_2, and 6x5
		/// otherwise. Every super combo maps to BOOSTER_SUPER, and any other power is returned
		/// unchanged.
		/// </summary>
		private TypePower convertPowerCombob(TypePower typePower,IBox boxA, IBox boxB)
		{
			if(typePower == TypePower.COMBO_BIG_BOMB)
			{
				ITile tA = field.getTile(boxA);
				ITile tB = field.getTile(boxB);

				// Assumes the two boxes are linked neighbours; the link is dereferenced without a
				// null check.
				ITileLink<ITile> link = tA.findLinkByTile(tB);

				if(link.direction == Direction.DIR_0 || link.direction == Direction.DIR_2)
				{
					return TypePower.COMBO_BOMB_5x6;
				}
			
				return TypePower.COMBO_BOMB_6x5;
			}
			else if(typePower == TypePower.COMBO_SUPER_BOMB || 
			        typePower == TypePower.COMBO_SUPER_LINES|| 
			        typePower == TypePower.COMBO_SUPER_DUPER)
			{
				return TypePower.BOOSTER_SUPER;
			}
				
			return typePower;
		}

		/// <summary>
		/// Builds the match package for a shape found by the match detection.
		/// </summary>
		/// <returns>The match package.</returns>
		/// <param name="shapeContainer">The matched shape with its boxes.</param>
		private Package buildMatchPackage(MShapeContainer shapeContainer)
		{
			// The shape must hold at least one box, since its first element supplies the colour
			// and its first box the centre for offsets.
			IBox[] elements =  shapeContainer.elements;
			Package pack = new Package ();
			pack.numberIteration = numberIterativeDeletion;
			// Starts from the base points for the shape type; MATCH3 packages then add per-unit
			// points, while other shapes keep only the base value.
			pack.numberPoints = sConnectorDesigns.findPointsPreMatch(shapeContainer.mask.type);
			pack.typePackage = TypeActionPackage.MATCH;
			pack.typeMatch = convertMatchType(shapeContainer.mask.type);
			pack.colorMatch = PaletteConfig.convertColorWithIndent (elements[0].element.color);
			sIntellij.sColorize.activateInvolvedColor(pack.colorMatch);

			ActivationFeature aF = new ActivationFeature ();
			aF.numberIteration = numberIterativeDeletion;
			aF.packageType = pack.typePackage;
			aF.matchType = pack.typeMatch;
			aF.package = pack;

			IBox centralBox = null;

			for(int i = 0;i < elements.Length;i++)
			{
				IBox box = elements[i];

				// The first box becomes the reference point, so every offset is measured from it.
				// For example, a first box at (2,3) and a box at (2,5) give an offset of (0,2).
				if(centralBox == null){centralBox = box;}

				// Busy elements are skipped by passiveActivationBoosters, so matched boosters are
				// not also fired as idle ones.
				box.element.busy = true;

				// Plain elements and non-jewels are deleted directly; jewels that carry a power
				// become chain units instead.
				if(box.element.power == TypePower.NONE || box.element.property.typeElement != TypeElement.JEWEL)
				{
					ActionUnit actionUnit = sDeleteItems.activationElement(box,aF);
					if(pack.typeMatch == TypeMatchShape.MASK_MATCH3)
					{
						pack.numberPoints += actionUnit.numberPoints;
					}
					pack.packageUnits.Add(actionUnit);
					pack.packageUnits[pack.packageUnits.Count - 1].offsetPosition = getRelativeOffset(centralBox.position,box.position);
				}
				else
				{
					// The chain package is created empty and linked both ways with its unit.
					// managerChainBoosterReaction later finds it through findChainPackages and
					// fills it by firing the booster at that cell.
					Package chainPack = new Package ();
					chainPack.numberIteration = pack.numberIteration;
					chainPack.typePackage = TypeActionPackage.BOOSTER;
					chainPack.typePower = box.element.power;
					chainPack.colorMatch = PaletteConfig.convertColorWithIndent(box.element.color);

						ActionUnit unit = new ActionUnit();
						unit.parent = pack;
						unit.color = box.element.color;
						unit.numberIteration = pack.numberIteration;
						unit.typeModified = TypeModified.CURSOR;
						unit.element = GElement.convertToGObject(box.element);
						unit.lastState = GElement.convertToGObject(box.element);
						unit.offsetPosition = getRelativeOffset(centralBox.position,box.position);

						if(pack.typeMatch == TypeMatchShape.MASK_MATCH3)
						{
							unit.numberPoints = getNumberPointForElement(pack,unit);
							pack.numberPoints += unit.numberPoints;
						}

						unit.chain = chainPack;
						chainPack.parent = unit;

						sDeleteItems.activationImpactElements(box,unit,aF);
						pack.packageUnits.Add(unit);
				}
			}

			// Score is credited after all units are added, so that pack.score can reflect them.
			target.incValue(TypeTrSetting.USER_SCORE,pack.score);

			if(pack.packageUnits.Count > 0)
			{
				return pack;
			}
			return null;
		}
		
		/// <summary>
		/// Dispatches on the power's category and then expands chain reactions inside the built
		/// package. That expansion calls this method again for each nested booster, so cascades are
		/// built depth-first. Passing resultPackage fills an existing chain package instead of
		/// creating a new one. Returns null for a power in no category, such as NONE.
		/// </summary>
		public Package managerBuildBooster(BoosterFeatures features, Package resultPackage = null)
		{
			if(isBoosterMask(features.power))
			{
				features.typeAction = TypeActionPackage.BOOSTER;

				resultPackage = buildBoosterMaskPackge(features,resultPackage);
				managerChainBoosterReaction(resultPackage);

				return resultPackage;
			} 
			else if(isComboMaskBooster(features.power))
			{
				features.typeAction = TypeActionPackage.BOOSTER_COMBO;

				resultPackage = buildBoosterMaskPackge(features,resultPackage);
				managerChainBoosterReaction(resultPackage);

				return resultPackage;
			}
			else if(isSuperBooster(features.power))
			{
				resultPackage = buildBoosterSuperPackage(features,resultPackage);
				managerChainBoosterReaction(resultPackage);

				return resultPackage;
			}
			else if(isSpecialBooster(features.power))
			{
				resultPackage = buildSpecialBoosterPackage(features,resultPackage);
				managerChainBoosterReaction(resultPackage);

				return resultPackage;
			}

			return null;
		}

		/// <summary>
		/// Single-cell mask boosters and the power-ups that share the mask mechanism.
		/// </summary>
		private bool isBoosterMask(TypePower power)
		{
			return power == TypePower.BOOSTER_BOMB_3x3 ||
				power == TypePower.BOOSTER_LINE_HOR ||
					power == TypePower.BOOSTER_LINE_VER ||
					power == TypePower.POWER_UP_REMOVE_ONE ||
					power == TypePower.POWER_UP_LINE_HOR ||
					power == TypePower.POWER_UP_LINE_VER;
		}

		/// <summary>
		/// Combo powers that are also resolved through a registered mask.
		/// </summary>
		private bool isComboMaskBooster(TypePower power)
		{
			return power == TypePower.COMBO_BOMB_5x6 ||
				 power == TypePower.COMBO_BOMB_6x5 ||
					power == TypePower.COMBO_CROSS_LINE ||
					power == TypePower.COMBO_LINE_3_HOR ||
					power == TypePower.COMBO_LINE_3_VER;
		}

		private bool isSuperBooster(TypePower power)
		{
			return power == TypePower.BOOSTER_SUPER || power == TypePower.COMBO_SUPER_BOMB
				|| power == TypePower.COMBO_SUPER_LINES || power == TypePower.COMBO_SUPER_DUPER;
		}

		private bool isSpecialBooster(TypePower power)
		{
			return power == TypePower.POWER_UP_SWAP || power == TypePower.POWER_UP_AREA_3;
		}

		/// <summary>
		/// Asks boosterSuper which boxes the super effect covers, then converts them into units.
		/// </summary>
		private Package buildBoosterSuperPackage(BoosterFeatures features,Package package = null)
		{
			List<IBox> elements = boosterSuper.activation(target,field,features.performers);
			
			return buildSuperBoosterPackage(elements, features,package);
		}

		/// <summary>
		/// Sets a state only on a freshly created package; a reused chain package keeps the state
		/// it already had. BOOSTER_SUPER packages are typed BOOSTER but their units are activated
		/// as MATCH. Super combos are typed BOOSTER_COMBO and carry a pre-modification package, and
		/// all their cursors become combo-piece cursors.
		/// </summary>
		private Package buildSuperBoosterPackage(List<IBox> elements,BoosterFeatures features, Package package = null)
		{
			if(package == null)
			{
				package = new Package();
				if(features.packageState == PackageState.ACTIVE)
				{
					package.packageState = PackageState.ACTIVE;
				}
				else
				{
					package.packageIndex = indexPassivePackage;
					package.packageState = PackageState.PASSIVE;
					indexPassivePackage++;
				}
			}
			package.numberIteration = features.numberIteration;
			package.typePower = features.power;

			switch(features.power)
			{
			        case TypePower.BOOSTER_SUPER:
                          	package.typePackage = TypeActionPackage.BOOSTER;

						ActivationFeature aFa = new ActivationFeature();
            				aFa.numberIteration = features.numberIteration;
						aFa.packageType = TypeActionPackage.MATCH;
						aFa.powerType = features.power;
            				aFa.package = package;            		
            				
						buildElementsForSuperBooster(aFa,features,package,elements);

				            return package;
			

				case TypePower.COMBO_SUPER_LINES:
				case TypePower.COMBO_SUPER_BOMB:
				case TypePower.COMBO_SUPER_DUPER:
					package.typePackage = TypeActionPackage.BOOSTER_COMBO;
					package.preModification = createPreModificationForSuperBooster(elements);

					ActivationFeature aF = new ActivationFeature();
					aF.numberIteration = features.numberIteration;
					aF.packageType = TypeActionPackage.BOOSTER;
					aF.powerType = features.power;
					aF.package = package;

					buildElementsForSuperBooster(aF, features,package,elements);
				
					for(int i = 0; i < package.cursorsUnits.Count; i++)
				    {
					    package.cursorsUnits[i].type = TypeCursorUnit.CURSOR_PIECE_COMBOB;
				    }

					return package;
			}

			// Only reached for non-super powers, which managerBuildBooster never sends here.
			return null;
		}

		/// <summary>
		/// Swap produces its own position-exchange package. Area-3 ignores the performers and fills
		/// the standard builder with whatever boxes boosterArea3 returns.
		/// </summary>
		private Package buildSpecialBoosterPackage(BoosterFeatures feature,Package package = null)
		{
			List<IBox> elements = null;

			switch(feature.power)
			{
			case TypePower.POWER_UP_SWAP:
				elements = boosterSwap.activation(target,field,feature.performers);
				return buildPackageForSwapBooster(elements,feature);
			
			case TypePower.POWER_UP_AREA_3:
				elements = boosterArea3.activation(target,field,new PVector2[0]);
				break;
			}

			return buildBoosterPackageStandardActivation(elements, feature, package);
		}

		/// <summary>
		/// Records an UPDATE_POWER unit for each still-active element in the list after the first
		/// entry, then deactivates it and marks it for removal. Because passiveActivationBoosters
		/// skips inactive and removed elements, these boosters are absorbed by the combo rather
		/// than fired again.
		/// </summary>
		private Package createPreModificationForSuperBooster(List<IBox> elements)
		{
			Package pack = new Package ();
			pack.typePackage = TypeActionPackage.PRE_MODIFIER;
			for(int i = 1; i < elements.Count; i++)
			{
				if(elements[i].element.active == false){continue;}

				// A 3x3 bomb with multiplier 0 is given 1 here, as in the other builders, before
				// its state is snapshotted.
				if(elements[i].element.power == TypePower.BOOSTER_BOMB_3x3 && elements[i].element.multiplier == 0)
				{
					elements[i].element.multiplier = 1;
				}
				ActionUnit unit = new ActionUnit();
				unit.typeModified = TypeModified.UPDATE_POWER;
				unit.color = elements[i].element.color;
				unit.element = GElement.convertToGObject(elements[i].element);
				pack.packageUnits.Add(unit);
				
				elements[i].element.active = false;
				elements[i].element.remove = true;
			}

			return pack;
		}

		/// <summary>
		/// Turns the boxes hit by a super booster into units, adds cursors for the performer cells,
		/// and credits the total score at the end. Performer cursors for powered pieces are added
		/// before their units, so the later id matching can attach each unit to its cursor.
		/// </summary>
		private void buildElementsForSuperBooster(ActivationFeature aF,BoosterFeatures bF,Package resultPackage,List<IBox> elements)
		{
			foreach(IBox box in elements)
			{
				IElement element = box.element;

				if(element == null){continue;}

				if(element.power == TypePower.BOOSTER_BOMB_3x3 && element.multiplier == 0)
				{
					element.multiplier = 1;
				}
				
				// The super piece itself scores nothing; its points are zeroed and recordScore is
				// switched off for its activation.
				if(bF.isPerformers(box.position) && element.power == TypePower.BOOSTER_SUPER) 
				{
					CursorUnit cursor = new CursorUnit();
					cursor.type = TypeCursorUnit.CURSOR_BOOSTER;
					cursor.element = GElement.convertToGObject(element);

					aF.recordScore = false;
					ActionUnit actionUnit = sDeleteItems.activationElement(box,aF);
					actionUnit.numberPoints = 0;
					actionUnit.offsetPosition = getRelativeOffset(bF.centerAction,actionUnit.element.position);
					// The element's number moves into the unit's idx and is then reset to 0 on the
					// element.
					actionUnit.idx = element.number;
					cursor.packageUnit = actionUnit;
					element.number = 0;

					resultPackage.packageUnits.Add(actionUnit);
					resultPackage.cursorsUnits.Add(cursor);
				}
				else
				{
					// The other piece of a combo gets a cursor with no unit yet; the loops below
					// fill it in when they reach the unit with the same element id.
					if(bF.isPerformers(box.position) && element.power != TypePower.NONE) 
					{
						CursorUnit cursor = new CursorUnit();
						cursor.type = TypeCursorUnit.CURSOR_PIECE_COMBOB;
						cursor.element = GElement.convertToGObject(element);
						resultPackage.cursorsUnits.Add(cursor);
					}

					// Plain, locked and frozen elements are deleted directly with score recorded.
					if(element.power == TypePower.NONE || element.property.typeElement == TypeElement.LOCKED || element.property.typeElement == TypeElement.FREEZE) 
					{
						aF.recordScore = true;
						ActionUnit actionUnit = sDeleteItems.activationElement(box,aF);
						actionUnit.offsetPosition = getRelativeOffset(bF.centerAction,actionUnit.element.position);
						actionUnit.idx = element.number;
						element.number = 0;

						resultPackage.packageUnits.Add(actionUnit);

						// Attaches the unit to the first cursor that still has no unit and shows
						// the same element id.
						for(int i = 0; i < resultPackage.cursorsUnits.Count; i++)
						{
							if(resultPackage.cursorsUnits[i].packageUnit == null)
							{
								if(resultPackage.cursorsUnits[i].element.id == actionUnit.element.id)
								{
									resultPackage.cursorsUnits[i].packageUnit = actionUnit;
									break;
								}
							}
						}
					}
					else// chain structure -  JEWEL
					{

						// Any other element becomes a chain unit with an empty BOOSTER package for
						// managerChainBoosterReaction to fill.
						Package chainPack = new Package ();
						chainPack.numberIteration = bF.numberIteration;
						chainPack.typePackage = TypeActionPackage.BOOSTER;
						chainPack.typePower = box.element.power;
						chainPack.colorMatch = PaletteConfig.convertColorWithIndent(box.element.color);
						
						ActionUnit unit = new ActionUnit();
						unit.color = PaletteConfig.convertColorWithIndent(box.element.color);
						unit.idx = box.element.number;
						unit.parent = resultPackage;
						unit.typeModified = TypeModified.UPDATE_POWER;
						unit.element = GElement.convertToGObject(box.element);
						unit.lastState = GElement.convertToGObject(box.element);
						unit.offsetPosition = getRelativeOffset(bF.centerAction,unit.element.position);
						unit.chain = chainPack;
						chainPack.parent = unit;
						
						box.element.number = 0;

						aF.recordScore = true;
						sDeleteItems.activationImpactElements(box,unit,aF);
						
						resultPackage.packageUnits.Add(unit);

						for(int i = 0; i < resultPackage.cursorsUnits.Count; i++)
						{
							if(resultPackage.cursorsUnits[i].packageUnit == null)
							{
								if(resultPackage.cursorsUnits[i].element.id == unit.element.id)
								{
									resultPackage.cursorsUnits[i].packageUnit = unit;
									break;
								}
							}
						}
					}
				}
			}
		
			if(target != null)
			{
				target.incValue(TypeTrSetting.USER_SCORE, resultPackage.score);
			}
		}

		/// <summary>
		/// Fires the registered mask around the centre cell only. The combo modifier then adjusts
		/// the performer elements, and the standard builder turns the hit boxes into units.
		/// </summary>
		private Package buildBoosterMaskPackge(BoosterFeatures features,Package resultPackage = null)
		{
			BoosterMask booster = getBoosterByType(features.power);
			
			List<IBox> elements = booster.activation(target,field,new PVector2[]{features.centerAction});
			                                         
			features.power = booster.typePower;
                                                                                        
			buildBoosterMaskComboModifier(features.power,features.performers);
		
			return buildBoosterPackageStandardActivation(elements,features,resultPackage);
		}
		
		/// <summary>
		/// Needs at least two performers and does nothing otherwise. For line-3 combos the first of
		/// the two that is a 3x3 bomb gets layer 0, which keeps it out of actionPhaseOfBooster. For
		/// bomb combos the first performer takes the combo power with multiplier 1, so that pass
		/// can later fire it as a 5x6 or 6x5 bomb.
		/// </summary>
		private void buildBoosterMaskComboModifier(TypePower power,PVector2[] args)
		{
			if(args == null || args.Length < 2)
			{
				return;
			}
			
			IElement elementA = field.getBox(args[0]).element;
			IElement elementB = field.getBox(args[1]).element;

			switch(power)
			{
				case TypePower.COMBO_LINE_3_HOR:
				case TypePower.COMBO_LINE_3_VER:
					if(elementA.power == TypePower.BOOSTER_BOMB_3x3)
					{
						elementA.property.numberLayer = 0;
					}
					else if(elementB.power == TypePower.BOOSTER_BOMB_3x3)
					{
						elementB.property.numberLayer = 0;
					}
					break;

				case TypePower.COMBO_BOMB_6x5:
				case TypePower.COMBO_BOMB_5x6:
					elementA.power = power;
					elementA.multiplier = 1;
					break;

			}


		}

		/// <summary>
		/// Builds two UPDATE_POSITION units for the swapped pair. Each box is first moved to the
		/// other performer's cell to capture lastState and then put back on its own performer cell
		/// to capture element. Requires at least two boxes and two performers. Unlike the other
		/// builders, it gives no score and no typePackage.
		/// </summary>
		private Package buildPackageForSwapBooster(List<IBox> elements,BoosterFeatures features)
		{
			Package pack = new Package ();
			pack.numberIteration = features.numberIteration;
			pack.typePower = features.power;
			pack.packageState = PackageState.ACTIVE;

			ActionUnit unit = new ActionUnit ();
			unit.idx = 0;
			unit.typeModified = TypeModified.UPDATE_POSITION;
			unit.parent = pack;
			elements[0].position = features.performers[1];
			unit.lastState = GElement.convertToGObject(elements[0].element);
			elements[0].position = features.performers[0];
			unit.element = GElement.convertToGObject(elements[0].element);
			pack.packageUnits.Add(unit);
			
			unit = new ActionUnit ();
			unit.idx = 1;
			unit.typeModified = TypeModified.UPDATE_POSITION;
			unit.parent = pack;
			elements[1].position = features.performers[0];
			unit.lastState = GElement.convertToGObject(elements[1].element);
			elements[1].position = features.performers[1];
			unit.element = GElement.convertToGObject(elements[1].element);
			pack.packageUnits.Add(unit);
			
			return pack;
		}

		/// <summary>
		/// Shared builder for mask, combo-mask and area-3 boosters. It creates the package unless
		/// one is passed in, always sets the ACTIVE or PASSIVE state, and turns each hit box into a
		/// unit. Performer cells get a zero-point cursor unit. Plain, locked or frozen elements,
		/// and empty cells whose substrate still has layers, are deleted directly. Any other box
		/// becomes a chain unit for the nested booster it holds.
		/// </summary>
		private Package buildBoosterPackageStandardActivation(List<IBox> elements,BoosterFeatures features, Package resultPackage = null)
		{
			if(resultPackage == null)
			{
				if(features.power == TypePower.POWER_UP_AREA_3)
				{
					resultPackage = new FrobscottlePackage ();
				}
				else
				{
					resultPackage = new Package ();
				}
				resultPackage.numberIteration = features.numberIteration;
				resultPackage.typePackage = features.typeAction;
				resultPackage.typePower = features.power;
				// The first box decides the package colour, and an empty first box gives colour 0;
				// elements must not be empty.
				resultPackage.colorMatch = PaletteConfig.convertColorWithIndent(elements[0].element == null ? 0 : elements[0].element.color);
			}

			if(features.packageState == PackageState.ACTIVE)
			{
				resultPackage.packageState = PackageState.ACTIVE;
			}
			else
			{
				resultPackage.packageIndex = indexPassivePackage;
				resultPackage.packageState = PackageState.PASSIVE;
				indexPassivePackage++;
			}

			if(resultPackage.packageUnits == null)
			{
				resultPackage.packageUnits = new List<ActionUnit> ();
			}

			if(resultPackage.packageState == PackageState.INIT)
			{
				resultPackage.packageIndex = indexPassivePackage;
				resultPackage.packageState = PackageState.PASSIVE;
				indexPassivePackage++;
			}

			ActivationFeature aF = new ActivationFeature ();

			aF.recordScore = false;
			aF.numberIteration = features.numberIteration;
			aF.packageType = TypeActionPackage.BOOSTER;
			aF.powerType = features.power;
			aF.package = resultPackage;

			foreach(IBox box in elements)
			{
				IElement element = box.element;

				// A 3x3 bomb with multiplier 0 is set to 1 before it is activated or snapshotted.
				if(element != null && element.power == TypePower.BOOSTER_BOMB_3x3 && element.multiplier == 0)
				{
					element.multiplier = 1;
				}

				if(features.isPerformers(box.position) == true) 
				{
					CursorUnit cursor = new CursorUnit();
					cursor.type = TypeCursorUnit.CURSOR_BOOSTER;
					cursor.element = GElement.convertToGObject(element);

					aF.recordScore = false;
					ActionUnit actionUnit = sDeleteItems.activationElement(box,aF);
					actionUnit.numberPoints = 0;
					actionUnit.offsetPosition = getRelativeOffset(features.centerAction,actionUnit.element.position);
					actionUnit.idx = element.number;
					cursor.packageUnit = actionUnit;
					element.number = 0;

					resultPackage.packageUnits.Add(actionUnit);
					resultPackage.cursorsUnits.Add(cursor);
				}
				else if((element != null && (element.power == TypePower.NONE || element.property.typeElement == TypeElement.LOCKED || element.property.typeElement == TypeElement.FREEZE))
					  || (element == null && box.substrate != null && box.substrate.numberLayer > 0) ) 
				{
					aF.recordScore = true;
					ActionUnit actionUnit = sDeleteItems.activationElement(box,aF);
					actionUnit.offsetPosition = getRelativeOffset(features.centerAction,box.position);
					if(element != null)
					{
						actionUnit.idx = element.number;
						element.number = 0;
					}
					else
					{
						// An empty cell hit for its substrate takes its idx from the substrate's
						// number, which is then reset to 0.
						actionUnit.idx = box.substrate.number;
						box.substrate.number = 0;
					}
					resultPackage.packageUnits.Add(actionUnit);
				}
				else// chain structure -  JEWEL
				{
					Package chainPack = new Package ();
					chainPack.numberIteration = features.numberIteration;
					chainPack.typePackage = TypeActionPackage.BOOSTER;
					chainPack.typePower = box.element.power;
					chainPack.colorMatch = PaletteConfig.convertColorWithIndent(box.element.color);

						ActionUnit unit = new ActionUnit();
						unit.idx = box.element.number;
						unit.parent = resultPackage;
						unit.color = box.element.color;
						unit.typeModified = TypeModified.CURSOR;
						unit.element = GElement.convertToGObject(box.element);
						unit.lastState = GElement.convertToGObject(box.element);
						unit.offsetPosition = getRelativeOffset(features.centerAction,unit.element.position);
						unit.chain = chainPack;
						chainPack.parent = unit;

						box.element.number = 0;

						aF.recordScore = true;
						sDeleteItems.activationImpactElements(box,unit,aF);

						resultPackage.packageUnits.Add(unit);
				}

			}

			// Area-3 packages are FrobscottlePackage instances and need their parts built after
			// all units exist.
			if(features.power == TypePower.POWER_UP_AREA_3)
			{
				(resultPackage as FrobscottlePackage).createFrobscottleParts();
			}

			if(target != null)
			{
				target.incValue(TypeTrSetting.USER_SCORE, resultPackage.score);
			}
			
			return resultPackage;
		}

		/// <summary>
		/// Used by the slow-bomb phase. The bomb's multiplier serves as the iteration number in
		/// place of the shared counter, and its own cell is both centre and sole performer. No
		/// state is requested, so the package comes out PASSIVE.
		/// </summary>
		private Package managerBuildBooster(IBox box)
		{
			BoosterFeatures bF = new BoosterFeatures ();
			bF.numberIteration = box.element.multiplier;
			bF.centerAction = box.position;
			bF.power = box.element.power;
			bF.performers = new PVector2[]{ box.position };

			return managerBuildBooster(bF);
		}

		/// <summary>
		/// For each nested chain package, clears the marks on the cell that holds the chain's
		/// parent unit and then fires that booster into the existing chain package. Clearing the
		/// marks first lets the booster's own cell be activated even though it was marked when it
		/// was first hit.
		/// </summary>
		private void managerChainBoosterReaction(Package package)
		{
			List<Package> packagesBoosters = package.findChainPackages();
			if(packagesBoosters == null)
			{
				return;
			}

			for(int i = 0; i < packagesBoosters.Count; i++)
			{
				Package pack = packagesBoosters[i];
				IBox box = field.getBox(pack.parent.element.position);
				box.resetElementMarks();
				
				BoosterFeatures bF = new BoosterFeatures();
				bF.numberIteration = pack.numberIteration;
				bF.centerAction = pack.parent.element.position;
				bF.power = pack.typePower;
				bF.performers = new PVector2[]{ bF.centerAction };

				managerBuildBooster(bF,pack);
			}
		}

		/// <summary>
		/// Returns posB relative to posA, for example (5,4) - (3,1) = (2,3).
		/// </summary>
		private PVector2 getRelativeOffset(PVector2 posA, PVector2 posB)
		{
			return posB - posA;
		}

		/// <summary>
		/// Adds a CREATE unit and cursor that place a new booster after a match. Nothing happens
		/// for non-match packages, for the constant colour, for shapes with no tied booster, or
		/// when no cell can be chosen. All unit offsets are then re-centred on the chosen cell.
		/// </summary>
		private void tryCreateBoosterByMatch(Package package)
		{
			if(package.typePackage != TypeActionPackage.MATCH)
			{
				return;
			}

			if(package.colorMatch == COLOR_TRONGGLEHUMPERS)
			{
				return;
			}

			TypePower typeBooster = sConnectorDesigns.findTiedMatchBooster(convertMatchType(package.typeMatch));
			if(typeBooster == TypePower.NONE)
			{
				return;
			}

			ActionUnit unitMatch = findPointMatch(package);

			if(unitMatch == null)
			{
				return;
			}

			IBox box = field.getBox(unitMatch.element.position);

			PVector2 centerPos = new PVector2(box.position);
			foreach(ActionUnit unit in package.packageUnits)
			{
				unit.offsetPosition = getRelativeOffset(centerPos,unit.element.position);
			}

			// The new element is a jewel created in the chosen box and registered with the element
			// cache before its colour is set.
			IElement element = sCreateElements.createElement(TypeElement.JEWEL,box);
			element.create = true;
			element.power = typeBooster;
			sCreateElements.addElementToCache(element);

			if(typeBooster == TypePower.BOOSTER_SUPER)
			{
				// Super boosters carry colour 0; other boosters keep the match colour with the
				// indent removed.
				element.color = 0;
			}
			else
			{
				element.color = PaletteConfig.covertColorWithoutIndent(unitMatch.element.color);
			}

			if(element.power == TypePower.BOOSTER_BOMB_3x3)
			{
				// New 3x3 bombs start at layer 2, while actionPhaseOfBooster only fires bombs at
				// layer 1.
				element.property.numberLayer = 2;
			}

			ActionUnit unitCreate = new ActionUnit();
			unitCreate.parent = package;
			unitCreate.typeModified = TypeModified.CREATE;
			unitCreate.element = GElement.convertToGObject(element);

			CursorUnit cursorUnit = new CursorUnit();
			cursorUnit.type =TypeCursorUnit.CURSOR_CREATE;
			cursorUnit.element = GElement.convertToGObject(element);
			cursorUnit.packageUnit = unitCreate;

			package.packageUnits.Add(unitCreate);
			package.cursorsUnits.Add(cursorUnit);
		}

		/// <summary>
		/// MATCH3 packages with no power score by the unit's element type. Any booster package, or
		/// a match with a power set, scores by the booster's power, except that blockers score 0
		/// there. Every other case scores 0.
		/// </summary>
		private int getNumberPointForElement(Package package, ActionUnit unit)
		{
			if(package.typePackage == TypeActionPackage.MATCH && 
			   package.typePower == TypePower.NONE &&
			   package.typeMatch == TypeMatchShape.MASK_MATCH3)
			{
				return sConnectorDesigns.findPointsPreProperty(unit.element.currentProperty.type);
			}
			else if(package.typePackage != TypeActionPackage.MATCH && isBlocker(unit.element) == false)
			{
				return sConnectorDesigns.findPointsPreBoosterItem(package.typePower);
			}
			else if(package.typePackage == TypeActionPackage.MATCH && package.typePower != TypePower.NONE
				&& isBlocker(unit.element) == false)
			{
				return sConnectorDesigns.findPointsPreBoosterItem(package.typePower);
			}
			return 0;
		}

		public bool isBlocker(GElement element)
		{
			switch(element.currentProperty.type)
			{
				case TypeElement.STONE:
				case TypeElement.LOCKED:
				case TypeElement.FREEZE:
				case TypeElement.PLAGUE:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Chooses the cell for a new booster. L and T shapes use their first unit unless that unit
		/// is a 3x3 bomb. Otherwise it takes the first unit lying on a move point that is not a 3x3
		/// bomb, and falls back to a random unit whose box is now empty. Returns null when no unit
		/// qualifies.
		/// </summary>
		private ActionUnit findPointMatch(Package package)
		{
			if( package.typeMatch == TypeMatchShape.MASK_L ||
			   package.typeMatch == TypeMatchShape.MASK_T)
			{
				if(package.packageUnits[0].element.power != TypePower.BOOSTER_BOMB_3x3)
				{
					return package.packageUnits[0];
				}
			}
			PVector2 tmp = new PVector2(package.packageUnits[0].element.position);
			if(pointsMatches != null)
			{
				foreach(ActionUnit unit in package.packageUnits)
				{
					foreach(PVector2 point in pointsMatches)
					{
						if(point.Equals(unit.element.position))
						{
							if(unit.element.power != TypePower.BOOSTER_BOMB_3x3 )
							{
								tmp.setValue(point);
								// Invalidates the consumed move point so that another shape
								// sharing it cannot claim the same cell.
								point.setValue(-1,-1);
								return unit;
							}
						}
					}
				}
			}
			List<ActionUnit> units = new List<ActionUnit> ();
			foreach(ActionUnit unit in package.packageUnits)
			{
				IBox box = field.getBox(unit.element.position);
				if(box == null)
				{
					continue;
				}
				if(box.element == null)
				{
					units.Add(unit);
				}
			}
			
			// A new Random is created on each call, and a unit is picked uniformly among the
			// empty-cell candidates.
			System.Random rnd = new System.Random ();
			
			if(units.Count > 0)
			{
				return units[rnd.Next(0,units.Count)];
			}

			return null;
		}
		
		/// <summary>
		/// Resets the elements marks of the field.
		/// </summary>
		private void resetElementsMarksInField()
		{
			for(int i = 0;i < field.size.i;i++)
			{
				for(int j = 0;j < field.size.j;j++)
				{
					IBox box = field.boxes[i,j];
					if(box != null)
					{
						box.resetElementMarks();
					}
				}
			}
		}

		/// <summary>
		/// Maps detector masks to package shape types; an unmapped mask gives NONE.
		/// </summary>
		private TypeMatchShape convertMatchType(TypeMatchMask type)
		{
			switch(type)
			{
				case TypeMatchMask.MASK_MATCH5_VER:
					return TypeMatchShape.MASK_MATCH5_VER;
				case TypeMatchMask.MASK_MATCH5_HOR:
					return TypeMatchShape.MASK_MATCH5_HOR;
				case TypeMatchMask.MASK_MATCH4_VER:
					return TypeMatchShape.MASK_MATCH4_VER;
				case TypeMatchMask.MASK_MATCH4_HOR:
					return TypeMatchShape.MASK_MATCH4_HOR;
				case TypeMatchMask.MASK_MATCH3:
					return TypeMatchShape.MASK_MATCH3;
				case TypeMatchMask.MASK_T:
					return TypeMatchShape.MASK_T;
				case TypeMatchMask.MASK_L:
					return TypeMatchShape.MASK_L;
			}
			return TypeMatchShape.NONE;
		}

		/// <summary>
		/// Reverse mapping used to look up tied boosters; an unmapped shape gives a mask value of
		/// -1.
		/// </summary>
		private TypeMatchMask convertMatchType(TypeMatchShape type)
		{
			switch(type)
			{
				case TypeMatchShape.MASK_MATCH3:
					return TypeMatchMask.MASK_MATCH3;
				case TypeMatchShape.MASK_MATCH4_HOR:
					return TypeMatchMask.MASK_MATCH4_HOR;
				case TypeMatchShape.MASK_MATCH4_VER:
					return TypeMatchMask.MASK_MATCH4_VER;
				case TypeMatchShape.MASK_MATCH5_HOR:
					return TypeMatchMask.MASK_MATCH5_HOR;
				case TypeMatchShape.MASK_MATCH5_VER:
					return TypeMatchMask.MASK_MATCH5_VER;
				case TypeMatchShape.MASK_T:
					return TypeMatchMask.MASK_T;
				case TypeMatchShape.MASK_L:
					return TypeMatchMask.MASK_L;
			}
			return (TypeMatchMask)(-1);
		}		
	}
}
