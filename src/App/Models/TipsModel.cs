/*
 * Holds the tip list and picks a random tip, remembering it so the next pick can avoid repeating
 * it.
 */
#region

using System.Collections.Generic;
using Modules.App.Data.Tips;
using Modules.App.Models.Base;
using Common.Utils;

#endregion

namespace Modules.App.Models
{
    public class TipsModel : ModelBase
    {
	    private List<Tip> _tips;
	    private Tip _lastTip;

        public TipsModel()
        {
        }

		public List<Tip> Tips
		{
			get { return _tips; }
			set { _tips = value; }
		}

		public Tip LastTip
		{
			get { return _lastTip; }
			private set { _lastTip = value; }
		}

		public Tip GetRandomTip(bool notLast)
		{
			if (_tips == null)
			{
				return null;
			}
				
			// With a single tip, that tip is returned even when notLast is set, because there is
			// no other choice. This path also leaves LastTip unchanged.
			if (_tips.Count == 1)
			{
				return _tips[0];
			}
				
			Tip result;
			// When notLast is set, draws repeat until the pick differs from the previous tip.
			do
			{
				int rand = RandomUtils.RandomInt(0, _tips.Count, true);
				result = _tips[rand];
			}
			while (notLast && result == _lastTip);
			_lastTip = result;

			return result;
		}
    }
}
