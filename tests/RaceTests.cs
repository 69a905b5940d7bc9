/*
 * Runs the skier through the race flow. The constructor builds ground, a starting gate and a fully
 * wired skier, and each test then sends trigger or collision messages, sets axes and keys, and
 * runs frames before reading the motor, the HUD or the level state. Leaving the gate is acted out
 * by sending OnTriggerExit with the skier's collider. Hud finds the drawn label holding the race
 * time and strips its rich-text tags so that tests compare plain text. Skis builds a separate
 * rigidbody ski rig for the SkiPlayerControl tests.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RaceTests : Scene
{
	GameObject mSkier, mGate;
	Collider mBody;
	Player mPlayer;
	CharacterMotor mMotor;
	/// <summary>
	/// The start pose, kept so later checks can confirm that a reset returns to it exactly.
	/// </summary>
	Vector3 mStart = new Vector3(1, 0, 2);
	Quaternion mFacing = Quaternion.Euler(0, 30, 0);

	public RaceTests()
	{
		GameObject ground = new GameObject("Ground");
		ground.AddComponent<BoxCollider>().size = new Vector3(200, 1, 400);
		// A box one unit thick centred at -0.5 puts the ground's top at y 0.
		ground.transform.position = new Vector3(0, -0.5f, 0);

		mGate = Inactive("Gate", typeof(StartingGate));
		mGate.SetActive(true);

		mSkier = Inactive("Skier", typeof(BoxCollider), typeof(Player), typeof(CharacterMotor), typeof(FPSInputController), typeof(KeyboardLook));
		mSkier.tag = "Player";
		mSkier.transform.position = mStart;
		mSkier.transform.rotation = mFacing;
		mSkier.GetComponent<BoxCollider>().center = new Vector3(0, 1, 0);
		mPlayer = mSkier.GetComponent<Player>();
		mPlayer.m_GUISkin = new GUISkin();
		mPlayer.m_GUISkin.button.fixedWidth = 150;
		mPlayer.m_GUISkin.button.fixedHeight = 40;
		// These level numbers are what the HUD button cases expect to see loaded.
		mPlayer.m_mainMenuLevel = 3;
		mPlayer.m_resetLevel = 5;
		mMotor = mSkier.GetComponent<CharacterMotor>();
		mBody = mSkier.collider;
		mSkier.SetActive(true);
	}

	string Hud()
	{
		// Strips every <...> tag, so colour and bold markup don't break the substring checks.
		return Regex.Replace(Array.Find(GUI.drawn, c => c.text.Contains("Tiempo:")).text, "<[^>]*>", "");
	}

	void LeaveGate()
	{
		mGate.SendMessage("OnTriggerExit", mBody);
	}

	[Fact]
	public void OnlyThePlayerLeavingTheGateStartsTheRaceAndHudTime()
	{
		Frames(5);
		mSkier.tag = "Untagged";
		LeaveGate();
		Frames(5);
		Assert.False(mPlayer.IsRacing);
		// An untagged collider leaving the gate does not start the race, and the HUD still shows
		// zero time and speed.
		Assert.Contains("00' 00'' 0.00 Velocidad: 0.00 Km/h", Hud());

		mSkier.tag = "Player";
		LeaveGate();
		Input.SetAxis("Vertical", 1);
		Frames(60);

		Assert.True(mPlayer.IsRacing);
		// Sixty frames after the player leaves the gate, the timer shows one second.
		Assert.Contains("Tiempo: 00' 01''", Hud());
		Assert.Contains("Velocidad: 34.80 Km/h Salto: 0.00 m Max. salto: 0.00 m Puertas: 0/0", Hud());
	}

	[Theory]
	[InlineData("Volver", 3)]
	[InlineData("Reiniciar", 5)]
	public void HudButtonsLoadTheirLevelsReiniciarAfterTheFinish(string button, int level)
	{
		Frames(1);
		Assert.DoesNotContain(GUI.drawn, c => c.text == "Reiniciar");
		mPlayer.EndRace();
		Frames(1);
		Rect rect = Array.Find(GUI.drawn, c => c.text == button).position;
		// GUI rects count y from the top while clicks count from the bottom, so the centre is
		// flipped against Screen.height.
		Click(rect.center.x, Screen.height - rect.center.y);
		Assert.Equal(level, Application.loadedLevel);
	}

	[Fact]
	public void AfterTheFinishTheSkierBrakesAndLocksItsInputs()
	{
		FPSInputController input = mSkier.GetComponent<FPSInputController>();
		KeyboardLook look = mSkier.GetComponent<KeyboardLook>();
		input.noInput = look.noInput = true;
		mMotor.movement.acceleration = 0;
		Frames(1);
		// One frame clears both noInput flags that were set beforehand.
		Assert.False(input.noInput || look.noInput);

		mMotor.movement.velocity = new Vector3(0, 0, 0.6f);
		mPlayer.EndRace();
		Frames(1);
		// EndRace brakes: 0.6 becomes 0.594, 1% less after one frame. Movement input locks at
		// once, and look input only after a further 20 frames.
		Assert.Equal(0.594f, mMotor.movement.velocity.z, 4);
		Assert.True(input.noInput);
		Assert.False(look.noInput);
		Frames(20);
		Assert.True(look.noInput);
	}

	[Fact]
	public void ResetToInitRestoresThePoseAndFreezesTheMotor()
	{
		Input.SetAxis("Vertical", 1);
		Input.SetKey(KeyCode.Space, true);
		Input.SetKey(KeyCode.RightArrow, true);
		Frames(10);
		mPlayer.ResetToInit(true);

		Assert.Equal(mStart, mSkier.transform.position);
		Assert.Equal(mFacing, mSkier.transform.rotation);
		Assert.Equal(Vector3.zero, mMotor.inputMoveDirection);
		Assert.False(mMotor.inputJump);
		Frames(5);
		// Five more frames with the axis still held leave the skier at the start, so the motor
		// stays frozen.
		Assert.Equal(mStart, mSkier.transform.position);
	}

	[Theory]
	[InlineData(5, false, -12, 0)]
	[InlineData(5, true, 0, 10)]
	[InlineData(1, false, 0, 10)]
	public void FarAboveTheGroundTheSkierIsPulledDown(float height, bool jumping, float vy, float vz)
	{
		// Gravity and acceleration are zeroed, so any vertical speed afterwards comes from the
		// pull itself.
		mMotor.movement.gravity = mMotor.movement.acceleration = 0;
		Frames(1);
		mSkier.transform.position += Vector3.up * height;
		mMotor.jumping.jumping = jumping;
		mMotor.movement.velocity = new Vector3(0, 0, 10);
		Frames(1);
		// When raised 5 and not jumping, the forward 10 is replaced by a straight -12 down. At 1
		// above the ground, or while jumping, the velocity stays as it was set.
		Assert.Equal(new Vector3(0, vy, vz), mMotor.movement.velocity);
	}

	[Fact]
	public void EachCheckpointCountsOnce()
	{
		Collider Checkpoint(float z)
		{
			GameObject box = new GameObject("Checkpoint", typeof(BoxCollider));
			box.transform.position = new Vector3(0, 0, z);
			return box.collider;
		}
		GameObject gates = Inactive("Checkpoints", typeof(CheckpointManager));
		CheckpointManager manager = gates.GetComponent<CheckpointManager>();
		manager.m_checkpoints = new Collider[] { Checkpoint(10), Checkpoint(20) };
		gates.SetActive(true);
		mPlayer.m_CheckpointManager = manager;
		Frames(2);
		mSkier.transform.position = new Vector3(0, 0, 10);
		Frames(5);
		// Standing in the first checkpoint for five frames still counts 1 of 2.
		Assert.Contains("Puertas: 1/2", Hud());
	}

	[Fact]
	public void AxisDrivesAlongTheFacingArrowsTurnSpaceJumps()
	{
		Input.SetAxis("Vertical", 1);
		Frames(30);
		Assert.Equal(mSkier.transform.forward * 10, mMotor.movement.velocity);
		// Full Vertical reaches 10 along the facing, shown as 36 km/h, which is 10 × 3.6.
		Assert.Equal(36, mMotor.currentSpeed, 3);

		Input.SetKey(KeyCode.RightArrow, true);
		Frames(50);
		// Fifty frames of right arrow turn the yaw from 30 to 120, 1.8 degrees a frame.
		Assert.Equal(120, mSkier.transform.eulerAngles.y, 2);

		Input.SetKey(KeyCode.Space, true);
		Frames(10);
		Assert.True(mMotor.currentJump > 0.5f);
		Input.SetKey(KeyCode.Space, false);
		Frames(100);
		Assert.Equal(0, mMotor.currentJump);
		// After landing, the current jump returns to 0 while maxJump keeps the peak, near 1.
		Assert.Equal(1, mMotor.maxJump, 1);
	}

	[Theory]
	[InlineData(true, false, false)]
	[InlineData(false, true, false)]
	[InlineData(false, false, true)]
	public void NoInputAndStopControllerHaltTheirPart(bool noMove, bool stop, bool noLook)
	{
		// Player is disabled so only the three flags decide. Either movement flag freezes the
		// position while turning goes on, and noInput on look freezes turning while the skier
		// still moves.
		mPlayer.enabled = false;
		mSkier.GetComponent<FPSInputController>().noInput = noMove;
		mMotor.stopController = stop;
		mSkier.GetComponent<KeyboardLook>().noInput = noLook;
		Input.SetAxis("Vertical", 1);
		Input.SetKey(KeyCode.RightArrow, true);
		Frames(10);
		Assert.Equal(noLook, mSkier.transform.position != mStart);
		Assert.Equal(noLook, mSkier.transform.rotation == mFacing);
	}

	[Fact]
	public void TheNetCutsOnlyThePlayersSpeedToATenth()
	{
		GameObject net = Inactive("Net", typeof(BorderNet));
		net.SetActive(true);
		Frames(1);
		mMotor.movement.velocity = new Vector3(0, 0, 10);
		net.SendMessage("OnTriggerStay", mBody);
		mSkier.tag = "Untagged";
		net.SendMessage("OnTriggerStay", mBody);
		// The player's 10 drops to 1. The second message, from an untagged collider, leaves it at
		// 1 instead of 0.1.
		Assert.Equal(new Vector3(0, 0, 1), mMotor.movement.velocity);
	}

	[Fact]
	public void SnowSprayFollowsTheSpeedWhileRacingOnSnow()
	{
		GameObject skis = Inactive("Skis", typeof(SnowDisplacement));
		SnowDisplacement snow = skis.GetComponent<SnowDisplacement>();
		snow.m_Motor = mMotor;
		ParticleSystem spray = snow.m_SnowEffect = Inactive("Spray", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		skis.SetActive(true);
		GameObject ground = GameObject.Find("Ground");
		// The ground's layer marks it as snow, and the gate's collider serves as the contact that
		// is not snow.
		ground.layer = LayerMask.NameToLayer("Snow");
		Collision onSnow = new Collision(ground.collider);
		Collision onGate = new Collision(mGate.collider);
		Input.SetAxis("Vertical", 1);
		Frames(30);

		skis.SendMessage("OnCollisionExit", onSnow);
		Assert.False(spray.enableEmission);
		skis.SendMessage("OnCollisionEnter", onSnow);
		Assert.False(spray.enableEmission);
		LeaveGate();
		skis.SendMessage("OnCollisionEnter", onGate);
		// Before the race starts, no snow contact sprays, and once racing, touching the gate still
		// does not.
		Assert.False(spray.enableEmission);
		skis.SendMessage("OnCollisionEnter", onSnow);
		Assert.True(spray.enableEmission);
		Assert.Equal(50, spray.emissionRate, 3);
		// At full speed the spray emits at a rate of 50 with a start size of 0.2. At half
		// Vertical, a stay message updates the rate to 25.
		Assert.Equal(0.2f, spray.startSize, 3);

		Input.SetAxis("Vertical", 0.5f);
		Frames(30);
		skis.SendMessage("OnCollisionStay", onSnow);
		Assert.Equal(25, spray.emissionRate, 3);
		skis.SendMessage("OnCollisionExit", onSnow);
		skis.SendMessage("OnCollisionEnter", onSnow);
		// Re-entering snow at half speed after leaving it does not turn emission back on.
		Assert.False(spray.enableEmission);
	}

	SkiPlayerControl Skis()
	{
		Rigidbody Body(string name, float yaw)
		{
			Rigidbody body = new GameObject(name).AddComponent<Rigidbody>();
			body.transform.rotation = Quaternion.Euler(0, yaw, 0);
			return body;
		}
		SkiPlayerControl skis = Inactive("SkiPlayer", typeof(SkiPlayerControl)).GetComponent<SkiPlayerControl>();
		// The left ski is yawed 90 degrees, so its local axes differ from those of the right ski
		// and the body.
		skis.LeftSki = Body("LeftSki", 90);
		skis.RightSki = Body("RightSki", 0);
		skis.MainBody = Body("Body", 0);
		skis.ForcePointFrontLeft = skis.ForcePointBackLeft = skis.LeftSki.transform;
		skis.ForcePointFrontRight = skis.ForcePointBackRight = skis.RightSki.transform;
		skis.TurnSpeedIncrement = skis.ForwardSpeedIncrement = 1000;
		skis.MaxTurnSpeed = 2;
		skis.MaxForwardSpeed = 5;
		skis.MinTurnSpeed = skis.MinForwardSpeed = -2;
		skis.TurnInertiaSlowdown = skis.ForwardInertiaSlowdown = 0.5f;
		return skis;
	}

	[Fact]
	public void ArrowsPushSkisAndBodyByTheStepHoweverLongTheSceneRan()
	{
		SkiPlayerControl skis = Skis();
		skis.gameObject.SetActive(true);
		Frames(100);
		Input.SetKey(KeyCode.UpArrow, true);
		Input.SetKey(KeyCode.RightArrow, true);
		Frames(2);
		// The left ski's forward shows on x and its sideways push on -z, while the right ski's
		// show on z and x. Each ski gets 0.2 forward and 0.08 sideways, the 2:5 ratio of
		// MaxTurnSpeed to MaxForwardSpeed, and the hundred idle frames before do not change these
		// values.
		Assert.Equal(new Vector3(0.2f, 0, -0.08f), skis.LeftSki.velocity);
		Assert.Equal(new Vector3(0.08f, 0, 0.2f), skis.RightSki.velocity);
		Assert.Equal(new Vector3(0.02f, 0, 0.05f), skis.MainBody.velocity);

		Input.SetKey(KeyCode.UpArrow, false);
		Input.SetKey(KeyCode.RightArrow, false);
		Frames(2);
		// After release the body keeps speeding up. The expected values are twice the earlier body
		// velocity plus a further 0.0098 and 0.0245.
		Assert.Equal(new Vector3(0.04f + 0.0098f, 0, 0.1f + 0.0245f), skis.MainBody.velocity);
	}

	[Theory]
	[InlineData("LeftSki")]
	[InlineData("ForcePointBackRight")]
	public void AMissingSkiOrForcePointLogsAndDeactivates(string part)
	{
		SkiPlayerControl skis = Skis();
		// Reflection nulls the public field named by the case, which is either one ski or one
		// force point.
		typeof(SkiPlayerControl).GetField(part).SetValue(skis, null);
		skis.gameObject.SetActive(true);
		string log = Console(() => Frames(2));
		// The component logs and deactivates its object, and no exception reaches the log.
		Assert.Contains("Object will be disabled", log);
		Assert.DoesNotContain("Exception", log);
		Assert.False(skis.gameObject.activeSelf);
	}
}
