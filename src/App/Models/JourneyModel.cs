/*
 * Holds the list of journeys, each with its level descriptions, and looks up a journey or a level
 * description by level number, or returns every level description as one flat list.
 */
using System.Collections.Generic;
using Modules.App.Data.Journeys;
using Modules.App.Data.Levels;
using Modules.App.Models.Base;

namespace Modules.App.Models
{
    public class JourneyModel : ModelBase
    {
        private List<Journey> _journeys;

        public JourneyModel()
        {
            _journeys = new List<Journey>();
        }

        public List<Journey> Journeys
        {
            get { return _journeys; }
            set { _journeys = value; }
        }

        /// <summary>
        /// The break only leaves the inner loop; the outer loop goes on, so if a level number
        /// appears in several journeys the last of them is returned. Returns null when no journey
        /// has the level.
        /// </summary>
        public Journey GetJourney(int levelNumber)
        {
            Journey journeyResult = null;
            foreach (var journey in _journeys)
            {
                var levels = journey.Levels;
                for(int i = 0, lenght = levels.Length; i < lenght; i++)
                {
                    var level = levels[i];
                    if(level.Number == levelNumber)
                    {
                        journeyResult = journey;
                        break;
                    }
                }
            }

            return journeyResult;
        }
        
        /// <summary>
        /// Same search as GetJourney, returning the level itself; with duplicate numbers the one in
        /// the last matching journey wins.
        /// </summary>
        public LevelDescription GetLevelDescription(int levelNumber)
        {
            LevelDescription levelDescription = null;
            foreach (var journey in _journeys)
            {
                var levels = journey.Levels;
                for(int i = 0, lenght = levels.Length; i < lenght; i++)
                {
                    var level = levels[i];
                    if(level.Number == levelNumber)
                    {
                        levelDescription = level;
                        break;
                    }
                }
            }

            return levelDescription;
        }

        /// <summary>
        /// Flattens all levels in journey order, then level order within each journey, into a new
        /// list.
        /// </summary>
        public List<LevelDescription> GetAllLevelDescriptions()
        {
            var levelDescriptions = new List<LevelDescription>();
            foreach (var journey in _journeys)
            {
                var levelDescriptionInJourney = journey.Levels;
                levelDescriptions.AddRange(levelDescriptionInJourney);
            }

            return levelDescriptions;
        }
    }
}
