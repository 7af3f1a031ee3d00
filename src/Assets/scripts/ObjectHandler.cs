/*
 * Each EnterFrame call moves the object left by the shared scroll speed times the time scale, and
 * also by hitSpeedOffset once isHit is set.
 */
using UnityEngine;

public class ObjectHandler : MonoBehaviour
{
    public bool isHit = false;
    public float hitSpeedOffset = 1;
    public void EnterFrame()
    {
        if (isHit)
        {
            transform.position -= new Vector3(GlobalData.scrollSpeed * Time.timeScale * hitSpeedOffset, 0, 0);
        }
        else
        {
            transform.position -= new Vector3(GlobalData.scrollSpeed * Time.timeScale, 0, 0);
        }
        // Leaving the band from -40 to 40 destroys the object.
        if (transform.position.x < -40 || transform.position.x > 40)
        {
            Destroy(gameObject);
            return;
        }
    }
}
