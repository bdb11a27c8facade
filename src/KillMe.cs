/*
 * Destroys its own GameObject once waitTime seconds have passed after Start, using a coroutine
 * that waits and then calls Destroy.
 */
using System;
using UnityEngine;

[Serializable]
public class KillMe : MonoBehaviour
{
	public float waitTime;

	public KillMe()
	{
	}

	public virtual void Start()
	{
		StartCoroutine(TimeToDie());
	}

	public virtual System.Collections.IEnumerator TimeToDie()
	{
		yield return new WaitForSeconds(waitTime);
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
