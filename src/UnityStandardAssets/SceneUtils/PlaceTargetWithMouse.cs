using UnityEngine;

namespace UnityStandardAssets.SceneUtils
{
    public class PlaceTargetWithMouse : MonoBehaviour
    {
		// This script can be added to a plane to enable and set the 
		// cursor target using the mouse.
		// This is handy for debugging AI pathfinding.

		public GameObject setTargetOn;
		public float surfaceOffset = 1.5f;
        // optional y axis offset, useful for targeting a football rather than the ground.



        private void Update()
        {
			// mouse...
            if (Input.GetMouseButtonDown(0))
            {
                var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                // Only a hit on a 3D collider moves the target; a miss leaves it in place.
                if (Physics.Raycast(ray, out hit))
                {
                    // Lifts the target off the surface along its normal, e.g. flat ground with
                    // offset 1.5 puts it 1.5 above the hit.
                    transform.position = hit.point + hit.normal*surfaceOffset;
					if (setTargetOn != null)
						setTargetOn.SendMessage("SetTarget", transform);
                }
            }
        }
    }
}
