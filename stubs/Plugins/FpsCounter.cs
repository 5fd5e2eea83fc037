// Stand-in for the Advanced FPS Counter plug-in (CodeStage): its operation mode, which the cheats panel switches.
using UnityEngine;

namespace CodeStage.AdvancedFPSCounter
{
    public enum OperationMode { Disabled, Background, Normal }

    public class AFPSCounter : MonoBehaviour
    {
        static AFPSCounter _instance;

        public static AFPSCounter Instance { get { return _instance ? _instance : (_instance = new GameObject("[AFPSCounter]").AddComponent<AFPSCounter>()); } }

        public OperationMode OperationMode { get; set; } = OperationMode.Normal;
    }
}
