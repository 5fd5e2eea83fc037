/*
 * Holds the per-item state that EmoTextController reads and writes to delay, show and recycle one
 * floating text.
 */
using TMPro;
using UnityEngine;
using Common.Tools.Behaviour;

namespace Modules.App.Controller.Emotional
{
    public class EmoTextItem : CachedBehaviour
    {
        public TextMeshPro[] TextFields;
        public GameObject Anim;
        public GameObject AnimEx;
        public bool IsExtraEffect;
        public bool IsPlay;
        public float Countdown;
    }
}
