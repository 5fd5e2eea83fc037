using System;
using HedgehogTeam.EasyTouch;
using UnityEngine;

namespace Common.Managers.Input
{
    /// <summary>
    /// Менеджер обработки событий сенсорного пользовательского ввода.
    /// Через взаимодействие со плагином "EasyTouch".
    /// </summary>
    public class EasyTouchInputManager : MonoBehaviour
    {
        #region Events

        /// <summary>
        /// Событие об начале (обнаружении) касания.
        /// </summary>
        public event Action<Gesture> OnTouchStart;

        /// <summary>
        /// Событие об сохранении (удержании) касания.
        /// </summary>
        public event Action<Gesture> OnTouchDown;

        /// <summary>
        /// Событие об окончании касания.
        /// </summary>
        public event Action<Gesture> OnTouchUp;

        /// <summary>
        /// Событие об одиночном касании.
        /// </summary>
        public event Action<Gesture> OnSimpleTap;

        /// <summary>
        /// Событие об начале долгого касания.
        /// </summary>
        public event Action<Gesture> OnLongTapStart;

        /// <summary>
        /// Событие об продолжении долгого касания.
        /// </summary>
        public event Action<Gesture> OnLongTap;
        
        /// <summary>
        /// Событие об окончании долгого касания.
        /// </summary>
        public event Action<Gesture> OnLongTapEnd;

        /// <summary>
        /// Событие об двойном касании.
        /// </summary>
        public event Action<Gesture> OnDoubleTap;

        /// <summary>
        /// Событие об начале драгндропа касания.
        /// </summary>
        public event Action<Gesture> OnDragStart;

        /// <summary>
        /// Событие об продолжении драгндропа долгого касания.
        /// </summary>
        public event Action<Gesture> OnDrag;

        /// <summary>
        /// Событие об окончании драгндропа касания.
        /// </summary>
        public event Action<Gesture> OnDragEnd;

        /// <summary>
        /// Событие об начале свайпа.
        /// </summary>
        public event Action<Gesture> OnSwipeStart;

        /// <summary>
        /// Событие об сохранении свайпа.
        /// </summary>
        public event Action<Gesture> OnSwipe;
        
        /// <summary>
        /// Событие об окончании свайпа.
        /// </summary>
        public event Action<Gesture> OnSwipeEnd;

        /// <summary>
        /// Событие об 2-х пальцевом начале взаимодействия.
        /// </summary>
        public event Action<Gesture> OnTouchStart2Fingers;

        /// <summary>
        /// Событие об 2-х пальцевом схлопывании взаимодействия.
        /// </summary>
        public event Action<Gesture> OnPinchIn;

        /// <summary>
        /// Событие об 2-х пальцевом разворачивании взаимодействия.
        /// </summary>
        public event Action<Gesture> OnPinchOut;

        /// <summary>
        /// Событие об окончании 2-х пальцевом взаимодействия.
        /// </summary>
        public event Action<Gesture> OnPinchEnd;

        #endregion

        #region Public methods

