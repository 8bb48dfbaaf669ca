/*
 * Turns every touch that begins this frame into a main-camera raycast and sends OnMouseDown to the
 * 3D collider it hits, so taps reach the same handler as mouse clicks.
 */
using UnityEngine;

public class OnTouchDown : MonoBehaviour
{

	void Start ()
	{
		
	}
	void Update()
    {
        RaycastHit hit = new RaycastHit();
 
        for (int i = 0; i < Input.touchCount; ++i)
        {
            if (Input.GetTouch(i).phase.Equals(TouchPhase.Began))
            {
 
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
 
                if (Physics.Raycast(ray, out hit))
                {
                    hit.transform.gameObject.SendMessage("OnMouseDown");
                }
            }
        }
    }
}
