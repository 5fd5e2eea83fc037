/*
 * Holds a level goal: a move or time limitation, star thresholds and a list of settings, each
 * counting progress toward one condition. Gameplay events are routed through incValue and
 * decValue, which change the first setting that matches and is not yet complete. checkTarget
 * derives completion from the non-optional settings, and calculateProgress gives each non-optional
 * item an equal share of the whole. Two caches build up on first use and are never cleared: the
 * user-score setting reference and the per-item share. Clone and CloneTarget deep-copy the
 * definition but not the runtime state.
 */
using System.Collections.Generic;

using m3core.v3.api;
using m3core.v3.type;
using m3core.v3.cmp;
using m3core.v3.service;

namespace m3core.v3.impl {
	public class Target : ITarget {
		/// <summary>
		/// Filled lazily by userScore; while no USER_SCORE setting exists it stays null and the
		/// search is repeated on every access.
		/// </summary>
		private TrSetting _userScoer;

		/// <summary>
		/// The limitation starts optional, so countImportantItem leaves it out of the item count
		/// unless that flag is changed later.
		/// </summary>
		public Target () {
			limitation = new TrLimitation ();
			limitation.optional = true;

			stars = new List<StarBorder> ();
			configuration = new List<TrSetting> ();
		}

		public bool complete { get; set; }
		public TypeTarget type { get; set; }
		public TrLimitation limitation { get; set; }
		public List<StarBorder> stars { get; set; }
		public List<TrSetting> configuration { get; set; }

		/// <summary>
		/// Finds the first USER_SCORE setting once and keeps that reference, even if configuration
		/// is replaced or edited afterwards.
		/// </summary>
		public TrSetting userScore {
			get {
				if (this._userScoer == null) {
					_userScoer = findSetting (TypeTrSetting.USER_SCORE);
				}
				return _userScoer;
			}
		}

		/// <summary>
		/// The added setting is optional, so it never blocks checkTarget and is not counted by
		/// calculateProgress.
		/// </summary>
		public void defaultConfiguration () {
			TrSetting d = new TrSetting ();
			d.type = TypeTrSetting.USER_SCORE;
			d.optional = true;
			configuration.Add (d);
		}

		/// <summary>
		/// The per-item share in percentageItem survives a reset; it depends only on optional
		/// flags, which a reset does not touch.
		/// </summary>
		public void resetProgress () {
			complete = false;
			limitation.reset ();
			foreach (StarBorder star in stars) {
				star.reset ();
			}
			foreach (TrSetting setting in configuration) {
				setting.reset ();
			}
		}

		/// <summary>
		/// Complete when every non-optional setting is complete; with none, the target counts as
		/// complete at once, and the limitation is not consulted.
		/// </summary>
		public void checkTarget () {
			complete = true;
			foreach (TrSetting setting in configuration) {
				if (!setting.optional && !setting.complete) {
					complete = false;
					break;
				}
			}
		}

		/// <summary>
		/// Requires a USER_SCORE setting; without one userScore is null and this call throws.
		/// </summary>
		public void checkStars () {
			foreach (StarBorder star in stars) {
				star.checkStart (this.userScore.collected);
			}
		}

