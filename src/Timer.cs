/*
 * Provides one-shot delayed callbacks kept in a static list. Level calls Start once, then
 * UpdateAll each frame with Time.deltaTime. Create adds a timer to the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class Timer
{
	private static List<Timer> timers;
	private float absoluteLength;
	private float pastLength;
	private bool finished;
	private Del onFinish;

	public delegate void Del();

	public Timer(float absoluteLength, Del onFinish)
	{
		this.absoluteLength = absoluteLength;
		this.onFinish = onFinish;
	}

	public static void Start()
	{
		timers = new List<Timer>();
	}

	public static void UpdateAll(float deltaTime)
	{
		// A timer created inside a callback is appended to the list and advanced in this same
		// pass.
		for (int i = 0; i < timers.Count; i++)
		{
			Timer timer = timers[i];
			timer.Update(deltaTime);
			if (timer.finished)
			{
				timer.onFinish();
				timers.Remove(timer);
				timer = null;
				// Removal shifts the later entries down, so i is stepped back to avoid skipping
				// the next timer.
				i--;
			}
		}
	}

	public static void Create(float length, Del onFinish) // static method that means you don't have to do new Timer()
	{
		Timer timer = new Timer(length, onFinish);
		timers.Add(timer);
	}

	private void Update(float deltaTime)
	{
		pastLength += deltaTime;
		if (pastLength >= absoluteLength)
		{
			finished = true;
		}
	}
}
