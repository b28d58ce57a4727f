/*
 * Swaps this object's renderer texture through frames at FPS frames per second, restarting at
 * frame zero when Loop is set and stopping after the last frame otherwise.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class LevelAnimation : MonoBehaviour
{
	public float FPS;

	private float secondsToWait;

	public bool Loop;

	public Texture[] frames;

	private float currentFrame;

	public virtual void Start()
	{
		currentFrame = 0f;
		secondsToWait = 1f / FPS;
		StartCoroutine(Animate());
	}

	public virtual IEnumerator Animate()
	{
		bool stop = false;
		if (!(currentFrame < frames.Length))
		{
			if (!Loop)
			{
				stop = true;
			}
			else
			{
				currentFrame = 0f;
			}
		}
		yield return new WaitForSeconds(secondsToWait);
		if (stop)
		{
			yield break;
		}
		renderer.material.mainTexture = frames[(int)currentFrame];
		currentFrame += 1f;
		// Each run shows one frame, then starts a fresh coroutine for the next.
		StartCoroutine("Animate");
	}

	public virtual void Update()
	{
	}
}
