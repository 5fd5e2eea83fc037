/*
 * Sways an object left and right around its starting local position along a sine wave. Its speed
 * and amplitude are picked at random once, at start.
 */
using UnityEngine;

namespace Modules.Map
{
    public class CloudsMoving : MonoBehaviour
    {
        private Vector3 _defPos;
        private float _speed;
        private float _timer;
        private float _amount;

        private void Start()
        {
            this._defPos = transform.localPosition;
            this._speed = Random.Range(0.011f, 0.033f);
            this._amount = Random.Range(40f, 55f);
        }

        private void Update()
        {
            // _timer counts cycles and wraps at 1, so one sway takes 1/_speed seconds: 0.02 gives
            // 50 s, swinging up to ±_amount in x.
            this._timer += Time.deltaTime * this._speed;
            if (this._timer > 1)
                this._timer = 0;

            var x = this._amount * Mathf.Sin(this._timer * 2 * Mathf.PI);
            var newPos = new Vector3(this._defPos.x + x, this._defPos.y, this._defPos.z);
            this.transform.localPosition = newPos;
        }
    }
}
