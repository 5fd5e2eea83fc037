/*
 * Tracks life regeneration as absolute timestamps in milliseconds counted from DateTime.MinValue
 * and stores them on the current player, both as a device-clock target and, when a server time is
 * given, a server-clock target for full lives. UpdateTimeline, run from Initialize, fills the
 * per-slot durations that every other method indexes, so it must run first. The add and remove
 * methods shift or rebuild those targets by slot durations. GetTimer reconciles the local target
 * with the server one and saves the player. GetAmountLifesByTime turns remaining time into a life
 * count plus the time to the next life, which the remove methods pass on as notification delays.
 */
namespace Modules.App.Services.Client
{
	using Modules.App.Data.Users;
	using Modules.App.Services.Base;
	using Modules.App.Services.Network.Data;
	using System;

	public class TimeLifeController : ServiceBase
	{
		/// <summary>
		/// Sizes both slot arrays; every loop over _timeForLifes.Length walks all six entries.
		/// </summary>
		private const int MaxTimeline = 6;

		/// <summary>
		/// Read through the injected player model on each access, so no player reference is held
		/// here.
		/// </summary>
		private Player _currentPlayer
		{
			get { return this._appInject.PlayerModel.CurrentPlayer; }
		}

		/// <summary>
		/// Milliseconds per slot: index n is the time to refill from n lives to n+1, as RemoveLife
		/// shows by adding the entry at the already lowered Lifes.
		/// </summary>
		private long[] _timeForLifes;
		public int[] SecondsForLifes;

		/// <summary>
		/// Ten thousand ticks, so Ticks divided by this gives whole milliseconds.
		/// </summary>
		private long _ticksPerMillisecond
		{
			get { return System.TimeSpan.TicksPerMillisecond; }
		}

		public TimeLifeController()
		{
		}

		public override void Initialize()
		{
			base.Initialize();
			this.UpdateTimeline();
		}

		public void UpdateTimeline()
		{
			if (this.SecondsForLifes == null)
			{
				this.SecondsForLifes = new int[MaxTimeline];
			}

			if (this._timeForLifes == null)
			{
				this._timeForLifes = new long[MaxTimeline];
			}

			// Index 5 is not assigned here, so unless set through the public field it stays zero,
			// and so does its millisecond slot, which adds nothing to any sum.
			this.SecondsForLifes[0] = ConstantStatic.Live1RegenerationTimer;
			this.SecondsForLifes[1] = ConstantStatic.Live2RegenerationTimer;
			this.SecondsForLifes[2] = ConstantStatic.Live3RegenerationTimer;
			this.SecondsForLifes[3] = ConstantStatic.Live4RegenerationTimer;
			this.SecondsForLifes[4] = ConstantStatic.Live5RegenerationTimer;
			for (int i = 0; i < this.SecondsForLifes.Length; i++)
			{
				// For example, 1800 seconds becomes 1,800,000 ms.
				this._timeForLifes[i] = this.GetLongTime(SecondsForLifes[i]);
			}
		}

		public bool AddLife(long timeFromServer)
		{
			if (!this._appInject.PlayerModel.AddLife())
				return false;
			// GetTimer must run first: with a server time it rewrites the local target and saves
			// it, and it returns the milliseconds still left to full lives.
			var diffInTime = this.GetTimer(timeFromServer);
			// Strips whole slots from the top and keeps the part of the slot now refilling; with
			// 30-minute slots and 45 minutes left, index 5 removes 0, index 4 leaves 15 minutes,
			// index 3 stops, and the target moves 15 minutes earlier.
			for (var i = this._timeForLifes.Length-1; i >= 0 ; i--)
			{
				if (diffInTime - this._timeForLifes[i] < 0)
					break;
				diffInTime -= this._timeForLifes[i];
			}
			this._currentPlayer.TimeToFullLifes -= diffInTime;
			if (timeFromServer != 0)
				this._currentPlayer.TimeToFullLifesServer -= diffInTime;
			if (this._currentPlayer.TimeToFullLifes < 0) // no negative time
				this._currentPlayer.TimeToFullLifes = 0;
			if (this._currentPlayer.TimeToFullLifesServer < 0) // no negative time
				this._currentPlayer.TimeToFullLifesServer = 0;
			return true;
		}

		public bool AddLifes(int numberLifes, long timeFromServer)
		{
			if (!this._appInject.PlayerModel.AddLifes(numberLifes))
				return false;

			timeFromServer = this.UnixTimeStampConvert(timeFromServer);
			long timerLifes = this.GetCurrentTime();
			// Rebuilds the target from now instead of shifting it, so partial progress is dropped;
			// with Lifes at 3 and 30-minute slots, indices 5, 4 and 3 give now plus 60 minutes.
			for (int i = this._timeForLifes.Length - 1; i >= this._currentPlayer.Lifes; i--)
			{
				timerLifes += this._timeForLifes[i];
				if (timeFromServer > 0)
				{
					timeFromServer += this._timeForLifes[i];
				}
			}

			this._currentPlayer.TimeToFullLifes = timerLifes;
			if (timeFromServer != 0)
			{
				this._currentPlayer.TimeToFullLifesServer = timeFromServer;
			}
			return true;
		}

