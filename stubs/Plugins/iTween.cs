// Stand-in for the iTween plug-in: FadeTo and MoveTo (position, time, ignoretimescale) and Hash,
// run as tweens of the DOTween stand-in. Only the members that the game's scripts call.
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class iTween
{
	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	// Fades the object's SpriteRenderer, or else its Image, to alpha.
	public static void FadeTo(GameObject target, float alpha, float time)
	{
		var sprite = target.GetComponent<SpriteRenderer>();
		if (sprite == null)
		{
			target.GetComponent<Image>().DOFade(alpha, time).SetEase(Ease.Linear);
			return;
		}
		float from = sprite.color.a;
		DOTween.To(sprite, time, t => sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, from + (alpha - from) * t)).SetEase(Ease.Linear);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		var from = target.transform.position;
		var to = (Vector3)args["position"];
		DOTween.To(target.transform, Convert.ToSingle(args["time"]), t => target.transform.position = from + (to - from) * t)
			.SetUpdate(Equals(args["ignoretimescale"], true));
	}
}
