/*
 * Moves a cursor object with the mouse and relays its trigger contacts to VRInputModule. Update
 * maps the mouse screen position to x and y through the sensitivity factors, keeps z, and
 * publishes the result as VRInputModule.cursorPosition. On a left click it submits the collider
 * last entered. Trigger enter and exit forward pointer enter and exit and track that collider.
 */
namespace UnityEngine.UI.Extensions
{
    [AddComponentMenu("UI/Extensions/VR Cursor")]
    public class VRCursor : MonoBehaviour
    {

        public float xSens;
        public float ySens;
        private Collider currentCollider;

        void Update()
        {
            //Update position of cursor sphere
            Vector3 pos;
            pos.x = Input.mousePosition.x * xSens;
            // For example, mouse y 200 with ySens 0.01 gives 2 - 1 = 1.
            pos.y = Input.mousePosition.y * ySens - 1f;
            pos.z = transform.position.z;
            transform.position = pos;

            //Set position of VRInput cursor
            VRInputModule.cursorPosition = transform.position;

            //Submit input when mouse is pressed down
            if (Input.GetMouseButtonDown(0))
            {
                // Unity's bool conversion is false for a null or destroyed collider, so a click
                // with nothing entered sends nothing.
                if (currentCollider)
                    VRInputModule.PointerSubmit(currentCollider.gameObject);
            }
        }

        void OnTriggerEnter(Collider other)
        {
            VRInputModule.PointerEnter(other.gameObject);
            currentCollider = other;
        }

        void OnTriggerExit(Collider other)
        {
            VRInputModule.PointerExit(other.gameObject);
            // Clears the tracked collider on any exit, even one that is not the last collider
            // entered.
            currentCollider = null;
        }
    }
}
