/*
 * Checks the rules that the job tests rest on, one rule per test. The rules cover how a
 * PlayerMoment blends and compares recorded moments, when rewinding past the start removes a past
 * self, a past self with covered eyes, the screen scale limits, how a pad axis is chosen, demo
 * locking, the door's conditions and saved progress. Most tests run the game through Play. Some
 * tests set state directly to isolate one rule, through Input.NextFrame, ScreenScaler or
 * DoorScript's fields.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests {

	[Fact]
	public void PlayerMomentsInterpolateAcrossAParentAndCompare () {
		Play.Start();
		GameObject platform = new GameObject("Platform");
		platform.transform.position = new Vector3(10, 0, 0);
		PlayerMoment free = new PlayerMoment { time = 1, position = new Vector3(0, 1, 0), lookDirection = Vector3.forward, animation = "run", animationTime = 0.2f };
		// onPlatform's position is local to the platform at x 10, so in the world it stands at
		// (10, 1, 0).
		PlayerMoment onPlatform = new PlayerMoment { time = 2, position = new Vector3(0, 1, 0), lookDirection = Vector3.right, animation = "run", animationTime = 0.4f, parentObj = platform };

		// Halfway from (0,1,0) to (10,1,0) is (5,1,0), and animationTime blends 0.2 and 0.4 to
		// 0.3. The result takes the parent of the moment that Interpolate is called on, here none.
		PlayerMoment half = free.Interpolate(onPlatform, 1.5f);
		Assert.Equal(new Vector3(5, 1, 0), half.position);
		Assert.Null(half.parentObj);
		Assert.Equal(0.3f, half.animationTime, 4);
		PlayerMoment off = new PlayerMoment { time = 3, position = new Vector3(10, 1, 4), animation = "idle" };
		// off, at (10,1,4) in the world, lies at (0,1,4) on the platform, so halfway from (0,1,0)
		// is (0,1,2) in platform space. The expected 0.9 is 0.4 plus the 0.5 seconds elapsed, not
		// a blend toward off's 0.
		PlayerMoment back = onPlatform.Interpolate(off, 2.5f);
		Assert.Equal(new Vector3(0, 1, 2), back.position);
		Assert.Same(platform, back.parentObj);
		Assert.Equal(0.9f, back.animationTime, 4);

		// off differs in position, look and animation yet counts as the same; a platform parent or
		// covered eyes makes a moment differ.
		Assert.False(free.SameAsOther(onPlatform));
		Assert.True(free.SameAsOther(off));
		Assert.False(free.SameAsOther(new PlayerMoment { coveredEyes = true }));
		// HasMoved sees a change of position or look, but not covered eyes alone.
		Assert.True(free.HasMoved(off));
		Assert.True(free.HasMoved(new PlayerMoment { position = free.position, lookDirection = Vector3.right }));
		Assert.False(free.HasMoved(new PlayerMoment { position = free.position, lookDirection = free.lookDirection, coveredEyes = true }));
	}

	[Fact]
	public void OverwindingAtTheStartBecomesThePastSelfOnlyWhenOneExists () {
		Play.Start();
		// Rewinding forty frames before any past self exists leaves both counts at 0.
		Assert.Contains("crystals 0, past selves 0", Play.Last(Play.Frames(Play.OpenFirstLevel + "\ne,*40")));
		Assert.Contains("crystals 1, past selves 1", Play.Last(Play.Frames("w,*60\n*45")));
		// Rewinding back over the taking of the crystal removes both the crystal and the past
		// self, returns the crystal to (0,1,0) and puts the player back at x 0, behind z -0.5.
		string state = Play.Last(Play.Frames("e,*40"));
		Assert.Contains("crystals 0, past selves 0, rewinding", state);
		Assert.Equal(new Vector3(0, 1, 0), Play.Get<CrystalScript>("Crystal").pos);
		Assert.True(Play.Player.z < -0.5f && Play.Player.x == 0);
	}

	[Fact]
	public void APastSelfCoveringItsEyesSeesNothing () {
		Play.Start();
		Play.Frames(Play.OpenFirstLevel + "\nw,*20\nq,*90\nw,*40\n*45\na,*30\ns,*20");
		// Five frames on, the past self is still in the stretch recorded with covered eyes and
		// raises no alert; sixty frames later it does.
		Assert.Contains("alert off", Play.Last(Play.Frames("*5")));
		Assert.Contains("alert on", Play.Last(Play.Frames("*60")));
	}

	[Fact]
	public void FallingOffShowsTheRewindHintExceptInElevation () {
		Play.Start();
		Assert.Contains("message \"Rewind: Hold R1\"", Play.Last(Play.Frames(Play.OpenFirstLevel + "\ns,*50\n*60")));
		Play.Start();
		// With these three done, the level select opens on Elevation, where the fall below -10
		// shows no hint.
		foreach (string level in new[] { "Story", "FirstSteps", "Echoes" })
			PlayerPrefs.SetString(level + "_done", "true");
		string state = Play.Last(Play.Frames("return\n*4\nreturn\n*3\ns,*50\n*60"));
		Assert.Contains("Elevation: ", state);
		Assert.Contains("message \"\"", state);
		Assert.True(Play.Player.y < -10);
	}

	[Fact]
	public void ScreenSizeStaysBetweenHalfAndFull () {
		Play.Start();
		Play.Frames("");
		// At scale 0 the view is already full, so a step up keeps (0, 0, 1, 1).
		ScreenScaler.ScreenSizeChange(1);
		Assert.Equal("(0.000, 0.000, 1.000, 1.000)", Camera.main.rect.ToString());
		// A step of -1 goes far past the floor, so the scale stops at -0.5: width 0.5 and each
		// offset 0.25.
		ScreenScaler.ScreenSizeChange(-1);
		Assert.Equal("(0.250, 0.250, 0.500, 0.500)", Camera.main.rect.ToString());
		Assert.Equal(-0.5f, PlayerPrefs.GetFloat("ScreenScale", 0));
	}

	[Fact]
	public void PadZeroTakesTheStrongestAxisOfAnyPad () {
		ButtonAxis axis = new ButtonAxis { gamepadNumber = 0, ouyaButtonNum = OuyaSDK.KeyEnum.AXIS_LS_X, invert = -1 };
		// Both names of AXIS_LS_X are tried for every pad, so player1 reads 0.3, player4 reads
		// -0.7 and player11 reads 0.5. Pad 0 takes the strongest, -0.7, and multiplies it by
		// invert -1 to give 0.7.
		Input.NextFrame(new string[0], new Dictionary<string, float> { { "AXIS_LS_X", 0.3f }, { "player4:AXIS_LSTICK_X", -0.7f }, { "player11:AXIS_LS_X", 0.5f } });
		Assert.Equal(0.7f, axis.GetAxis(), 4);
		axis.gamepadNumber = 1;
		// Pad 1 is player1 alone: 0.3 times -1.
		Assert.Equal(-0.3f, axis.GetAxis(), 4);
		axis.gamepadNumber = 2;
		// Nothing is typed for player 2, so the axis reads 0.
		Assert.Equal(0f, axis.GetAxis());
	}

	[Fact]
	public void DemoLocksLevelsPastTheThirteenthBehindBuy () {
		Play.Start();
		foreach (string level in Scenes.Levels)
			PlayerPrefs.SetString(level + "_done", "true");
		string state = Play.Last(Play.Frames("return\n*4"));
		// With every level done, the level select stops on Finale, which the demo locks; choosing
		// it opens BUY.
		Assert.Contains("highlighted Finale", state);
		Assert.Contains("Gravity=done Finale=locked", state);
		Assert.Contains("menu BUY", Play.Last(Play.Frames("return\n*2")));
	}

	[Fact]
	public void DoorOpensOnlyWithEnoughCrystalsAndEveryButtonPressed () {
		Play.Start();
		Play.Frames(Play.OpenFirstLevel);
		DoorScript door = Play.Get<DoorScript>("Door");
		ButtonScript button = Play.Get<ButtonScript>("Button");
		// The crystal's ID is changed instead of taking the crystal. With ID 1 the pressed button
		// opens the door; with ID 0 the door shuts within thirty frames.
		door.crystal.crystalID = 1;
		Assert.Contains("button up, door 0.00", Play.Last(Play.Frames("*10")));
		Assert.True(door.lockedScreen.renderer.enabled);
		PressForTenFrames(button);
		Assert.True(door.doorObj.transform.localPosition.y > 2);
		Assert.True(door.openScreen.renderer.enabled);
		door.crystal.crystalID = 0;
		Assert.Contains("button up, door 0.00", Play.Last(Play.Frames("*30")));
		// Without the crystal requirement, the button alone opens the door.
		door.requireCrystals = false;
		PressForTenFrames(button);
		Assert.True(door.doorObj.transform.localPosition.y > 2);
	}

	/// <summary>
	/// Calls Press before each of ten empty frames; the door's height is judged only after the
	/// last.
	/// </summary>
	static void PressForTenFrames (ButtonScript button) {
		for (int i = 0; i < 10; i++) {
			button.Press();
			Play.Frames("");
		}
	}

	[Fact]
	public void SkippingTheStoryStillSavesTheNextLevelWhenItIsWon () {
		Play.Start();
		// Escape during the slides skips the story and loads FirstSteps.
		Assert.Contains("load: FirstSteps", Play.Frames("return\n*4\nreturn\n*2\nescape\n*3"));
		Assert.Contains("load: Echoes", Play.Frames(Play.WinLevel));
		Assert.Equal("true", PlayerPrefs.GetString("FirstSteps_done", ""));
		// Story_done was never written, so the default "false" comes back; the win saved
		// FirstSteps alone.
		Assert.Equal("false", PlayerPrefs.GetString("Story_done", "false"));
	}
}
