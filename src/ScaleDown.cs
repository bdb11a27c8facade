/*
 * Starts the Scaling coroutine once from Start, on the component's first enabled frame; the other
 * Unity callbacks here are empty, and none of these methods read the public fields.
 */
using System;
using UnityEngine;

[Serializable]
public partial class ScaleDown : MonoBehaviour
{
	public Vector3 scaleDown;
	public float waitTime;
	public bool isFish;
	public GameObject VFX;
	public float alphaTime;

	public ScaleDown()
	{
	}

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
		StartCoroutine(Scaling());
	}

	public virtual void OnTriggerEnter2D(Collider2D other)
	{
	}

	public virtual void OnCollisionEnter2D(Collision2D coll)
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
