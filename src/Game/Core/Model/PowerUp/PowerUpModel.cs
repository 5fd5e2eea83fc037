/*
 * Records which power-up is active and whether input needs validating. Reset, Initialize and
 * Release all set them to TypePower.NO_POWER and false.
 */
using Modules.Game.Core.Context;
using Modules.Game.Core.Model.Base;
using m3core.v3.type;

namespace Modules.Game.Core.Model.PowerUp
{
    public class PowerUpModel : ModelBase
    {
        private TypePower _activePowerUp;
        private bool _needValidateInput;


        public PowerUpModel(GameContext gameContext) : base(gameContext)
        {

        }


        #region Public properties

        public TypePower ActivePowerUp
        {
            get { return _activePowerUp; }
            set { _activePowerUp = value; }
        }


        public bool NeedValidateInput
        {
            get { return _needValidateInput; }
            set { _needValidateInput = value; }
        }


        /// <summary>
        /// Derived, not stored: it is true for any value other than NO_POWER. After Reset it reads
        /// false, and once ActivePowerUp is set to a real power it reads true.
        /// </summary>
        public bool HasActivePowerUp
        {
            get { return _activePowerUp != TypePower.NO_POWER; }
        }

        #endregion


        #region Public members

        public override void Initialize()
        {
            Release();
        }


        public override void Reset()
        {
            _activePowerUp = TypePower.NO_POWER;
            _needValidateInput = false;
        }


        public override void Release()
        {
            Reset();
        }

        #endregion
    }
}
