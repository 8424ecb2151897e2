/*
 * Button handlers that open two external social pages with Application.OpenURL.
 */
using UnityEngine;

public class SocialLinks : MonoBehaviour
{
	public void OpenFacebook()
	{
		Application.OpenURL("http://www.facebook.com/examplestudio");
	}

	public void OpenTwitter()
	{
		Application.OpenURL("http://twitter.com/ExampleStudio");
	}
}
