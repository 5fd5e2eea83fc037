/*
 * Level pairs a LevelDescription, created in the constructor, with a LevelResult that stays null
 * until one is assigned. Number and ConfigNumber forward to the description; the statistic getters
 * forward to the result and report 0 or false while it is null.
 */
namespace Modules.App.Data.Levels
{
	#region using directives

	#endregion

	public class Level
	{
		#region fields ****************************************

		private LevelDescription _description;
		private LevelResult _result;

		public bool IsCurrent;

		#endregion

		#region propertyes ************************************

		public LevelDescription Description {
			get {
				return this._description;
			}

			set {
				this._description = value;
			}
		}

		public LevelResult Result {
			get {
				return this._result;
			}

			set {
				this._result = value;
			}
		}

		/// <summary>
		/// Reads and writes the shared description object, so changing Number here also changes it
		/// for anything else holding that same LevelDescription.
		/// </summary>
		public int Number {
			get {
				return _description.Number;
			}

			set {
				this._description.Number = value;
			}
		}

		public int ConfigNumber {
			get {
				return _description.ConfigNumber;
			}

			set {
				_description.ConfigNumber = value;
			}
		}

		/// <summary>
		/// The getters return 0 with no result, but the setters write straight into Result, so
		/// Result must be assigned before any statistic is set.
		/// </summary>
		public int AmountStars {
			get {
				return (this._result == null) ? 0 : this._result.AmountStars;
			}

			set {
				this._result.AmountStars = value;
			}
		}

		public int Scores {
			get {
				return (this._result == null) ? 0 : this._result.Scores;
			}

			set {
				this._result.Scores = value;
			}
		}

		public int PlayedTimes {
			
			get {
				return (this._result == null) ? 0 : this._result.PlayedTimes;
			}

			set {
				this._result.PlayedTimes = value;
			}
		}

		public int NumberOfWins {
			get {
				return (this._result == null) ? 0 : this._result.NumberOfWins;
			}

			set {
				this._result.NumberOfWins = value;
			}
		}

		public int NumberOfWinsWith3Stars {
			get {
				return (this._result == null) ? 0 : this._result.NumberOfWinsWith3Stars;
			}

			set {
				this._result.NumberOfWinsWith3Stars = value;
			}
		}

		public int NumberOfLose {
			get {
				return (this._result == null) ? 0 : this._result.NumberOfLose;
			}

			set {
				this._result.NumberOfLose = value;
			}
		}

		/// <summary>
		/// Derived from Scores, not from LevelResult.IsCompleted: a result with Scores 0 counts as
		/// not completed even if its own flag is true.
		/// </summary>
		public bool IsCompleted {
			get {
				return this._result != null && this._result.Scores > 0;
			}
		}

		public bool IsNewRecord {
			get {
				return this._result != null && this._result.IsNewRecord;
			}
		}

		#endregion

		#region public methods ********************************

		public Level() {
			this._description = new LevelDescription();
			this._result = null;
		}

		#endregion
	}
}
