/*
 * Tracks a daily bonus streak stored on the current player. IsCanPickUpBonus checks whether the
 * player's next-bonus time has passed. PickUpBonus advances the streak index and moves the due
 * time forward in whole days, and CheckBonus resets the index when the due time lies a full day or
 * more in the past. Times are milliseconds counted from the start of year 1, that is DateTime
 * ticks divided by 10,000.
 */
using Modules.App.Data.Users;
using Modules.App.Services.Base;

namespace Modules.App.Services.Client {
	public class Bonus {
		public int type;
		public int number;
	}

	public class BonusController : ServiceBase {
		public BonusController() {
		}

		Bonus[] _bonuses;

		/// <summary>
		/// These properties read and write straight through to the current player, so the streak
		/// index and due time live on the Player object, not in this controller.
		/// </summary>
		private Player _currentPlayer { get { return _appInject.PlayerModel.CurrentPlayer; } }
		private int _indexBonus { get { return _currentPlayer.IndexBonus; } set { _currentPlayer.IndexBonus = value; } }
		private long _timeNextBonus { get { return _currentPlayer.TimeNextBonus; } set { _currentPlayer.TimeNextBonus = value; } }

		public void CheckBonus() {
			if (IsCanPickUpBonus()) {
				var date = new System.DateTime(1, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
				date = date.AddMilliseconds(_timeNextBonus);
				var now = System.DateTime.Now;

				var diff = date - now;
				// Days is negative only when the due time is at least 24 hours behind now. A due
				// time 30 hours ago gives -1 and resets the streak, while one 5 hours ago gives 0
				// and keeps it.
				if (diff.Days < 0) { //прошёл день
					_indexBonus = 0;
				}
			}
		}

		/// <summary>
		/// Each pickup moves the next-bonus time forward in whole days from the previous due time
		/// until it is in the future.
		/// </summary>
		public void PickUpBonus() {
			_indexBonus += 1;

			var timeUtc = new System.DateTime(1, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
			timeUtc = timeUtc.AddMilliseconds(_timeNextBonus);
			do {
				timeUtc = timeUtc.AddDays(1.0);
			} while (timeUtc.Ticks / System.TimeSpan.TicksPerMillisecond <= GetCurrentTime());

			_timeNextBonus = timeUtc.Ticks / System.TimeSpan.TicksPerMillisecond;


			if (_indexBonus > _bonuses.Length - 1) {
				_indexBonus = 0;
			}
		}

		/// <summary>
		/// True only when the stored due time is strictly earlier than the current local time in
		/// milliseconds.
		/// </summary>
		public bool IsCanPickUpBonus() {
			return _timeNextBonus - GetCurrentTime() < 0;
		}


		void CreateBaseTime() {
			// Builds today's local year, month and day at 03:00 by adding offsets to 1 January of
			// year 1, then stores that moment as the due time.
			var timeUtc = new System.DateTime(1, 1, 1, 3, 0, 0, System.DateTimeKind.Utc);
			var now = System.DateTime.Now;
			timeUtc = timeUtc.AddYears(now.Year - 1);
			timeUtc = timeUtc.AddMonths(now.Month - 1);
			timeUtc = timeUtc.AddDays(now.Day - 1);
			_timeNextBonus = timeUtc.Ticks / System.TimeSpan.TicksPerMillisecond;
		}


		long GetCurrentTime() {
			return System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond;
		}
	}
}
