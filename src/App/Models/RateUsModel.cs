/*
 * Holds the levels after which a rate-us prompt applies, plus a flag saying a prompt is pending,
 * and looks those levels up by number.
 */
#region

using System.Collections.Generic;
using Modules.App.Data.RateUs;
using Modules.App.Models.Base;

#endregion

namespace Modules.App.Models
{
    public class RateUsModel : ModelBase
    {
        private List<RateUsLevel> _rateUsLevels;
        private bool _isNeedRateUs;

        public bool IsNeedRateUs
        {
            get { return _isNeedRateUs; }
            set { _isNeedRateUs = value; }
        }

        public List<RateUsLevel> RateUsLevels
        {
            get { return _rateUsLevels; }
            set { _rateUsLevels = value; }
        }

        public RateUsLevel GetRateUsLevel(int levelNumber)
        {
            // List.Find returns the first match, or null when none matches, and HasRateUsLevel
            // relies on that null. The list must be assigned before any lookup.
            return _rateUsLevels.Find((RateUsLevel lvl) => lvl.Number == levelNumber);
        }

        public bool HasRateUsLevel(int levelNumber)
        {
            return GetRateUsLevel(levelNumber) != null;
        }

        public int LastRateUsLevelNumber()
        {
            // Starts at 0, so an empty list yields 0. For example, level numbers 5, 20 and 12 give
            // 20.
            int lastNumber = 0;
            for (int i = 0; i < _rateUsLevels.Count; i ++)
            {
                if (_rateUsLevels[i].Number > lastNumber)
                {
                    lastNumber = _rateUsLevels[i].Number;
                }
            }
            return lastNumber;
        }
    }
}