		public int getStarsCount () {
			int count = 0;
			foreach (StarBorder star in stars) {
				if (star.complet) {
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// Counts thresholds strictly below score; with thresholds 100, 200 and 300 and a score of
		/// 200 the result is 1.
		/// </summary>
		public int getStarsCount (int score) {
			int count = 0;
			foreach (StarBorder star in stars) {
				if (star.numberPoints < score) {
					count++;
				}
			}
			return count;
		}

        /// <summary>
        /// percentageItem is the share 1/n given to each of the n non-optional items, and
        /// numberImportantItem is n; both stay 0 until calculateProgress first runs.
        /// </summary>
        private double percentageItem;
        private int numberImportantItem;

		/// <summary>
		/// Adds the limitation's part to each required setting's part, all at the same share; a
		/// non-optional limitation plus two required settings gives n = 3 and a share of about
		/// 0.333 each.
		/// </summary>
		public double calculateProgress () {
			initialcalculations ();
			double progress = limitation.calculateProgress (percentageItem);
			foreach (TrSetting setting in configuration) {
				if (!setting.optional) {
					progress += setting.calculateProgress (percentageItem);
				}
			}
			return progress;
		}
        /// <summary>
        /// Returns the amount collected toward the main counter of this target type, and 0 for
        /// other types; HIGHT_SCORE and CLEAR_FLOOR throw if their SCORE or FLOOR setting is
        /// missing.
        /// </summary>
        public int calculationProgressValue() {
            switch (this.type){
                case TypeTarget.HIGHT_SCORE:
				    TrSetting score = findSetting (TypeTrSetting.SCORE);
				    return score.collected;
                case TypeTarget.STANDOFF:
                    int number = 0;
                    for (int i = 0; i < configuration.Count; i++){
                        TrSetting setting = configuration[i];
                        if (setting.type == TypeTrSetting.ELEMENT){
                            number += setting.collected;
                        }
                    }
                    return number;
            case TypeTarget.CLOSE_THE_MOUTH:
                    int result = 0;
                    // Looks up each grab variant with color 0; a variant that no setting accepts
                    // is simply skipped.
                    TrSetting t0 = findSettingByArgs(0, TypeElement.GRAB);
                    if (t0 != null){
                        result += t0.collected;
                    }

                    t0 = findSettingByArgs(0, TypeElement.GRAB_1);
                    if (t0 != null){
                        result += t0.collected;
                    }

                    t0 = findSettingByArgs(0, TypeElement.GRAB_2);
                    if (t0 != null){
                        result += t0.collected;
                    }

                    t0 = findSettingByArgs(0, TypeElement.GRAB_3);
                    if (t0 != null){
                        result += t0.collected;
                    }
                    
                    return result;
            case TypeTarget.CLEAR_FLOOR:
				    TrSetting floor = findSetting (TypeTrSetting.FLOOR);
				    return floor.collected;
            }
            return 0;
        }
        /// <summary>
        /// Returns the fraction of the goal that one step is worth; the *100 and /100 cancel out,
        /// so the result is just a ratio. Example: jewel points 50 against needToCollected 1000
        /// gives 0.05, and STANDOFF settings needing 10 and 15 give 1/25 = 0.04. A zero total
        /// divides as a float and yields infinity rather than an exception.
        /// </summary>
        public float calculationPercentStep(ServiceConnectorDesigns sConnector){
			switch (this.type){
                case TypeTarget.HIGHT_SCORE:
				    TrSetting score = findSetting (TypeTrSetting.SCORE);
                    float need = sConnector.findPointsPreProperty(TypeElement.JEWEL);
                    return need * 100.0f / score.needToCollected / 100.0f;
                case TypeTarget.STANDOFF:
                    int number = 0;
                    for (int i = 0; i < configuration.Count; i++){
                        TrSetting setting = configuration[i];
                        if (setting.type == TypeTrSetting.ELEMENT){
                            number += setting.needToCollected;
                        }
                    }

                    return 1.0f * 100 / number / 100.0f;
            case TypeTarget.CLOSE_THE_MOUTH:
                    int result = 0;
                    TrSetting t0 = findSettingByArgs(0, TypeElement.GRAB);
                    if (t0 != null){
                        result += t0.needToCollected;
                    }

                    t0 = findSettingByArgs(0, TypeElement.GRAB_1);
                    if (t0 != null){
                        result += t0.needToCollected;
                    }

                    t0 = findSettingByArgs(0, TypeElement.GRAB_2);
                    if (t0 != null){
                        result += t0.needToCollected;
                    }

                    t0 = findSettingByArgs(0, TypeElement.GRAB_3);
                    if (t0 != null){
                        result += t0.needToCollected;
                    }
                    
                    return 1.0f * 100 / result / 100.0f;
                case TypeTarget.CLEAR_FLOOR:
				    TrSetting floor = findSetting (TypeTrSetting.FLOOR);
                    return 1.0f * 100 / floor.needToCollected / 100.0f;
            }
            return 0;
        }
        
		public void addExtraValue () {
			limitation.currentValue += limitation.extraValue;
		}

		public void incLimitation (int value) {
			limitation.currentValue += value;
		}

		public bool decLimitation () {
			return limitation.decValue ();
		}

		/// <summary>
		/// For USER_SCORE the user score always grows, but the result is true only when the value
		/// is also mirrored into a SCORE setting, which happens only for HIGHT_SCORE and STANDOFF
		/// targets. Any other type changes the first setting of that type, and only while it is
		/// incomplete.
		/// </summary>
		public bool incValue (TypeTrSetting type, int value) {
			if (type == TypeTrSetting.USER_SCORE) {
				userScore.collected += value;
				if (this.type == TypeTarget.HIGHT_SCORE || this.type == TypeTarget.STANDOFF) {
					TrSetting setting = findSetting (TypeTrSetting.SCORE);
					if (setting != null) {
						setting.collected += value;
						return true;
					}
				}
			} else {
				TrSetting setting = findSetting (type);
				if (setting != null && !setting.complete) {
					setting.collected += value;
					return true;
				}
			}
			return false;
		}

		public bool incValue (IElement element) {
			if (element == null) {
				return false;
			}
			return this.incValue (element.color, element.property.typeElement, 1);
		}

		public bool incValue (int color, TypeElement typeElement) {
			return this.incValue (color, typeElement, 1);
		}

		/// <summary>
		/// At most one setting changes: the first incomplete ELEMENT setting that accepts the color
		/// and element type. Once that setting completes, later matches go to the next accepting
		/// setting.
		/// </summary>
		public bool incValue (int color, TypeElement typeElement, int value) {
			foreach (TrSetting setting in configuration) {
				if (!setting.complete && setting.type == TypeTrSetting.ELEMENT) {
					if (setting.isValidElement (color, typeElement)) {
						setting.collected += value;
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Negates the value and reuses incValue, so the same rule applies: a setting that is
		/// already complete is not decremented.
		/// </summary>
		public bool decValue (TypeTrSetting type, int value) {
			return this.incValue (type, -value);
		}

		public bool decValue (IElement element) {
			if (element == null) {
				return false;
			}
			return this.incValue (element.color, element.property.typeElement, -1);

		}

		public bool decValue (int color, TypeElement typeElement) {
			return this.incValue (color, typeElement, -1);
		}

		public bool decValue (int color, TypeElement typeElement, int value) {
			return this.incValue (color, typeElement, -value);
		}

		/// <summary>
		/// Unlike incValue, this ignores completion, so it still returns true for a setting that is
		/// already finished.
		/// </summary>
		public bool isRecipeColor (int color, TypeElement typeElement) {
			foreach (TrSetting setting in configuration) {
				if (setting.type == TypeTrSetting.ELEMENT) {
					if (setting.isValidElement (color, typeElement)) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the first match in list order; a duplicate setting of the same type cannot be
		/// reached through this method.
		/// </summary>
		public TrSetting findSetting (TypeTrSetting type) {
			foreach (TrSetting setting in configuration) {
				if (setting.type == type) {
					return setting;
				}
			}
			return null;
		}

		public TrSetting findSettingByArgs (int color, TypeElement type) {
			foreach (TrSetting element in configuration) {
                if (element.type == TypeTrSetting.ELEMENT && element.isValidElement(color, type)){
                    return element;
                }
            }
            return null;
        }

        /// <summary>
        /// A positive numberImportantItem marks the values as computed. If there are no required
        /// items, the count stays 0, the count is redone on every call, and percentageItem remains
        /// 0.
        /// </summary>
        private void initialcalculations () {
			if (numberImportantItem > 0) {
				return;
			}
			countImportantItem ();
			if (numberImportantItem > 0) {
				percentageItem = (double)1 / (double)numberImportantItem;
			}
		}

		private void countImportantItem () {
			// The limitation counts as one item only when it is not optional.
			numberImportantItem = (limitation.optional) ? 0 : 1;

			foreach (TrSetting setting in configuration) {
				if (!setting.optional) {
					numberImportantItem++;
				}
			}
		}

		/// <summary>
		/// The copy starts incomplete and with empty caches, because complete and the cached fields
		/// are not carried over.
		/// </summary>
		public ITarget Clone () {
			ITarget target = new Target ();
			target.type = this.type;
			target.limitation = this.limitation.Clone ();

			for (int i = 0, size = stars.Count; i < size; i++) {
				target.stars.Add (stars [i].Clone ());
			}

			for (int i = 0, size = configuration.Count; i < size; i++) {
				target.configuration.Add (configuration [i].Clone ());
			}

			return target;
		}

		public Target CloneTarget () {
			Target target = new Target ();
			target.type = this.type;
			target.limitation = this.limitation.Clone ();

			for (int i = 0, size = stars.Count; i < size; i++) {
				target.stars.Add (stars [i].Clone ());
			}

			for (int i = 0, size = configuration.Count; i < size; i++) {
				target.configuration.Add (configuration [i].Clone ());
			}

			return target;
		}

	}
}
