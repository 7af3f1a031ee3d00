/*
 * On Awake, shifts a sprite's red, green and blue by one random amount and sets alpha to 1.
 */
using UnityEngine;

public class RandomSpriteColor : MonoBehaviour
{
    public SpriteRenderer sprite;
    public float randomOffset;

    void Awake()
    {
		randomOffset = Random.Range(-randomOffset / 2, randomOffset / 2);
		sprite.color = new Color(sprite.color.r + randomOffset, sprite.color.g + randomOffset, sprite.color.b + randomOffset, 1);
	}
}
