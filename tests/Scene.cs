using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene; helpers build objects as a scene load would.
/// </summary>
public abstract class Scene
{
	protected Scene()
	{
		Engine.Reset();
	}

	/// <summary>
	/// An inactive object with these components; the test sets fields, then activates it.
	/// </summary>
	protected static GameObject Inactive(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	protected static void Frames(int count, float deltaTime = 0.02f)
	{
		for (int i = 0; i < count; i++) Engine.Frame(deltaTime);
	}

	/// <summary>
	/// What the scripts print while the action runs.
	/// </summary>
	protected static string Console(Action action)
	{
		TextWriter oldOut = System.Console.Out, oldError = System.Console.Error;
		StringWriter writer = new StringWriter();
		System.Console.SetOut(writer);
		System.Console.SetError(writer);
		try { action(); }
		finally
		{
			System.Console.SetOut(oldOut);
			System.Console.SetError(oldError);
		}
		return writer.ToString();
	}

	/// <summary>
	/// A left click at a screen point: press on one frame, release on the next.
	/// </summary>
	protected static void Click(float x, float y)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Input.SetMouseButton(0, true);
		Engine.Frame();
		Input.SetMouseButton(0, false);
		Engine.Frame();
	}
}
