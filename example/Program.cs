using System;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The host's part for a small ski race: builds the scene in code, holds the Vertical axis, sends
/// the gate's OnTriggerExit once the skier has left it, and prints the Player's HUD once a second.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Screen.SetResolution(1920, 1080, false);

		GameObject ground = new GameObject("Ground");
		BoxCollider groundBox = ground.AddComponent<BoxCollider>();
		groundBox.size = new Vector3(200, 1, 400);
		ground.transform.position = new Vector3(0, -0.5f, 0);

		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 3, -8);

		GameObject gate = new GameObject("StartingGate");
		gate.SetActive(false);
		gate.AddComponent<BoxCollider>().size = new Vector3(4, 4, 2);
		gate.AddComponent<StartingGate>();
		gate.transform.position = new Vector3(0, 1, 0);
		gate.SetActive(true);

		// As a scene load does: the skier's fields are set while it is inactive.
		GameObject skier = new GameObject("Skier");
		skier.SetActive(false);
		skier.tag = "Player";
		BoxCollider body = skier.AddComponent<BoxCollider>();
		body.center = new Vector3(0, 1, 0);
		body.size = new Vector3(1, 2, 1);
		Player player = skier.AddComponent<Player>();
		player.m_GUISkin = new GUISkin();
		player.m_GUISkin.button.fixedWidth = 150;
		player.m_GUISkin.button.fixedHeight = 40;
		player.m_GUISkin.button.fontSize = 20;
		// A gentle push, so the speed builds up over the first seconds of the run.
		skier.AddComponent<CharacterMotor>().movement.acceleration = 2;
		skier.AddComponent<FPSInputController>();
		skier.AddComponent<KeyboardLook>();
		skier.SetActive(true);

		Bounds gateBounds = gate.GetComponent<Collider>().bounds;
		bool leftGate = false;
		Input.SetAxis("Vertical", 1);

		for (int frame = 1; frame <= 250; frame++)
		{
			Engine.Frame(0.02f);

			// The host's physics part: the trigger reports the skier leaving it.
			if (!leftGate && !gateBounds.Contains(skier.transform.position))
			{
				leftGate = true;
				gate.SendMessage("OnTriggerExit", skier.GetComponent<Collider>());
				Console.WriteLine("Skier left the starting gate at z = " + skier.transform.position.z.ToString("F2"));
			}

			if (frame % 50 == 0)
				Console.WriteLine("t=" + Time.time.ToString("F2") + "s  " + Hud());
		}
	}

	// The Player's HUD line as its OnGUI drew it, without the colour tags.
	static string Hud()
	{
		foreach (GUI.Drawn control in GUI.drawn)
			if (control.text.Contains("Tiempo:"))
				return Regex.Replace(control.text, "<[^>]*>", "");
		return "(no HUD)";
	}
}
