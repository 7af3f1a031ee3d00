/*
 * Each physics step lowers the Z angle by rotationOffset times the time scale, so a pause stops
 * the spin.
 */
using UnityEngine;

public class RotationZObjectHandler : MonoBehaviour
{
    public float rotationOffset = 0;
    private void FixedUpdate()
    {
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, transform.localEulerAngles.z - rotationOffset * Time.timeScale);
    }
}
