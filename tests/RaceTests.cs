using UnityEngine;
using Xunit;

public class RaceTests : Scene
{
	GameObject mSkier;
	Player mPlayer;
	GameObject mGate;

	public RaceTests()
	{
		GameObject ground = new GameObject("Ground");
		ground.AddComponent<BoxCollider>().size = new Vector3(200, 1, 400);
		ground.transform.position = new Vector3(0, -0.5f, 0);

		mGate = Inactive("Gate", typeof(StartingGate));
		mGate.SetActive(true);

		mSkier = Inactive("Skier", typeof(BoxCollider), typeof(Player), typeof(CharacterMotor), typeof(FPSInputController), typeof(KeyboardLook));
		mSkier.tag = "Player";
		mSkier.GetComponent<BoxCollider>().center = new Vector3(0, 1, 0);
		mPlayer = mSkier.GetComponent<Player>();
		mPlayer.m_GUISkin = new GUISkin();
		mSkier.SetActive(true);
	}

	string Hud()
	{
		foreach (GUI.Drawn control in GUI.drawn)
			if (control.text.Contains("Tiempo:")) return control.text;
		return null;
	}

	[Fact]
	public void LeavingTheGateStartsTheRaceAndTheHudTimeGrows()
	{
		Frames(5);
		Assert.Contains("00' 00'' 0.00", Hud());

		mGate.SendMessage("OnTriggerExit", mSkier.GetComponent<Collider>());
		Frames(60);

		Assert.True(mPlayer.IsRacing);
		Assert.Contains("Tiempo:</color> 00' 01''", Hud());
	}
}