		public bool RemoveLife(long timeFromServer)
		{
			if (!this._appInject.PlayerModel.RemoveLife())
				return false;

			// Zero means no timer is running, so regeneration counts from now; a nonzero target is
			// extended instead.
			if (this._currentPlayer.TimeToFullLifes == 0)
				this._currentPlayer.TimeToFullLifes = this.GetCurrentTime();

			if (timeFromServer != 0)
			{
				timeFromServer = this.UnixTimeStampConvert(timeFromServer);
				if (this._currentPlayer.TimeToFullLifesServer == 0)
					this._currentPlayer.TimeToFullLifesServer = timeFromServer;
			}

			// Lifes has already been lowered, so this adds the emptied slot, e.g. index 4 when
			// going from 5 to 4.
			this._currentPlayer.TimeToFullLifes += this._timeForLifes[this._currentPlayer.Lifes];
			if (timeFromServer != 0)
				this._currentPlayer.TimeToFullLifesServer += this._timeForLifes[this._currentPlayer.Lifes];

			this.SetLifeRestoreNotifications();

			return true;
		}

		/// <summary>
		/// Sets Lifes directly rather than through the player model, clamps it at zero and returns
		/// false only when no lives are left.
		/// </summary>
		public bool RemoveLifes(int numberLifes, long timeFromServer)
		{
			if (this._currentPlayer.Lifes == 0)
				return false;

			long timerFromClient = 0;
			int lifes = this._currentPlayer.Lifes - numberLifes;
			int lastLifes = this._currentPlayer.Lifes;
			if (lifes < 0)
				lifes = 0;
			this._currentPlayer.Lifes = lifes;
			// Sums the emptied slots; removing 2 of 5 lives adds indices 3 and 4.
			for (int i = lifes; i < lastLifes; i++)
			{
				timerFromClient += this._timeForLifes[i];
			}

			// A zero or already past target restarts from now, so the added time counts from the
			// present and not from an old timestamp.
			if (this._currentPlayer.TimeToFullLifes == 0 || this._currentPlayer.TimeToFullLifes - this.GetCurrentTime() < 0)
				this._currentPlayer.TimeToFullLifes = this.GetCurrentTime();

			if (timeFromServer != 0)
			{
				timeFromServer = this.UnixTimeStampConvert(timeFromServer);
				// Same rule for the server target, compared with the server's current time instead
				// of the device clock.
				if (this._currentPlayer.TimeToFullLifesServer == 0 || this._currentPlayer.TimeToFullLifesServer - timeFromServer < 0)
					this._currentPlayer.TimeToFullLifesServer = timeFromServer;
			}

			this._currentPlayer.TimeToFullLifes += timerFromClient;
			if (timeFromServer != 0)
				this._currentPlayer.TimeToFullLifesServer += timerFromClient;

			this.SetLifeRestoreNotifications();

			return true;
		}

		/// <summary>
		/// The stored value and DateTime.Now share the MinValue origin, so this yields the local
		/// moment of full lives, truncated to milliseconds.
		/// </summary>
		public System.DateTime GetTimeTarget()
		{
			if (this._currentPlayer.TimeToFullLifes == 0)
				return this.GetBeginDate();

			return this.GetBeginDate().AddMilliseconds(this._currentPlayer.TimeToFullLifes);
		}

		public long GetTimer(long timeFromServer)
		{
			long timerLifes = 0;
			if (timeFromServer != 0)
			{
				timeFromServer = this.UnixTimeStampConvert(timeFromServer);
				// Both values are on the server-derived scale, so their difference is the server's
				// view of the time left.
				timerLifes = (this._currentPlayer.TimeToFullLifesServer - timeFromServer);
				if (timerLifes < 0)
				{
					// Rebases the local target onto the device clock; a negative difference means
					// lives are already full, so the target becomes now.
					this._currentPlayer.TimeToFullLifes = this.GetCurrentTime();
				}
				else
				{
					this._currentPlayer.TimeToFullLifes = this.GetCurrentTime() + timerLifes;
				}
				this._appInject.PlayerCommands.SaveLocalPlayer(false);
			}
			else
			{
				// Can be negative when the target has passed or is zero; GetAmountLifesByTime
				// treats zero or less as full.
				timerLifes = this._currentPlayer.TimeToFullLifes - this.GetCurrentTime();
			}
			return timerLifes;
		}

