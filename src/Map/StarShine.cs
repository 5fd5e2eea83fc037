/*
 * Makes a star twinkle from time to time. The star waits a random time, then over a random
 * duration its alpha and size rise and fall along a half sine while it spins and shifts colour
 * from start to end. After that it hides and rolls new random values.
 */
using UnityEngine;

namespace Modules.Map
{
	public class StarShine : MonoBehaviour
	{
		[SerializeField] private SpriteRenderer _spriteRenderer;
		[SerializeField] private Color _startColor = Color.white;
		[SerializeField] private Color _endColor = Color.white;

		private float _timer;
		private float _duration = 1.5f;
		private float _wait = 10.5f;

		private float _minSize = 10f;
		private float _maxSize = 50f;
		private float _speedRotation = 0;


		private void Start()
		{
			SetUp();
			// The first wait replaces SetUp's 9–18 s with 1–16 s, so stars do not all flash
			// together when the scene starts.
			_wait = Random.Range(1f, 16f);
		}

		private void SetUp()
		{
			_wait = Random.Range(9f, 18f);
			_duration = Random.Range(0.7f, 1.1f);
			_minSize = Random.Range(4f, 7f);
			_maxSize = Random.Range(14f, 24f);
			// Integer Range(0, 2) returns 0 or 1, which picks the spin direction at random.
			_speedRotation = Random.Range(220f, 350f) * (Random.Range(0, 2) <= 0 ? 1 : -1);
			_timer = 0;
		}

		private void Update()
		{
			float delta = Time.deltaTime;
			if (_wait > 0)
			{
				_wait -= delta;
				return;
			}
			// The renderer is switched on only after the wait and switched off again when the
			// flash ends.
			_spriteRenderer.enabled = true;
			if (_timer <= _duration)
			{
				_timer += delta;
				float timeCoefficient = _timer / _duration;
				float sinValue = Mathf.Sin(timeCoefficient * Mathf.PI);
				Color color = _spriteRenderer.color;
				color = Color.Lerp(_startColor, _endColor, timeCoefficient);
				color.a = sinValue;
				_spriteRenderer.color = color;
				// The sine peaks at 1 halfway through, so the size is min + max at its largest,
				// for example 5 + 20 = 25. At both ends the size is min and the alpha is 0.
				float size = _minSize + _maxSize * sinValue;
				transform.localScale = new Vector3(size, size, size);
				transform.Rotate(new Vector3(0, 0, delta * _speedRotation));
			}
			else
			{
				_spriteRenderer.enabled = false;
				SetUp();
			}
		}
	}
}
