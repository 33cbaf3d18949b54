using UnityEngine;

/// <summary>
/// GUI matrix for the fixed 1280x800 layout: the scale and offset that the menu's Start computes.
/// </summary>
public static class S_Aspect_Ratio
{
	public static Matrix4x4 Calcula_Matriz()
	{
		float originAspectRat = 1.6f;
		float aspectRat = (float)Screen.width / Screen.height;
		Vector3 aspectCorrect;
		float ratioScale;

		if (aspectRat >= originAspectRat)
		{
			aspectCorrect = new Vector3((1 - originAspectRat / aspectRat) / 2 * Screen.width, 0, 0);
			ratioScale = Screen.height / 800f;
		}
		else
		{
			aspectCorrect = new Vector3(0, (1 - aspectRat / originAspectRat) / 2 * Screen.height, 0);
			ratioScale = Screen.width / 1280f;
		}
		return Matrix4x4.TRS(aspectCorrect, Quaternion.identity, new Vector3(ratioScale, ratioScale, 1));
	}
}
