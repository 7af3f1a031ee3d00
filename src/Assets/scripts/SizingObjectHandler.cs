/*
 * Each physics step scales x and y by a shared factor, pushes the object 0.005 further along local
 * z, and destroys it once either scale is zero or less.
 */
using UnityEngine;

public class SizingObjectHandler : MonoBehaviour
{
	public float sizingOffset;
	public float randomOffset;
	void Awake(){
		// Replaces the spread with a random value centred on zero; for example, 0.2 gives a value
		// from -0.1 to 0.1, which is added to sizingOffset.
		randomOffset = Random.Range(-randomOffset / 2, randomOffset / 2);
	}
	void FixedUpdate(){
		transform.localScale = new Vector3(transform.localScale.x * (sizingOffset + randomOffset), transform.localScale.y * (sizingOffset + randomOffset), transform.localScale.z);
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z + 0.005f);
		if(transform.localScale.x <= 0 || transform.localScale.y <= 0)
		{
			Destroy(gameObject);
		}
	}
}
