/*
 * When this object's collider is clicked, Unity calls OnMouseDown, which invokes the assigned tap
 * delegate if one is set.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using System;

namespace Modules.App.Controller.Characters
{
    public class SpineClick : MonoBehaviour
    {
        public Action _actionSpineTap;

        public void OnMouseDown()
        {
            if (_actionSpineTap != null)
            {
                _actionSpineTap();
            }
        }
    }
}
