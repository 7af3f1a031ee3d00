/*
 * Moves the object left by scroll speed times scrollOffset times the time scale, and destroys it
 * once it passes removeX. isFixedUpdate decides whether this runs once a frame or once a physics
 * step, and never both.
 */
using UnityEngine;

public class ScrollObjectHandler : MonoBehaviour
{
	public float scrollOffset = 0;
	public float removeX = -40;
	public bool isFixedUpdate = true;
    void Update()
    {
        if(isFixedUpdate)
        {
            return;
        }
		transform.position -= new Vector3(GlobalData.scrollSpeed * scrollOffset * Time.timeScale, 0, 0);
        if (transform.position.x < removeX)
        {
            Destroy(gameObject);
        }
    }

	void FixedUpdate()
	{
        if(!isFixedUpdate)
        {
            return;
        }
		
		transform.position -= new Vector3(GlobalData.scrollSpeed * scrollOffset * Time.timeScale, 0, 0);
		if(transform.position.x < removeX)
		{
			Destroy(gameObject);
		}
	}
}
