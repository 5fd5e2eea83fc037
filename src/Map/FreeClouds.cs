/*
 * Moves a cloud sprite leftward across a local x span from -1350 to 1350 and brings it back in at
 * the right with a new random look each time it passes the left edge. Start records the base
 * height and scale, places the cloud at a random x and calls SetUpCloud. Update then moves it at
 * the current speed each frame and calls SetUpCloud again on every wrap.
 */
using UnityEngine;

namespace Modules.Map
{
	public class FreeClouds : MonoBehaviour
	{
		[SerializeField] private SpriteRenderer _spriteRenderer;
		[SerializeField] private Sprite[] _clouds;

		private float _speed = 30f;
		private Vector3 _position;
		private float _startY;
		private Vector3 _defScale;

		private const float Edge = -1350f;
		private const float DeltaY = 90f;
		private const float DeltaX = 250f;
		private const float DeltaScale = 15f;
		private const float DeltaScaleDelta = 3f;


		private void Start()
		{
			_position = transform.localPosition;
			_defScale = transform.localScale;
			_startY = _position.y;
			// The first x can be anywhere in the span, so clouds placed together in the scene
			// start spread out.
			_position.x = Random.Range(Edge, 1350f);
			SetUpCloud();
			transform.localPosition = _position;
		}

		private void SetUpCloud()
		{
			// With no sprites or no renderer, the cloud keeps its look and the default speed of
			// 30, but it still wraps.
			if (_clouds.Length == 0 || _spriteRenderer == null)
			{
				return;
			}
			int finalCloud = Random.Range(0, _clouds.Length);
			_spriteRenderer.sprite = _clouds[finalCloud];
			
			Color color = _spriteRenderer.color;
			color.a = Random.Range(0.7f, 0.84f);
			_spriteRenderer.color = color;

			_speed = Random.Range(28f, 36f);
			// The offset is taken from _startY each time, so repeated wraps stay within ±90 of the
			// base height and never drift.
			_position.y = _startY + Random.Range(-DeltaY, DeltaY);

			float scale = Random.Range(-DeltaScale, DeltaScale);
			// Both axes get the same offset, and y gets an extra ±3 of jitter. For example, a base
			// of 100, an offset of 10 and a jitter of -2 give (110, 108, 1).
			Vector3 finalScale = new Vector3(_defScale.x + scale, _defScale.y + scale + Random.Range(-DeltaScaleDelta, DeltaScaleDelta), 1f);
			transform.localScale = finalScale;
			_spriteRenderer.flipX = Random.Range(0, 2) > 0;
		}

		private void Update()
		{
			_position.x -= Time.deltaTime * _speed;

			if (_position.x < Edge)
			{
				// The cloud re-enters at an x from 1100 to 1600, so wrapped clouds arrive
				// staggered.
				_position.x = 1350 + Random.Range(-DeltaX, DeltaX);
				SetUpCloud();
			}
			transform.localPosition = _position;
		}
	}
}