		public void UpdateLifesByTimeServer(long timeFromServer, long timeLastRestoredLives, int numberLifes)
		{
			timeLastRestoredLives = this.UnixTimeStampConvert(timeLastRestoredLives);
			this._currentPlayer.Lifes = numberLifes;
			this._currentPlayer.TimeToFullLifesServer = this.GetPointEndServerTimer(numberLifes, timeLastRestoredLives);

			// The count written above is replaced by one derived from the remaining time.
			this.UpdateTimeProgressAndLifes(timeFromServer);
		}

		public DateTime UnixTimeStampToDateTime(long unixTimeStamp)
		{
			// Starts from the UTC epoch and converts to local time, matching the DateTime.Now
			// clock used by GetCurrentTime.
			System.DateTime dateTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
			dateTime = dateTime.AddSeconds(unixTimeStamp).ToLocalTime();
			return dateTime;
		}

		public long UnixTimeStampConvert(long unixTimeStamp)
		{
			return this.UnixTimeStampToDateTime(unixTimeStamp).Ticks / this._ticksPerMillisecond;
		}

		/// <summary>
		/// Also writes the derived life count; the returned DateTime encodes the time to the next
		/// life as an offset from MinValue.
		/// </summary>
		public DateTime UpdateTimeProgressAndLifes(long timeFromServer)
		{
			long timeMilliseconds = this.GetTimer(timeFromServer);

			this._currentPlayer.Lifes = this.GetAmountLifesByTime(ref timeMilliseconds); // calc lifes by time

			return this.GetBeginDate().AddMilliseconds(timeMilliseconds);
		}

		public DateTime UpdateTimeProgress(long timeFromServer)
		{
			long timeMilliseconds = this.GetTimer(timeFromServer);

			this.GetAmountLifesByTime(ref timeMilliseconds); // calc lifes by time

			return this.GetBeginDate().AddMilliseconds(timeMilliseconds);
		}

		public long GetCurrentTime()
		{
			return DateTime.Now.Ticks / this._ticksPerMillisecond;
		}

		/// <summary>
		/// MinValue has zero ticks, so the result is just seconds times 1000.
		/// </summary>
		public long GetLongTime(long seconds)
		{
			if (seconds == 0) return 0;
			DateTime targetDate = this.GetBeginDate();
			targetDate = targetDate.AddSeconds(seconds);
			return targetDate.Ticks / this._ticksPerMillisecond;
		}

		private DateTime GetBeginDate()
		{
			return DateTime.MinValue;
		}

		/// <summary>
		/// Server target for full lives; with numberLifes 2 it adds indices 2, 3 and 4 to the last
		/// restore time.
		/// </summary>
		private long GetPointEndServerTimer(int numberLifes, long timeLastRestoreLives)
		{
			if (numberLifes == 5)
				return timeLastRestoreLives;

			for (int i = numberLifes; i < 5; i++)
			{
				timeLastRestoreLives += this._timeForLifes[i];
			}
			return timeLastRestoreLives;
		}

		/// <summary>
		/// With index 5 at zero, 45 minutes left and 30-minute slots: index 5 drops lives to 4,
		/// index 4 leaves 15 minutes and 3 lives, index 3 returns 3 with the timer at 15 minutes
		/// until the next life.
		/// </summary>
		private int GetAmountLifesByTime(ref long timer)
		{
			if (timer <= 0)
			{
				timer = 0;
				return 5;
			}

			int i = this._timeForLifes.Length - 1;
			int lifes = 5;
			while (i >= 0)
			{
				if (timer - this._timeForLifes[i] < 0)
					return lifes;
				timer = timer - this._timeForLifes[i];
				i--;
				lifes--;
			}
			return 0;
		}

		private void SetLifeRestoreNotifications()
		{
			long currentTimeMilliseconds = this.GetCurrentTime();
			// Reduced below to the time until the next life; the unreduced difference is the delay
			// for all lives.
			long oneLifeMilliseconds = this._currentPlayer.TimeToFullLifes - currentTimeMilliseconds;
			GetAmountLifesByTime(ref oneLifeMilliseconds);

			DateTime beginDate = this.GetBeginDate();
			DateTime oneLifeRestoreTime = beginDate.AddMilliseconds(oneLifeMilliseconds);
			long allLifesMilliseconds = this._currentPlayer.TimeToFullLifes - currentTimeMilliseconds;
			DateTime allLifesRestoreTime = beginDate.AddMilliseconds(allLifesMilliseconds);

			// The ticks of MinValue plus an offset equal the offset itself, so each TimeSpan is
			// exactly that delay.
			_appInject.LocalNotificationsService.SetLifesRestoredNotifications(new System.TimeSpan(oneLifeRestoreTime.Ticks),
			                                                                   new System.TimeSpan(allLifesRestoreTime.Ticks));
		}
	}
}
