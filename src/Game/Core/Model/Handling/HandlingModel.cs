/*
 * Tracks progress of the current handling phase. It counts elements still to fill against elements
 * filled, and packages to handle against packages handled. It also holds the packages and possible
 * matches being handled. Other code sets the targets, raises the counts and checks the Complete
 * properties. Reset sets everything back to zero, clears the lists in place and drops the single
 * match.
 */
using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.cmp;
using Modules.Game.Core.Context;
using Modules.Game.Core.Model.Base;

namespace Modules.Game.Core.Model.Handling
{
    public class HandlingModel : ModelBase
    {
        #region Variables
        #region Backing variables

        private int _needFillElementsCount;

        private int _filledElementsCount;

        private int _needHandlePackagesCount;

        private int _handledPackagedCount;

        private List<IPackage> _handlingPackages;

        private List<StepMatch> _handlingPossibleMatches;

        private StepMatch _handlingPossibleMatch;

        #endregion
        #endregion

        #region Constructors

        public HandlingModel(GameContext gameContext) : base(gameContext)
        {
        }

        #endregion

        #region Getters/Setters

        public int NeedFillElementsCount
        {
            get { return _needFillElementsCount; }
            set { _needFillElementsCount = value; }
        }

        public int FilledElementsCount
        {
            get { return _filledElementsCount; }
            set { _filledElementsCount = value; }
        }
        
        /// <summary>
        /// Uses equality, not greater-or-equal. With need 3, filled 3 is true, but filled 4 is
        /// false, and both at 0 after Reset is true.
        /// </summary>
        public bool FillingElementsComplete
        {
            get { return _needFillElementsCount == _filledElementsCount; }
        }

        public int NeedHandlePackagesCount
        {
            get { return _needHandlePackagesCount; }
            set { _needHandlePackagesCount = value; }
        }

        public int HandledPackagedCount
        {
            get { return _handledPackagedCount; }
            set { _handledPackagedCount = value; }
        }

        /// <summary>
        /// Follows the same equality rule as FillingElementsComplete. With need 2, handled 2 is
        /// true, and it is also true after Reset, before any target is set.
        /// </summary>
        public bool HandlingPackagesComplete
        {
            get { return _needHandlePackagesCount == _handledPackagedCount; }
        }

        /// <summary>
        /// The setter stores the caller's list itself, so Reset clears that same list for anyone
        /// else who holds it.
        /// </summary>
        public List<IPackage> HandlingPackages
        {
            get { return _handlingPackages; }
            set { _handlingPackages = value; }
        }

        public List<StepMatch> HandlingPossibleMatches
        {
            get { return _handlingPossibleMatches; }
            set { _handlingPossibleMatches = value; }
        }

        public StepMatch HandlingPossibleMatch
        {
            get { return _handlingPossibleMatch; }
            set { _handlingPossibleMatch = value; }
        }

        #endregion

        #region Initialize/Release

        /// <summary>
        /// Initialize is not overridden, so the lists stay null until a setter assigns them; the
        /// null checks cover that case.
        /// </summary>
        public override void Reset()
        {
            _needFillElementsCount = 0;
            _filledElementsCount = 0;
            _needHandlePackagesCount = 0;
            _handledPackagedCount = 0;

            if (_handlingPackages != null)
            {
                _handlingPackages.Clear();
            }

            if (_handlingPossibleMatches != null)
            {
                _handlingPossibleMatches.Clear();
            }

            _handlingPossibleMatch = null;
        }

        public override void Release()
        {
            // After Reset empties the lists, they are dropped, so the getters return null until
            // new lists are assigned.
            Reset();

            _handlingPackages = null;
            _handlingPossibleMatches = null;
        }

        #endregion
    }
}
