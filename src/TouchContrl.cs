/*
 * A lazily created shared helper. It raycasts from the main camera through each touch and returns
 * the name of the first object hit by a touch in a given phase.
 */
using UnityEngine;

public class TouchContrl
{
    public static TouchContrl touchContrl;

    public TouchContrl()
    {

    }

    /// <summary>
    /// Creates the instance on the first call and returns that same one afterwards. The public
    /// field can also be replaced from outside.
    /// </summary>
    public static TouchContrl SingleTouchCtrl()
    {
        if (touchContrl == null)
        {
            touchContrl = new TouchContrl();
        }
        return touchContrl;
    }

    /// <summary>
    /// Checks touches in index order and returns a name only for a touch that began this frame.
    /// Returns null when no such touch hits a collider.
    /// </summary>
    public string ColliderName()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Ray ray = Camera.main.ScreenPointToRay (Input.GetTouch(i).position);

              RaycastHit hit;

              if (Physics.Raycast (ray, out hit)) 
              {
                    if(	Input.GetTouch(i).phase == TouchPhase.Began)
                        return hit.transform.name;
              }
        }

        return null;
    }

    /// <summary>
    /// The same search, but for touches that ended this frame.
    /// </summary>
    public string UpColliderName()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Ray ray = Camera.main.ScreenPointToRay (Input.GetTouch(i).position);
            
            RaycastHit hit;
            
            if (Physics.Raycast (ray, out hit)) 
            {
                if(	Input.GetTouch(i).phase == TouchPhase.Ended)
                    return hit.transform.name;
            }
        }
        
        return null;
    }
}
