using System.Collections;
using UnityEngine;

public partial class ScaleDown
{
	public virtual IEnumerator Scaling()
	{
		yield return new WaitForSeconds(waitTime);
		if (isFish)
		{
			UnityEngine.Object.Instantiate(VFX, transform.position, Quaternion.identity);
		}
		iTween.ScaleTo(gameObject, iTween.Hash("scale", scaleDown, "time", alphaTime, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(alphaTime);
		UnityEngine.Object.Destroy(gameObject);
	}
}
