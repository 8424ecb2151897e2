using UnityEngine;

using DG.Tweening;

public class ShakeSprite : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
		// A half-second shake that repeats forever, because -1 loops means endless in DOTween.
		transform.DOShakePosition(0.5f, 20, 20, 90).SetLoops(-1);
	}

}
