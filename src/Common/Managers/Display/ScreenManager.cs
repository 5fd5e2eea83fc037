using System;
using System.Collections;
using Common.Managers.Display.Types;
using UnityEngine;

namespace Common.Managers.Display
{
    /// <summary>
    /// Менеджер работы с ориентацией экрана мобильного устройства.
    /// </summary>
    public class ScreenManager : MonoBehaviour
    {
        #region Consts

        /// <summary>
        /// Aspect changes smaller than this are ignored so that float jitter does not re-fire the
        /// event. _oldAspect starts at 0, so the first Update with a real aspect always passes this
        /// check, classifies the screen and notifies listeners.
        /// </summary>
        private const float AspectEpsilon = 0.01f;

        #endregion

        #region Public properties

        /// <summary>
        /// Тип текущей ориентации экрана.
        /// </summary>
        public ScreenOrientationType OrientationType { get { return _orientationType; } }

        #endregion

        #region Public events

        /// <summary>
        /// Событие изменения ориентация экрана.
        /// </summary>
        public event Action<ScreenOrientationType> ScreenOrientationChanged;

        #endregion

        #region MonoBehaviour events

        /// <summary>
        /// Метод клонового (UnityEngine) события Update ().
        /// </summary>
        private void Update()
        {
            //A/. Определение значение соотношения сторон экрана устройства 
            var aspect = (float)Screen.width / Screen.height;

            //B/. Обработка случая, если соотношение сторон проходит проверку на изменения (если не изменилось - выход)
            if (Math.Abs(aspect - _oldAspect) < AspectEpsilon) return;

            //C/. Обновление соотношение сторон экрана
            _oldAspect = aspect;

            //D/. Обновление данных о текущей ориентации экрана устройства
            _orientationType = GetOrientationType();

            //E/. Обработка события об изменении ориентации
            OnScreenOrientationChanged();
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Обработка события об изменении ориентации экрана.
        /// </summary>
        private void OnScreenOrientationChanged()
        {
            //A/. Обработка случая, если никто не подписан на событие (выход)
            if (ScreenOrientationChanged == null) return;

            //B/. Обработка случая, если ранее запускался процесс контроля ожидания 
            if (_waitOrientationChangedRoutine != null)
                //D/. Остановка процесса контроля ожидания
                StopCoroutine(_waitOrientationChangedRoutine);

            //C/. Запуск процесса контроля ожидания 
            _waitOrientationChangedRoutine = StartCoroutine(WaitOrientationChanged());
        }

        #endregion

        #region Service methods

        /// <summary>
        /// Процесс контроля ожидания.
        /// </summary>
        private IEnumerator WaitOrientationChanged()
        {
            //A/. Ожидание конца текущего фрейма 
            yield return new WaitForEndOfFrame();

            //B/. Вызов события об изменениии ориентации
            ScreenOrientationChanged(_orientationType);
        }

        /// <summary>
        /// Определение типа ортиентации по текущим данным: соотношения сторон экрана устройства.
        /// </summary>
        /// <returns>Тип ортиентации.</returns>
        private ScreenOrientationType GetOrientationType()
        {
			// GetOrientationType reads _oldAspect rather than a parameter, so Update must store
			// the new aspect before calling it. Anything narrower than 0.99 is portrait, e.g.
			// 1080x1920 gives 0.5625.
			if (_oldAspect < 0.99f) {
				// A nearly square screen (0.99 up to 1.0) does not land here; it falls through to
				// Landscape4x3.
				return ScreenOrientationType.Portrait;
			} else if (_oldAspect < 1.4333334f) {
                // The 1.4333334 bound sits 0.1 above 4:3 (1.3333). So 2048x1536 (1.333) is
                // Landscape4x3, and 3:2 (1.5) is not.
                return ScreenOrientationType.Landscape4x3;
            }

            // Everything at or above 1.4333334 is treated as wide landscape, e.g. 1920x1080 gives
            // 1.778.
            return ScreenOrientationType.Landscape;
        }

        #endregion

        #region Service fields

        /// <summary>
        /// Тип текущей ориентации экрана.
        /// </summary>
        private ScreenOrientationType _orientationType;

        /// <summary>
        /// Предыдущее значение соотношения сторон.
        /// </summary>
        private float _oldAspect;

        /// <summary>
        /// Процесс контроля ожидания.
        /// </summary>
        private Coroutine _waitOrientationChangedRoutine;

        #endregion
    }
}
