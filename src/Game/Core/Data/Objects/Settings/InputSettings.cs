/*
 * Serializable input setup that holds the camera used for input and an EasyTouchInputManager
 * instance.
 */
using System;
using Common.Managers.Input;
using UnityEngine;

namespace Modules.Game.Core.Data.Objects.Settings
{
    [Serializable]
    public class InputSettings
    {
        public Camera InputCamera;
        public EasyTouchInputManager InputManager;
    }
}
