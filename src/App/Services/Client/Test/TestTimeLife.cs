/*
 * Scene harness that, on Awake, builds a PlayerModel with five lives and a TimeLifeController,
 * then logs a few date calculations. It measures the gap between two times on the same day in
 * milliseconds. It also rebuilds today's date at 03:00 the way the bonus code does and converts
 * that millisecond count back into a DateTime to show the round trip.
 */
using System;
using Modules.App.Models;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.App.Services.Client.Test
{
    public class TestTimeLife : MonoBehaviour
    {
        public PlayerModel PlayerModel;
        public TimeLifeController TimeLife;
        public Text target;
        public Text timer;
        public Text lifes;

        private int _numberLifes;

        private void Awake()
        {
            PlayerModel = new PlayerModel();
            PlayerModel.CurrentPlayer.Lifes = 5;
            TimeLife = new TimeLifeController();

            var startTime = new DateTime(2016, 7, 22, 3, 1, 0, DateTimeKind.Utc);
            var one = string.Format("Time1 = {0:HH:mm:ss}\n", startTime);
            var endTime = new DateTime(2016, 7, 22, 3, 0, 0, DateTimeKind.Utc);
            var two = string.Format("Time2 = {0:HH:mm:ss}\n", endTime);
            // The end time is one minute before the start time, so duration comes out as -60,000
            // ms.
            var duration = endTime.Ticks / System.TimeSpan.TicksPerMillisecond - startTime.Ticks / System.TimeSpan.TicksPerMillisecond;

            // Year, month and day are added as offsets to 1 January of year 1. This gives today's
            // local date at 03:00, still marked as UTC.
            var oldtime = new DateTime(1, 1, 1, 3, 0, 0, DateTimeKind.Utc);
            var now = DateTime.Now;
            oldtime = oldtime.AddYears(now.Year - 1);
            oldtime = oldtime.AddMonths(now.Month - 1);
            oldtime = oldtime.AddDays(now.Day - 1);

            var diffTime = oldtime.Ticks / System.TimeSpan.TicksPerMillisecond;
            var t2 = new DateTime(1, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // Adding the millisecond count back onto year 1 reproduces oldtime, because both
            // values are DateTime ticks divided by 10,000.
            t2 = t2.AddMilliseconds(diffTime);

            var diff = string.Format("Diff day {0}\n{1}", duration, t2);


            Debug.Log(DateTime.Now + "\n" + oldtime + "\n" + t2 + "\n" + diff);
        }

        private void Update()
        {
        }

        public void AddLife()
        {
        }

        public void AddLifes()
        {
        }

        public void RemoveLife()
        {
        }

        public void RemoveLifes()
        {
        }

        public void UpdateNumberLifes(string value)
        {
            _numberLifes = parseInt(value);
        }

        private int parseInt(string value)
        {
            // Null or empty input reads as 0, while any other non-numeric text makes int.Parse
            // throw.
            if (string.IsNullOrEmpty(value)) return 0;
            return int.Parse(value);
        }
    }
}
