using UnityEngine;

public class itemAnimations : MonoBehaviour
{

	public Sprite[] CycleSprite;
	public float textureCount;
	SpriteRenderer itemSprite;

	public GameObject itemRenderer;
	public float itemAnimSpeed;

	// Use this for initialization
	void Start()
	{
		itemSprite = itemRenderer.GetComponent<SpriteRenderer>();
	}

	// Update is called once per frame
	void Update()
	{
		itemAnimation();
	}

	void itemAnimation()
	{

		// Wraps before indexing. With 4 sprites, 3.9 shows frame 3 and 4.1 resets to 0.
		if (textureCount >= CycleSprite.Length)
		{
			textureCount = 0;
		}

		itemSprite.sprite = CycleSprite[Mathf.FloorToInt(textureCount)];
		// itemAnimSpeed is measured in frames per second.
		textureCount += itemAnimSpeed * Time.deltaTime;
	}
}
