/*
 * Drives whole jobs of the game through Play. Play feeds each line of a typed script to the game
 * as that frame's input and returns what the game printed. Assertions read the printed state,
 * mostly its last line through Play.Last, and sometimes static state directly: PlayerPrefs,
 * TimeScript or objects found by name. Each test begins with Play.Start, which builds a fresh Game
 * and resets mute and the saved screen scale. Progress flags written right after it decide what
 * the level select offers. Frames calls within a test build on one another, so their order
 * matters.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// One test a job of the game, from the title as a player types it.
public class JobTests {

	[Fact]
	public void TitleMenuMovesOnKeysPadAndMouseAndQuits () {
		Play.Start();
		Assert.Contains("menu OPTIONS, highlighted SCREENSIZEUP", Play.Last(Play.Frames("down\n*4\nreturn\n*2")));
		Assert.Contains("menu TOP, highlighted PLAY", Play.Last(Play.Frames("BUTTON_A\n*15")));
		// The pointer sits at the middle of the 1280 by 720 screen before the mouse click.
		Assert.Contains("menu ABOUT", Play.Last(Play.Frames("pointer 640 360\n\nmouse 0\n*2")));
		// DPAD_DOWN and BUTTON_DPAD_DOWN are one KeyEnum value, and SuperInputMapper tries every
		// name of a value, so either typed name presses the same control. GetKeyDown fires only
		// when a name was not held on the frame before, so each press is followed by frames
		// without it.
		string output = Play.Frames("escape\n*4\nAXIS_LSTICK_Y=0.8\n*4\nBUTTON_DPAD_DOWN\n*4\nDPAD_DOWN\n*4\nBUTTON_DPAD_DOWN\n*4\nBUTTON_O");
		Assert.Contains("highlighted QUIT", output);
		Assert.Equal("quit", Play.Last(output).Trim());
		// Application.Quit only records the request, so the host's own quit flag is checked as
		// well as the printed line.
		Assert.True(Play.game.quit);
	}

	[Fact]
	public void LevelSelectShowsProgressAndLoadsTheChosenLevel () {
		Play.Start();
		// Written after Start but before the first frame, so the level select already counts the
		// story as done and highlights FirstSteps.
		PlayerPrefs.SetString("Story_done", "true");
		string state = Play.Last(Play.Frames("return\n*4"));
		Assert.Contains("menu LEVELSELECT, highlighted FirstSteps", state);
		Assert.Contains("levels Story=done FirstSteps=dim", state);
		Assert.Contains("Gravity=dim Finale=locked", state);
		string output = Play.Frames("right\n*4\nreturn\n*2");
		// The menu logs that it has no action for the load button, yet the level still loads; both
		// are expected.
		Assert.Contains("log: No Button action for button 'LOADLEVEL_Echoes'", output);
		Assert.Contains("load: Echoes", output);
		Assert.Equal("Echoes", TimeScript.currentLevel);
	}

	[Fact]
	public void BuyAsksTheStoreAndTheGameStaysADemo () {
		Play.Start();
		string output = Play.Frames("down\n*4\ndown\n*4\ndown\n*4\nreturn\n*4\nreturn\n*2");
		// requestPurchase only writes this log line and nothing marks the game bought, so
		// TimeScript.demo stays true.
		Assert.Contains("log: OUYA store: purchase of 'roseandtime_fullgameunlock' requested; not paid", output);
		Assert.Contains("menu TOP", Play.Last(output));
		Assert.True(TimeScript.demo);
	}

	[Fact]
	public void OptionsChangeScreenSizeMuteMusicAndClearProgress () {
		Play.Start();
		PlayerPrefs.SetString("Story_done", "true");
		// One step down from full size is a scale of -0.025. Width and height become 1 - 0.025 =
		// 0.975, and each offset is half of 0.025, which is 0.0125, printed as 0.013.
		Assert.Contains("screen (0.013, 0.013, 0.975, 0.975)", Play.Last(Play.Frames("down\n*4\nreturn\n*4\ndown\n*4\nreturn\n*2")));
		Assert.Equal(-0.025f, PlayerPrefs.GetFloat("ScreenScale", 0));
		Assert.Contains("music muted", Play.Last(Play.Frames("down\n*4\nreturn\n*2")));
		Assert.Contains("menu TOP", Play.Last(Play.Frames("down\n*4\nreturn\n*4\nreturn\n*2")));
		// Clearing progress writes "false" instead of removing the key.
		Assert.Equal("false", PlayerPrefs.GetString("Story_done", ""));
	}

	[Fact]
	public void PlayingALevelToItsWinSavesItAndLoadsTheNext () {
		Play.Start();
		string output = Play.Frames(Play.OpenFirstLevel + "\n" + Play.WinLevel);
		// Taking the first crystal prints one past self while paused; a later line also shows the
		// win.
		Assert.Contains("crystals 1, past selves 1, paused", output);
		Assert.Contains("past selves 1, paused, won", output);
		Assert.Contains("load: Echoes", output);
		Assert.Equal("true", PlayerPrefs.GetString("FirstSteps_done", ""));
		Assert.Equal("Echoes", TimeScript.currentLevel);
	}

	[Fact]
	public void RewindRunsTimeBackAndLettingGoCutsTheFuture () {
		Play.Start();
		// Held from the level's first frame, before any moment is recorded, rewind only holds time.
		Assert.DoesNotContain("exception", Play.Frames("return\n*4\nright\n*4\nreturn\ne,*3"));
		Play.Frames("w,*20");
		// Twenty frames of walking put the player at z -4, to one decimal.
		Assert.Equal(-4f, Play.Player.z, 1);
		Assert.Contains("rewinding", Play.Last(Play.Frames("e,*10")));
		Assert.True(Play.Player.z < -4.5f);
		// One frame with nothing held lets go of rewind, and that must drop every moment later
		// than the current time.
		Play.Frames("");
		List<PlayerMoment> moments = (List<PlayerMoment>)Scenes.Field(Play.Get<PlayerScript>("Player"), "moments");
		Assert.All(moments, m => Assert.True(m.time <= TimeScript.currentTime));
	}

	[Fact]
	public void APastSelfThatSeesYouStopsTimeUntilYouRewind () {
		Play.Start();
		// Once the crystal makes a past self, the player's later moves bring them into its sight,
		// which raises the alert and shows the rewind hint.
		Assert.Contains("message \"Rewind: Hold R1\", overlay on, alert on", Play.Last(Play.Frames(Play.OpenFirstLevel + "\nw,*60\n*45\na,*30\n*10")));
		float stoppedAt = TimeScript.currentTime;
		Play.Frames("d,*3");
		// While stopped, walking does not advance TimeScript.currentTime; only rewinding clears
		// the alert.
		Assert.Equal(stoppedAt, TimeScript.currentTime);
		Assert.Contains("alert off", Play.Last(Play.Frames("e,*15")));
	}

	[Fact]
	public void AButtonUnderAPlayerOrPastSelfOpensTheDoorOnceACrystalIsTaken () {
		Play.Start();
		// The player alone holds the button down, but the door stays at 0.00 while no crystal is
		// taken.
		Assert.Contains("button down, door 0.00", Play.Last(Play.Frames(Play.OpenFirstLevel + "\nw,*30\n*5")));
		string output = Play.Frames("w,*30\n*40\n*30");
		// After the crystal is taken, the past self replays the walk onto the button and holds it
		// down, so the door has risen past 2.
		Assert.Contains("crystals 1, past selves 1, message \"\", overlay off, alert off, button down, door 2.", output);
	}

	[Fact]
	public void PauseMenuResumesChangesOptionsAndQuitsToTheTitle () {
		Play.Start();
		// Escape pauses and opens the pause menu on RESUMEGAME; the whole status line is matched,
		// with the camera at 5.0.
		Assert.Contains("paused, message \"\", overlay on, alert off, button up, door 0.00, anim idle, camera 0 at 5.0, menu PAUSEMENU, highlighted RESUMEGAME", Play.Last(Play.Frames(Play.OpenFirstLevel + "\nescape\n*3")));
		Assert.DoesNotContain("paused", Play.Last(Play.Frames("return\n*2")));
		Assert.Contains("menu PAUSEOPTIONS", Play.Last(Play.Frames("escape\n*3\ndown\n*4\ndown\n*4\nreturn\n*4")));
		Play.Frames("down\n*4\ndown\n*4\nreturn\n*2");
		Assert.True(TimeScript.mute);
		// BUTTON_A leaves the options, and the fourth item of the pause menu quits to the title.
		Assert.Contains("load: title", Play.Frames("BUTTON_A\n*4\ndown\n*4\ndown\n*4\ndown\n*4\nreturn\n*2"));
	}

	[Fact]
	public void StorySlidesAdvanceAndTheLastMarksItDone () {
		Play.Start();
		// With nothing done, the first return opens the level select on Story and the second
		// starts its slides.
		Assert.Contains("Story: slide 1 of 3", Play.Last(Play.Frames("return\n*4\nreturn\n*2")));
		// space and BUTTON_O each advance one slide, taking slide 1 to slide 3.
		Assert.Contains("Story: slide 3 of 3", Play.Last(Play.Frames("space\n\nBUTTON_O\n")));
		// CoverEyes is typed as a virtual button name; on the last slide it ends the story, saves
		// it and loads the first level.
		Assert.Contains("load: FirstSteps", Play.Frames("CoverEyes\n*2"));
		Assert.Equal("true", PlayerPrefs.GetString("Story_done", ""));
		Assert.Equal("FirstSteps", TimeScript.currentLevel);
	}

	[Fact]
	public void WinningGravityInTheDemoEndsOnTheEndScreen () {
		Play.Start();
		// With the first twelve levels done, Gravity, the thirteenth, is highlighted, so one
		// return opens it.
		for (int i = 0; i < 12; i++)
			PlayerPrefs.SetString(Scenes.Levels[i] + "_done", "true");
		string output = Play.Frames("return\n*4\nreturn\n*3\n" + Play.WinLevel);
		Assert.Contains("load: Gravity", output);
		Assert.Contains("load: demoEnd", output);
		Assert.Contains("demoEnd: buttons Replay, Quit", Play.Last(Play.Frames("")));
		// GUILayout.Button returns true for the label set as clicked, so this typed click presses
		// Replay.
		Assert.Contains("load: title", Play.Frames("click Replay"));
	}

	[Fact]
	public void PhoneControlsWalkCoverEyesRewindAndPause () {
		// true builds the game with the phone's touch controls.
		Play.Start(true);
		// A finger pressed at the lower left and dragged up 88 pixels over ten frames moves the
		// player.
		Play.Frames(Play.OpenFirstLevel + "\ntouch 0 began 264 172\ntouch 0 moved 264 260,*10\ntouch 0 ended 264 260");
		Assert.True(Play.Player.z > -5.5f);
		// The touch at 1141,172 covers the eyes, the touch at 953,172 rewinds and the touch at
		// 1141,611 pauses; each earlier finger is lifted first.
		Assert.Contains("anim hide", Play.Last(Play.Frames("touch 1 began 1141 172,*3")));
		Assert.Contains("rewinding", Play.Last(Play.Frames("touch 1 ended 1141 172\ntouch 2 began 953 172,*3")));
		Assert.Contains("paused", Play.Last(Play.Frames("touch 2 ended 953 172\ntouch 3 began 1141 611\n")));
	}

	[Fact]
	public void PadSticksWalkAndTurnTheCameraThroughTheNamedAxes () {
		Play.Start();
		// A bare control name is read as pad 1's.
		Play.Frames(Play.OpenFirstLevel + "\nAXIS_LSTICK_X=0.8,*10");
		Assert.True(Play.Player.x > 0.5f);
		// The alias AXIS_LS_Y, typed for pad 2, reaches the same control as AXIS_LSTICK_Y.
		Play.Frames("player2:AXIS_LS_Y=-1,*10");
		Assert.True(Play.Player.z > -5.5f);
		Assert.DoesNotContain("camera 0 ", Play.Last(Play.Frames("AXIS_RS_X=1,*5")));
		// Holding R2 for seven frames brings the figure after "at" from 5.0 down to 4.1.
		Assert.Contains("at 4.1", Play.Last(Play.Frames("BUTTON_R2,*7")));
	}

	[Fact]
	public void CrystalSkyAndOverlayMoveWithTime () {
		Play.Start();
		Play.Frames(Play.OpenFirstLevel + "\n*10");
		// The crystal and sky are sampled after ten frames, then compared after ten more.
		Transform crystal = GameObject.Find("Crystal").transform, sky = GameObject.Find("Sky").transform;
		Vector3 crystalPos = crystal.position;
		Quaternion skyTurn = sky.rotation;
		Assert.Contains("overlay off", Play.Last(Play.Frames("*10")));
		Assert.NotEqual(crystalPos, crystal.position);
		Assert.NotEqual(skyTurn.z, sky.rotation.z);
		Assert.Contains("overlay on", Play.Last(Play.Frames("e,*3")));
	}

	[Fact]
	public void TheFullVersionMenuDropsBuyAndMovesQuit () {
		Play.Start();
		Play.Frames("");
		// Switched after the first frame, so a menu already built as a demo must drop BUY and put
		// QUIT at (0, -1.5, 0).
		TimeScript.demo = false;
		Play.Frames("*2");
		Assert.Null(GameObject.Find("BUY"));
		Assert.Equal(new Vector3(0, -1.5f, 0), GameObject.Find("QUIT").transform.localPosition);
	}
}