        /// <summary>
        /// Установка нового состояния обнаружения касании местоположения графических элементов.
        /// </summary>
        /// <param name="isEnabled">Новое состояние обнаружения касании местоположения графических элементов.</param>
        public void SetUIDetectionEnable(bool isEnabled)
        {
            //A/. Обработка случая, если не определен компонент взаимодействия EasyTouch (выход)
            if (_easyTouch == null) return;

            //B/. Установка нового состояния обнаружения касании местоположения графических элементов
            _easyTouch.enableUIMode = isEnabled;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Флаг "Включено обнаружение касании местоположения графических элементов"?
        /// </summary>
        public bool IsUIDetectionEnabled { get { return _easyTouch.enableUIMode; } }

        #endregion

        #region MonoBehaviour events

        /// <summary>
        /// Метод клонового (UnityEngine) события Awake ().
        /// </summary>
        private void Awake()
        {
            //A/. Определение компонент взаимодействия с EasyTouch EasyTouch (из себя или своих подчиненных)
            _easyTouch = GetComponentInChildren<EasyTouch>(true);
        }

        /// <summary>
        /// Метод клонового (UnityEngine) события OnEnable ().
        /// </summary>
        private void OnEnable()
        {
            // The EasyTouch events are static, so this works even when Awake found no EasyTouch
            // component. Each += here must have a matching -= in OnDisable, or the plugin keeps
            // calling this object after it is disabled or destroyed.
            EasyTouch.On_TouchStart += EasyTouch_TouchStart;
            // TouchDown repeats while a finger stays down, so its subscribers run every frame of a
            // hold.
            EasyTouch.On_TouchDown += EasyTouch_TouchDown;
            EasyTouch.On_TouchUp += EasyTouch_TouchUp;
            EasyTouch.On_SimpleTap += EasyTouch_SimpleTap;
            // The long-tap start, continue and end events are relayed separately; subscribers that
            // track state should expect all three.
            EasyTouch.On_LongTapStart += EasyTouch_LongTapStart;
            EasyTouch.On_LongTap += EasyTouch_LongTap;
            EasyTouch.On_LongTapEnd += EasyTouch_LongTapEnd;
            EasyTouch.On_DoubleTap += EasyTouch_DoubleTap;
            // Drag start, drag and drag end are relayed independently. A subscriber added
            // mid-gesture can see OnDrag or OnDragEnd without an earlier OnDragStart.
            EasyTouch.On_DragStart += EasyTouch_DragStart;
            EasyTouch.On_Drag += EasyTouch_Drag;
            EasyTouch.On_DragEnd += EasyTouch_DragEnd;
            // Swipe events are relayed the same way as drag, one handler per phase.
            EasyTouch.On_SwipeStart += EasyTouch_SwipeStart;
            EasyTouch.On_Swipe += EasyTouch_Swipe;
            EasyTouch.On_SwipeEnd += EasyTouch_SwipeEnd;
            // The two-finger start is its own event; single-finger subscribers do not receive it
            // through OnTouchStart.
            EasyTouch.On_TouchStart2Fingers += EasyTouch_TouchStart2Fingers;
            // PinchIn and PinchOut are separate events, so a zoom handler must subscribe to both
            // to see the whole gesture.
            EasyTouch.On_PinchIn += EasyTouch_PinchIn;
            EasyTouch.On_PinchOut += EasyTouch_PinchOut;
            // PinchEnd is the only end notification for a pinch, whichever direction it moved.
            EasyTouch.On_PinchEnd += EasyTouch_PinchEnd;
        }

        /// <summary>
        /// Метод клонового (UnityEngine) события OnDisable ().
        /// </summary>
        private void OnDisable()
        {
            // Unsubscribing with the same method groups removes exactly the handlers added in
            // OnEnable. An enable/disable cycle therefore never stacks duplicate subscriptions on
            // the static events.
            EasyTouch.On_TouchStart -= EasyTouch_TouchStart;
            EasyTouch.On_TouchDown -= EasyTouch_TouchDown;
            EasyTouch.On_TouchUp -= EasyTouch_TouchUp;
            EasyTouch.On_SimpleTap -= EasyTouch_SimpleTap;
            EasyTouch.On_LongTapStart -= EasyTouch_LongTapStart;
            EasyTouch.On_LongTap -= EasyTouch_LongTap;
            EasyTouch.On_LongTapEnd -= EasyTouch_LongTapEnd;
            EasyTouch.On_DoubleTap -= EasyTouch_DoubleTap;
            EasyTouch.On_DragStart -= EasyTouch_DragStart;
            EasyTouch.On_Drag -= EasyTouch_Drag;
            EasyTouch.On_DragEnd -= EasyTouch_DragEnd;
            EasyTouch.On_SwipeStart -= EasyTouch_SwipeStart;
            EasyTouch.On_Swipe -= EasyTouch_Swipe;
            EasyTouch.On_SwipeEnd -= EasyTouch_SwipeEnd;
            // This must stay in step with the two-finger subscription in OnEnable; dropping it
            // leaves a static reference to this object.
            EasyTouch.On_TouchStart2Fingers -= EasyTouch_TouchStart2Fingers;
            EasyTouch.On_PinchIn -= EasyTouch_PinchIn;
            EasyTouch.On_PinchOut -= EasyTouch_PinchOut;
            // After this runs, none of this object's own events fire until the object is enabled
            // again.
            EasyTouch.On_PinchEnd -= EasyTouch_PinchEnd;
        }

        #endregion

        #region EasyTouch event handlers

        /// <summary>
        /// Обработка события об начале взаимодействия типа Touch.
        /// </summary>
        private void EasyTouch_TouchStart(Gesture gesture)
        {
            //A/. Обработка случая, если никто не подписан на событие (выход)
            if (OnTouchStart == null) return;

            //B/. Вызов собственного события об начале взаимодействия типа Touch
            OnTouchStart(gesture);
        }

        /// <summary>
        /// Обработка события о сохранении взаимодействия типа Touch.
        /// </summary>
        private void EasyTouch_TouchDown(Gesture gesture)
        {
            //A/. Обработка случая, если никто не подписан на событие (выход)
            if (OnTouchDown == null) return;

            //B/. Вызов собственного события об сохранении взаимодействия типа Touch
            OnTouchDown(gesture);
        }

        /// <summary>
        /// Обработка события об окончании взаимодействия типа Touch.
        /// </summary>
        private void EasyTouch_TouchUp(Gesture gesture)
        {
            //A/. Обработка случая, если никто не подписан на событие (выход)
            if (OnTouchUp == null) return;

            //B/. Вызов собственного события об окончании взаимодействия типа Touch
            OnTouchUp(gesture);
        }

        /// <summary>
        /// Обработка события об начале взаимодействия типа SimpleTap.
        /// </summary>
        private void EasyTouch_SimpleTap(Gesture gesture)
        {
            //A/. Обработка случая, если никто не подписан на событие (выход)
            if (OnSimpleTap == null) return;

            //B/. Вызов собственного события об начале взаимодействия типа SimpleTap
            OnSimpleTap(gesture);
        }

        /// <summary>
        /// Обработка события об начале взаимодействия типа LongTapStart.
        /// </summary>
        private void EasyTouch_LongTapStart(Gesture gesture)
        {
            //A/. Обработка случая, если никто не подписан на событие (выход)
            if (OnLongTapStart == null) return;

            //B/. Вызов собственного события об начале взаимодействия типа LongTapStart
            OnLongTapStart(gesture);
        }

        /// <summary>
        /// Обработка события о сохранении взаимодействия типа LongTap.
        /// </summary>
        private void EasyTouch_LongTap(Gesture gesture)
        {
            //A/. Обработка случая, если никто не подписан на событие (выход)
            if (OnLongTap == null) return;

            //B/. Вызов собственного события об сохранении взаимодействия типа LongTap
            OnLongTap(gesture);
        }

        /// <summary>
        /// Обработка события об окончании взаимодействия типа LongTapEnd.
        /// </summary>
        private void EasyTouch_LongTapEnd(Gesture gesture)
        {
            //A/. Обработка случая, если никто не подписан на событие (выход)
            if (OnLongTapEnd == null) return;

            //B/. Вызов собственного события об окончании взаимодействия типа LongTapEnd
            OnLongTapEnd(gesture);
        }

        /// <summary>
        /// Обработка события об начале взаимодействия типа DoubleTap.
        /// </summary>
        private void EasyTouch_DoubleTap(Gesture gesture)
        {
            //A/. Обработка случая, если никто не подписан на событие (выход)
            if (OnDoubleTap == null) return;

            //B/. Вызов собственного события об начале взаимодействия типа DoubleTap
            OnDoubleTap(gesture);
        }

        /// <summary>
        /// Обработка события об начале взаимодействия типа DragStart.
        /// </summary>
        private void EasyTouch_DragStart(Gesture gesture)
        {
            //A/. Обработка случая, если никто не подписан на событие (выход)
            if (OnDragStart == null) return;

            //B/. Вызов собственного события об начале взаимодействия типа DragStart
            OnDragStart(gesture);
        }

        /// <summary>
        /// Обработка события о сохранении взаимодействия типа Drag.
        /// </summary>
        private void EasyTouch_Drag(Gesture gesture)
        {
            //A/. Обработка случая, если никто не подписан на событие (выход)
            if (OnDrag == null) return;

            //B/. Вызов собственного события об сохранении взаимодействия типа Drag
            OnDrag(gesture);
        }

        /// <summary>
        /// Обработка события об окончании взаимодействия типа DragEnd.
        /// </summary>
        private void EasyTouch_DragEnd(Gesture gesture)
        {
            //A/. Обработка случая, если никто не подписан на событие (выход)
            if (OnDragEnd == null) return;

            //B/. Вызов собственного события об окончании взаимодействия типа DragEnd
            OnDragEnd(gesture);
        }

        /// <summary>
        /// Обработка события об начале взаимодействия типа SwipeStart.
        /// </summary>
        private void EasyTouch_SwipeStart(Gesture gesture)
        {
            //A/. Обработка случая, если никто не подписан на событие (выход)
            if (OnSwipeStart == null) return;

            //B/. Вызов собственного события об начале взаимодействия типа SwipeStart
            OnSwipeStart(gesture);
        }

        /// <summary>
        /// Обработка события о сохранении взаимодействия типа Swipe.
        /// </summary>
        private void EasyTouch_Swipe(Gesture gesture)
        {
            //A/. Обработка случая, если никто не подписан на событие (выход)
            if (OnSwipe == null) return;

            //B/. Вызов собственного события об сохранении взаимодействия типа Swipe
            OnSwipe(gesture);
        }

        /// <summary>
        /// Обработка события об окончании взаимодействия типа SwipeEnd.
        /// </summary>
        private void EasyTouch_SwipeEnd(Gesture gesture)
        {
            //A/. Обработка случая, если никто не подписан на событие (выход)
            if (OnSwipeEnd == null) return;

            //B/. Вызов собственного события об окончании взаимодействия типа SwipeEnd
            OnSwipeEnd(gesture);
        }

        /// <summary>
        /// Обработка события об начале 2-х пальцевого взаимодействия типа TouchStart2Fingers.
        /// </summary>
        private void EasyTouch_TouchStart2Fingers(Gesture gesture)
        {
            //A/. Обработка случая, если никто не подписан на событие (выход)
            if (OnTouchStart2Fingers == null) return;

            //B/. Вызов собственного события об начале 2-х пальцевого взаимодействия типа TouchStart2Fingers
            OnTouchStart2Fingers(gesture);
        }

        /// <summary>
        /// Обработка события об 2-х пальцевом схлопывании взаимодействия типа PinchIn.
        /// </summary>
        private void EasyTouch_PinchIn(Gesture gesture)
        {
            //A/. Обработка случая, если никто не подписан на событие (выход)
            if (OnPinchIn == null) return;

            //B/. Вызов собственного события об 2-х пальцевом схлопывании взаимодействия типа PinchIn
            OnPinchIn(gesture);
        }

        /// <summary>
        /// Обработка события об 2-х пальцевом разворачивании взаимодействия типа PinchOut.
        /// </summary>
        private void EasyTouch_PinchOut(Gesture gesture)
        {
            //A/. Обработка случая, если никто не подписан на событие (выход)
            if (OnPinchOut == null) return;

            //B/. Вызов собственного события об начале 2-х пальцевом разворачивании взаимодействия типа PinchOut
            OnPinchOut(gesture);
        }

        /// <summary>
        /// Обработка события об окончании 2-х пальцевого взаимодействия типа PinchEnd.
        /// </summary>
        private void EasyTouch_PinchEnd(Gesture gesture)
        {
            //A/. Обработка случая, если никто не подписан на событие (выход)
            if (OnPinchEnd == null) return;

            //B/. Вызов собственного события об окончании 2-х пальцевого взаимодействия типа PinchEnd
            OnPinchEnd(gesture);
        }

        #endregion

        #region Service fields

        /// <summary>
        /// Компонент взаимодействия с EasyTouch.
        /// </summary>
        private EasyTouch _easyTouch;

        #endregion
    }
}
