/*
 * Plays one timed pop-in, hold and pop-out animation on its GameObject with iTween, then destroys
 * the object; Awake picks which sequence runs, once, from style. Every sequence scales the object
 * to full size over 0.25 s, holds, shrinks it to zero over 0.25 s, waits 0.5 s more and destroys
 * it. Only the style 3 sequence also animates the two starBurst objects.
 */
using System;
using UnityEngine;

[Serializable]
public class PerfectScript : MonoBehaviour
{
	/// <summary>
	/// Perfect reads elements 0 and 1, so the array needs at least two entries when style is 3; the
	/// other styles never touch it.
	/// </summary>
	public GameObject[] starBurst;
	/// <summary>
	/// Read only in Awake, so changing it afterwards has no effect; values outside 0 to 4 start no
	/// coroutine, and the object is then never destroyed by this script.
	/// </summary>
	public int style;

	public PerfectScript()
	{
	}

	public virtual void Awake()
	{
		if (style == 4) StartCoroutine(TooLate());
        else if (style == 3) StartCoroutine(Perfect());
        else if (style == 2) StartCoroutine(Great());
        else if (style == 1) StartCoroutine(Good());
        else if (style == 0) StartCoroutine(Ok());
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual System.Collections.IEnumerator Perfect()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.25f, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo(starBurst[0], iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 1, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo(starBurst[1], iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 1, "easetype", iTween.EaseType.linear));
		// Both bursts turn to 180 degrees on z over 2 s, so they are still rotating while they
		// shrink, which starts at 1 s.
		iTween.RotateTo(starBurst[0], iTween.Hash("rotation", new Vector3(0f, 0f, 180f), "time", 2, "easetype", iTween.EaseType.easeInOutSine));
		iTween.RotateTo(starBurst[1], iTween.Hash("rotation", new Vector3(0f, 0f, 180f), "time", 2, "easetype", iTween.EaseType.easeInOutSine));
		yield return new WaitForSeconds(1f);
		iTween.ScaleTo(starBurst[0], iTween.Hash("scale", new Vector3(0f, 0f, 0f), "time", 1, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo(starBurst[1], iTween.Hash("scale", new Vector3(0f, 0f, 0f), "time", 1, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1f);
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0f, 0f, 0f), "time", 0.25f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.5f);
		// Total life is 1 + 1 + 0.5 = 2.5 s, so the final 0.25 s shrink has finished before the
		// Destroy.
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual System.Collections.IEnumerator Great()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.25f, "easetype", iTween.EaseType.linear));
		// A 1.5 s hold gives a 2 s life; Good and Ok hold 1.25 s for a 1.75 s life, and TooLate
		// holds 2.5 s for a 3 s life.
		yield return new WaitForSeconds(1.5f);
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0f, 0f, 0f), "time", 0.25f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.5f);
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual System.Collections.IEnumerator Good()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.25f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1.25f);
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0f, 0f, 0f), "time", 0.25f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.5f);
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual System.Collections.IEnumerator Ok()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.25f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1.25f);
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0f, 0f, 0f), "time", 0.25f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.5f);
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual System.Collections.IEnumerator TooLate()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.25f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(2.5f);
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0f, 0f, 0f), "time", 0.25f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.5f);
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void OnTriggerEnter2D(Collider2D other)
	{
	}

	public virtual void OnCollisionEnter2D(Collision2D coll)
	{
	}

	public virtual void Main()
	{
	}
}
