/*
 * Animates a material by swapping its main texture through an array, advancing a float index by
 * animationSpeed per second.
 */
using UnityEngine;

public class TextureChange : MonoBehaviour
{
	public Texture[] GameObjTextrues;
	public Material GameObjMaterial;

	public float textureCount;
	public float animationSpeed;
	
	void Update ()
	{
		TextureChangeForGameObj();
	}
	void TextureChangeForGameObj()
	{
		// The index wraps once it passes the last slot, so rounding never goes past it: with 4
		// textures, 2.6 rounds to 3, while 3.2 resets to 0.
		if (textureCount > GameObjTextrues.Length-1)
		{
			textureCount = 0;
		}

		GameObjMaterial.mainTexture = GameObjTextrues[Mathf.RoundToInt(textureCount)];
		textureCount += animationSpeed* Time.deltaTime ;
	}
}
