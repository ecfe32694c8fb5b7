/*
 * Drives the player each frame: it reads keyboard, mouse, gamepad or touch input, moves a
 * CharacterController, and records PlayerMoment snapshots while the shared TimeScript clock runs
 * forward. Holding rewind runs that clock backward and replays the recorded moments in reverse.
 * Touching a crystal hands the timeline to History, then runs a "time lerp" back to zeroTime and
 * respawns the player at the next spawn point. The last crystal wins the level, saves progress to
 * PlayerPrefs and fades out to load nextLevel. State is shared through static TimeScript fields
 * (currentTime, currentDelta, timeLerp, rewindSpeed, playing), and Start must have found the menus
 * and pause camera before Update uses them.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerScript : MonoBehaviour
{
    /// <summary>
    /// Horizontal facing direction; it orients animObj and the platform anchor, and is overwritten
    /// by movement, by playback and by respawn.
    /// </summary>
    private Vector3 lookDir = Vector3.forward;
    /// <summary>
    /// Camera Euler angles in degrees; x is the pitch, kept between -70 and 87 in Update, and y is
    /// the orbit yaw.
    /// </summary>
    private Vector3 camAngle = Vector3.zero;
    /// <summary>
    /// Distance the camera sits behind the player, kept between 1.6 and 8.5; middle mouse resets it
    /// to 5.
    /// </summary>
    private float camZoom = 5;
    private bool rewinding;
    /// <summary>
    /// Game seconds rewound per real second; it starts at 2 each forward frame and grows by 0.25
    /// per second of rewinding up to 6, so the cap is reached after 16 seconds.
    /// </summary>
    private float rewindRate = 2;
    private bool coveredEyes;

    /// <summary>
    /// Alpha of the white fade plane; starting at 1 and falling 0.5 per second, the plane hides
    /// after 2 seconds and bottoms out at -2, so a win fade from -2 needs 6.6 seconds to reach the
    /// 1.3 that loads the next level.
    /// </summary>
    private float fadeAlpha = 1;
    private Color fadeCol = Color.white;
    public string nextLevel = "delmewin";
    /// <summary>
    /// Invisible anchor parented to whatever collider is under the player; its movement since
    /// lastPlatformPos is added to the player each forward frame, so moving platforms carry the
    /// player.
    /// </summary>
    private GameObject movingPlatformObj;
    private Vector3 lastPlatformPos;

    public GameObject mainCam;
    public GameObject animObj;
    public CrystalScript crystal;

    private CharacterController cc;
    [HideInInspector]
    public bool paused;

    /// <summary>
    /// Timeline of the current life in the order it was recorded; when a rewind ends, entries later
    /// than currentTime are removed.
    /// </summary>
    private List<PlayerMoment> moments;
    public History history;

    /// <summary>
    /// Real seconds spent holding rewind while clamped at zeroTime; above 1 it swaps to the last
    /// past self, and it also sets the camera shake amplitude.
    /// </summary>
    private float overwind;

    private float mouseSensitivity = 1;
    private bool invertX;
    private bool invertY;

    public TextMesh messageText;
    /// <summary>
    /// Object returned by history.AddMoments; the camera looks toward it during the time lerp.
    /// </summary>
    private GameObject pastFollowObj;

    /// <summary>
    /// Set to the length of the life just finished, so the lerp back always takes about 1.33
    /// seconds: with 20 seconds elapsed, the clock drops 20 * 0.75 = 15 per second.
    /// </summary>
    private float timeLerpRate = 1.0f;

    public AudioClip crystalCollect;

    private bool won;
    /// <summary>
    /// Game seconds since the last recorded moment; it limits movement samples to one every 0.2
    /// seconds.
    /// </summary>
    private float timeSinceMoment;
    private bool lastAddWasMovement;
    /// <summary>
    /// Frames left in which the player is frozen after Spotted; while positive, the forward-time
    /// branch is skipped.
    /// </summary>
    private int spottedFrames;
    /// <summary>
    /// Alpha of the time lerp fade; it rises 0.75 per second, the same rate the clock lerp uses, so
    /// the plane turns opaque about as the clock reaches zero.
    /// </summary>
    private float fadeLerp;

    public GameObject fadePlane;
    public GameObject joystick;
    public GameObject dragplane;
    public GameObject pausebutton;
    public GameObject coverEyesbutton;
    public GameObject rewindbutton;
    public GameObject joystickGraphic;

	//** Menu stuff
	OUYAMenuSet menu_pause;
	OUYAMenuSet menu_pauseSettings;



    Camera pauseCam;
	/// <summary>
	/// Looks up the pause menus and pause camera by exact scene object names; if any is missing,
	/// the GetComponent or camera dereference throws.
	/// </summary>
	void Start()
	{
		
		
		
		menu_pauseSettings = GameObject.Find("Menu_PAUSESETTINGS").GetComponent<OUYAMenuSet>();
	    menu_pause = GameObject.Find("Menu_PAUSE").GetComponent<OUYAMenuSet>();
	    pauseCam = GameObject.Find("PauseCamera").camera;


        // Initializes the screen scaling and input helpers before any input is read in Update.
        ScreenScaler.ScreenSizeChange(0);

        GlobalSinput.Init();

        // On desktop the touch controls are destroyed; every later use of them in Update sits
        // behind a TimeScript.mobile check.
        if (TimeScript.mobile == false)
        {
            Destroy(joystick);
            Destroy(dragplane);
            Destroy(pausebutton);
            Destroy(coverEyesbutton);
            Destroy(rewindbutton);
        }


        // Restarts the shared clock at the real time of level start; every moment time is measured
        // on this clock, and zeroTime is the floor for rewinding.
        TimeScript.timeLerp = false;

        cc = GetComponent<CharacterController>();

        Screen.lockCursor = true;
        TimeScript.zeroTime = Time.time;
        TimeScript.currentDelta = 0;

        TimeScript.currentTime = TimeScript.zeroTime;

        moments = new List<PlayerMoment>();

        // Camera yaw starts aligned with the model's facing, with a fixed 30 degree downward
        // pitch.
        lookDir = animObj.transform.forward;

        mainCam.transform.LookAt(mainCam.transform.position + lookDir);
        camAngle = mainCam.transform.eulerAngles;
        camAngle.x = 30;

        // Missing preferences default to a sensitivity of 1 and no inversion; the invert flags are
        // stored as 1 or 0.
        mouseSensitivity = PlayerPrefs.GetFloat("mouseSensitivity", 1);
        invertX = (PlayerPrefs.GetInt("invertX", 0) == 1);
        invertY = (PlayerPrefs.GetInt("invertY", 0) == 1);

        TimeScript.playing = true;

        // Creates the platform anchor at the player's feet position, facing lookDir, with no
        // parent until the first ground probe.
        movingPlatformObj = new GameObject();

        movingPlatformObj.transform.position = this.transform.position;
        movingPlatformObj.transform.LookAt(movingPlatformObj.transform.position + lookDir);
        lastPlatformPos = movingPlatformObj.transform.position;
    }

    /// <summary>
    /// A finger id of -1 means no finger currently owns the joystick or the camera drag.
    /// </summary>
    private int joystickFingerID = -1;
    private Vector3 joystickDragStart = Vector3.zero;

    private int camFingerID = -1;
    private Vector3 camDragStart = Vector3.zero;

    void Update()
    {
        // The pause camera shows only for a player pause; a win and a time lerp also set paused,
        // but they keep the scene camera.
        if (paused && won == false && TimeScript.timeLerp == false)
        {
            pauseCam.enabled = true;
            pauseCam.rect = Camera.main.rect;

        }
        else
        {
            menu_pause.activeMenu = false;
            pauseCam.enabled = false;

        }
        // Cleared every frame so a hint shows only while the branch that sets it is running.
        messageText.text = string.Empty;

		if (paused == false)
		{
            if(Input.GetKeyDown("mouse 0"))
            {
                Screen.lockCursor = true;
            }

            if (spottedFrames > 0)
            {
                spottedFrames--;
            }

            // Touch button states are rebuilt every frame, so cover eyes and rewind act as held
            // buttons.
            bool coverEyesTouched = false;
			bool rewindTouched = false;

            int coverEyesFingerID = -1;
            int rewindFingerID = -1;

            // Touch first pass: a touch that begins on the pause button pauses, and any finger
            // that doesn't own the joystick or the camera drag can hold cover eyes or rewind.
            if (TimeScript.mobile)
            {
                for (int i = 0; i < Input.touches.Length; i++)
                {
                    Ray ray = mainCam.camera.ScreenPointToRay(Input.touches[i].position);

                    if (Input.touches[i].phase == TouchPhase.Began)
                    {
                        RaycastHit hit = new RaycastHit();
                        if (pausebutton.collider.Raycast(ray, out hit, 99))
                        {
                            paused = true;
                            Screen.lockCursor = false;
                        }
                    }

                    if (Input.touches[i].fingerId != camFingerID && Input.touches[i].fingerId != joystickFingerID)
                    {
                        RaycastHit hit = new RaycastHit();
                        if (coverEyesbutton.collider.Raycast(ray, out hit, 99))
                        {
                            coverEyesTouched = true;
                            coverEyesFingerID = Input.touches[i].fingerId;
                        }

                        RaycastHit hitRewind = new RaycastHit();
                        if (rewindbutton.collider.Raycast(ray, out hitRewind, 99))
                        {
                            rewindTouched = true;
                            rewindFingerID = Input.touches[i].fingerId;
                        }
                    }
                }
            }


            // Flattens the camera pitch for now so its right and forward vectors lie in the ground
            // plane for movement; the full angles are restored after input is read.
            mainCam.transform.eulerAngles = new Vector3(0f, camAngle.y, 0f);



            Vector3 moveDir = Vector3.zero;


            // Defaults to reset, so the joystick is released on any frame in which its owning
            // finger isn't seen beginning or still touching.
            bool resetJoystick = true;

            Vector3 currentJoy = Vector3.zero;

            if (TimeScript.mobile)
            {
                for (int i = 0; i < Input.touches.Length; i++)
                {
                    Ray ray = mainCam.camera.ScreenPointToRay(Input.touches[i].position);

                    if (Input.touches[i].phase == TouchPhase.Ended)
                    {

                        // The owning finger lifted; resetJoystick stays true and the joystick is
                        // released below.
                        if (joystickFingerID == Input.touches[i].fingerId)
                        {
                            resetJoystick = true;
                        }

                    }
                    else if (Input.touches[i].phase == TouchPhase.Began)
                    {
                        // Only a free joystick can be claimed, and only by a touch that begins on
                        // its collider; the start point is stored in the joystick's local space.
                        if (joystickFingerID == -1)
                        {

                            RaycastHit hit = new RaycastHit();
                            if (joystick.collider.Raycast(ray, out hit, 99))
                            {
                                resetJoystick = false;
                                joystickFingerID = Input.touches[i].fingerId;
                                joystickDragStart = joystick.transform.InverseTransformPoint(hit.point);
                                currentJoy = joystickDragStart;
                            }
                        }
                    }
                    else
                    {
                        // While the owning finger moves or rests, its point is projected onto the
                        // drag plane in the same local space as the start point.
                        if (joystickFingerID == Input.touches[i].fingerId)
                        {
                            resetJoystick = false;
                            RaycastHit hit = new RaycastHit();
                            if (dragplane.collider.Raycast(ray, out hit, 99))
                            {
                                currentJoy = joystick.transform.InverseTransformPoint(hit.point);
                            }
                        }
                    }

                }
                if (resetJoystick)
                {
                    joystickFingerID = -1;
                    joystickDragStart = Vector3.zero;
                    currentJoy = Vector3.zero;
                }


                // The drag is scaled by 6, limited to length 1 and given a 0.3 dead zone: a 0.1
                // drag becomes 0.6 and moves, while a 0.04 drag becomes 0.24 and is ignored.
                Vector3 offset = currentJoy - joystickDragStart;
                offset *= 6.0f;
                if (offset.magnitude > 1)
                {
                    offset.Normalize();
                }
                if (offset.magnitude < 0.3f)
                {
                    offset = Vector3.zero;
                }

                // Only the direction is kept after the normalize, so touch movement always runs at
                // full speed.
                moveDir = Vector3.zero;
                moveDir += mainCam.transform.right * offset.x;
                moveDir += mainCam.transform.forward * offset.y;

                moveDir.y = 0;
                moveDir.Normalize();

                // Shows the knob 0.15 units from centre in the drag direction, or centred when
                // there is no drag.
                joystickGraphic.transform.localPosition = new Vector3(offset.normalized.x * 0.15f, offset.normalized.y * 0.15f, 0);
            }
            else
            {
                // Keys give a normalized direction; gamepad axes are added to it, a 0.5 dead zone
                // is applied to the sum, and the result is normalized again, so analog tilt
                // changes only the direction.
                if (Input.GetKey("a") || Input.GetKey("left"))
                {
                    moveDir -= mainCam.transform.right;
                }
                if (Input.GetKey("d") || Input.GetKey("right"))
                {
                    moveDir += mainCam.transform.right;
                }
                if (Input.GetKey("w") || Input.GetKey("up"))
                {
                    moveDir += mainCam.transform.forward;
                }
                if (Input.GetKey("s") || Input.GetKey("down"))
                {
                    moveDir -= mainCam.transform.forward;
                }
                moveDir.y = 0;
                moveDir.Normalize();

                moveDir += GlobalSinput.gamepad.GetAxis("Horizontal") * mainCam.transform.right;
                moveDir += GlobalSinput.gamepad.GetAxis("Vertical") * mainCam.transform.forward;
                moveDir.y = 0;

                if (moveDir.magnitude < 0.5f)
                {
                    moveDir = Vector3.zero;
                }

                moveDir.Normalize();
            }
            // Restores the full camera angles after the flattened vectors have been used.
            mainCam.transform.eulerAngles = camAngle;







            // Opens the pause menu and frees the cursor; the paused branch below handles unpausing
            // on later frames.
            if (Input.GetKeyDown("escape") || Input.GetKey(KeyCode.Menu) || Input.GetButtonDown("Pause") )
            {

 
                paused = true;

				menu_pause.activeMenu = true;
				menu_pauseSettings.activeMenu = false;

                Screen.lockCursor = false;
            }

            // Covering the eyes cancels movement for this frame on both input paths.
            if (TimeScript.mobile == false)
            {
                if (Input.GetKey("q") || Input.GetKey("mouse 0") || Input.GetButton("CoverEyes") || SuperInputMapper.GetButton(OuyaSDK.KeyEnum.BUTTON_L1))
                {
                    coveredEyes = true;
                    moveDir = Vector3.zero;
                }
                else
                {
                    coveredEyes = false;
                }
            }
            else
            {
                if (coverEyesTouched)
                {
                    coveredEyes = true;
                    moveDir = Vector3.zero;
                }
                else
                {
                    coveredEyes = false;
                }
            }



            // Rewind is held with keys, mouse, gamepad or the touch button.
            if( (TimeScript.mobile == false && (Input.GetKey("e") || Input.GetKey("mouse 1") || SuperInputMapper.GetButton(OuyaSDK.KeyEnum.BUTTON_R1) || Input.GetButton("Rewind"))) || (TimeScript.mobile && rewindTouched))
            {
                rewinding = true;
            }
            else
            {
                if (rewinding)
                {
                    //We just stopped rewinding
                    rewinding = false;

                    //Delete the timeline
                    for (int i = 0; i < moments.Count; i++)
                    {
                        if (moments[i].time > TimeScript.currentTime)
                        {

                            moments.RemoveAt(i);
                            i--;
                        }
                    }

                }
            }

            // Below a height of -10 the player is shown a hint to rewind, except in the two named
            // levels.
            if (transform.position.y < -10 && TimeScript.currentLevel != "Elevation" && TimeScript.currentLevel != "LockStep")
            {
                if (!TimeScript.mobile)
                {
                    messageText.text = "Rewind: Right Mouse";
                    messageText.text = "Rewind: Hold R1";
                }
                else
                {
                    messageText.text = "Rewind time now.";
                }
            }

            // Restores the normal animation speed each frame; the frozen branches set these speeds
            // to 0.
            animObj.animation["run"].speed = 1.0f;
            animObj.animation["idle"].speed = 1.0f;
            animObj.animation["hide"].speed = 1.0f;


			// Forward time runs only when the player is neither rewinding nor spotted.
			if(rewinding == false && spottedFrames <= 0)
			{
                // Leaving rewind resets the rewind ramp and the overwind shake.
                rewindRate = 2.0f;
                TimeScript.rewindSpeed = rewindRate;
                overwind = 0.0f;
                TimeScript.currentTime += Time.deltaTime;
                TimeScript.currentDelta = Time.deltaTime;


                // Carries the player by how far the platform anchor moved since it was placed
                // under the player last frame.
                cc.Move(movingPlatformObj.transform.position - lastPlatformPos);

                
                // While idle the player takes the anchor's facing, so a rotating platform also
                // turns the player.
                if (moveDir.magnitude < 0.1f)
                {
                    lookDir = movingPlatformObj.transform.forward;
                }

                



                //Check if there's an object below
                Ray ray = new Ray(transform.position, -Vector3.up);
                RaycastHit hit = new RaycastHit();
                // Layer mask for the ground probe; the ray reaches 1.2 units below the player's
                // position.
                int rmask = 257;

                if (Physics.Raycast( ray , out hit, 1.2f, rmask ))
                {
                    movingPlatformObj.transform.position = hit.point;
                    movingPlatformObj.transform.LookAt(movingPlatformObj.transform.position + lookDir);
                    lastPlatformPos = movingPlatformObj.transform.position;

                    movingPlatformObj.transform.parent = hit.collider.transform;

                }
                else
                {
                    // No ground: the anchor is unparented, its scale set back to one and moved to
                    // the player, so no platform motion is applied next frame.
                    movingPlatformObj.transform.parent = null;
                    movingPlatformObj.transform.localScale = Vector3.one;
                    movingPlatformObj.transform.position = transform.position;
                    movingPlatformObj.transform.LookAt(movingPlatformObj.transform.position + lookDir);
                    lastPlatformPos = movingPlatformObj.transform.position;
                }

                // Walking runs at 3 units per second, then a constant 6 units per second downward;
                // isGrounded reports on the last Move, so the downward step decides onGround.
                cc.Move( moveDir * Time.deltaTime * 3);
                cc.Move(-Vector3.up * Time.deltaTime * 6.0f);





                

                //Do the colliders work?
                bool onGround = false;
                if (cc.isGrounded)
                {
                    onGround = true;
                }

                //Face the move direction
                bool animMove = false;
                // Any real movement becomes the new facing; below 0.1 the previous facing is kept.
                if (moveDir.magnitude > 0.1f)
                {
                    animMove = true;

                    lookDir = moveDir;

                }


                if (coveredEyes)
                {
                    animMove = false;
                }


                Quaternion prevRot = animObj.transform.rotation;
                animObj.transform.LookAt(animObj.transform.position + lookDir);
                // Turns toward lookDir by Slerp at a rate of deltaTime * 10, so about a sixth of
                // the remaining angle per frame at 60 fps.
                animObj.transform.rotation = Quaternion.Slerp(prevRot, animObj.transform.rotation, Time.deltaTime * 10);


                // Records which clip played so the moment can replay it; it stays "fall" while
                // airborne, whatever the input.
                string anim = string.Empty;
                if (onGround)
                {
                    //Do run
                    if (animMove)
                    {
                        animObj.animation.Play("run");
                        anim = "run";
                    }
                    else if (!coveredEyes)
                    {
                        animObj.animation.Play("idle");
                        anim = "idle";

                    }
                    else //Cover eyes
                    {
                        animObj.animation.Play("hide");
                        anim = "hide";

                    }

                }
                else
                {
                    //Fall!
                    animObj.animation.Play("fall");
                    anim = "fall";

                }



                // A snapshot of the pose at currentTime; the world position is replaced by a local
                // one when on a platform.
                PlayerMoment newMoment = new PlayerMoment();
                newMoment.position = transform.position;
                newMoment.lookDirection = animObj.transform.forward;
                newMoment.coveredEyes = coveredEyes;

                newMoment.animation = anim;
                newMoment.animationTime = animObj.animation[newMoment.animation].time;

                // On a platform the stored position is the anchor's local ground point under that
                // platform, so playback follows where the platform is at that time.
                if (movingPlatformObj.transform.parent != null)
                {
                    //We have a parent, we must save that!
                    newMoment.parentObj = movingPlatformObj.transform.parent.gameObject;

                    newMoment.position = movingPlatformObj.transform.localPosition;
                }

                newMoment.time = TimeScript.currentTime;



                // Recording rules, in order: always the first moment; any change per SameAsOther;
                // while moving, one sample every 0.2 seconds; and one stop point once movement
                // ends.
                timeSinceMoment += TimeScript.currentDelta;


                //Add or not to add
                bool addMoment = false;

                if (moments.Count == 0)
                {
                    addMoment = true;
                    lastAddWasMovement = false;
                }

                if (moments.Count > 0 && !newMoment.SameAsOther(moments[moments.Count - 1]))
                {
                    addMoment = true;
                    lastAddWasMovement = false;
                }

                if (moments.Count > 0 && newMoment.HasMoved(moments[moments.Count - 1]) && timeSinceMoment > 0.2f)
                {
                    addMoment = true;
                    lastAddWasMovement = true;
                }

                // The first still frame after a movement sample is recorded so playback doesn't
                // drift past the stopping point.
                if (moments.Count > 0 && !newMoment.HasMoved(moments[moments.Count - 1]) && lastAddWasMovement)
                {
                    addMoment = true; //Add a stop point where we stopped moving
                    lastAddWasMovement = false;
                }


                if (addMoment)
                {
                    timeSinceMoment = 0;
                    moments.Add(newMoment);
                }


                // When the last add wasn't movement, the timer is forced to 100 so the first
                // moving frame passes the 0.2 second check at once.
                if (!lastAddWasMovement)
                {
                    timeSinceMoment = 100;
                }



                //Crystal detection
                if (Vector3.Distance(transform.position, crystal.pos) < 0.7f)
                {

                    // Another player spawn exists for the next ID: with 3 spawns, collecting at
                    // IDs 0 and 1 advances, and collecting at ID 2 wins.
                    if (crystal.crystalID < crystal.playerSpawns.Length - 1)
                    {

                        audio.clip = crystalCollect;
                        audio.Play();

                        crystal.crystalID++;


                        // The finished timeline goes to History, and a fresh list starts for the
                        // next life.
                        pastFollowObj = history.AddMoments(moments, gameObject);
                        moments = new List<PlayerMoment>();

                        //time lerping
                        timeLerpRate = TimeScript.currentTime - TimeScript.zeroTime;
                        TimeScript.timeLerp = true;

                        paused = true;

                        joystickFingerID = -1;
                        joystickDragStart = Vector3.zero;
                        currentJoy = Vector3.zero;


                    }
                    else
                    {
                        // Winning pauses the game, turns the model toward the crystal and saves an
                        // unlock flag for nextLevel, the level to continue from, and a done flag
                        // for this level.
                        won = true;
                        paused = true;

                        lookDir = crystal.pos - transform.position;
                        lookDir.y = 0;
                        lookDir.Normalize();


                        //Set look direction

                        animObj.transform.LookAt(animObj.transform.position + lookDir);
                        animObj.animation.Play("crystalhold");
                        PlayerPrefs.SetInt(nextLevel, 1);
                        PlayerPrefs.SetString("continueLevel", nextLevel);
                        PlayerPrefs.SetString(TimeScript.currentLevel + "_done", "true");
                    }
                }

			}
			else
			{
				if(rewinding)
				{
					// The clock runs back at the current rate, and currentDelta is negative so
					// other scripts see time reversing.
					TimeScript.currentTime -= Time.deltaTime * rewindRate;
					TimeScript.currentDelta = -Time.deltaTime * rewindRate;


					rewindRate += Time.deltaTime * 0.25f;
					if(rewindRate > 6)
                    {
                        rewindRate = 6;
                    }

                    TimeScript.rewindSpeed = rewindRate;

					// At zeroTime the clock is clamped, and holding rewind builds overwind.
					if(TimeScript.currentTime < TimeScript.zeroTime)
					{
						TimeScript.currentTime = TimeScript.zeroTime;
					    TimeScript.currentDelta = 0;
                    
						
						overwind+=Time.deltaTime;

                        // With no past self, rewindSpeed is 0 and overwind stops at 0.5, so the
                        // camera shakes but nothing swaps.
                        if(history.PastSelfExists() == false)
                        {
                            TimeScript.rewindSpeed = 0;
                        }

					    if(history.PastSelfExists() == false && overwind > 0.5f)
                        {
                            overwind = 0.5f;
                        }

						// After more than one held second at zeroTime, the previous life is
						// resumed; crystalID is lowered first so the crystal goes back to the
						// spawn it had in that life.
						if(overwind > 1.0f && history.PastSelfExists())
						{
                            crystal.crystalID--;

							BecomeLastPastSelf();
                            crystal.pos = crystal.crystalSpawns[crystal.crystalID].transform.position;
						}
					}

                    // Finds the last moment whose time is at or before currentTime, in recording
                    // order; it falls back to 0 when the clock is before every moment.
                    int closestMoment = 0;
                    for (int i = 0; i < moments.Count; i++)
                    {
                        if (moments[i].time <= TimeScript.currentTime)
                        {
                            closestMoment = i;
                        }
                    }



                    if (moments.Count > 0)
                    {
                        PlayerMoment newMoment = moments[closestMoment];
                        // Between two moments the pose is interpolated toward the next; at the
                        // last moment that moment's pose is used as it is.
                        if (closestMoment < moments.Count - 1)
                        {
                            newMoment = moments[closestMoment].Interpolate(moments[closestMoment + 1], TimeScript.currentTime);
                        }


                        transform.position = newMoment.position;
                        lookDir = newMoment.lookDirection;


                        animObj.transform.LookAt(animObj.transform.position + lookDir);


                        animObj.animation.Play(newMoment.animation);

                        // The animation time is applied to the clip of the closest moment, which
                        // after interpolation may differ from the clip just played.
                        animObj.animation[moments[closestMoment].animation].normalizedTime = newMoment.animationTime;




                        // On a platform the stored local position is re-applied under that
                        // platform, and the player is put one unit above the anchor.
                        if (moments[closestMoment].parentObj != null)
                        {
                            //We have a moving platform parent

                            movingPlatformObj.transform.parent = moments[closestMoment].parentObj.transform;
                            //Our position is localized on the parent
                            movingPlatformObj.transform.localPosition = newMoment.position;
                            transform.position = movingPlatformObj.transform.position + Vector3.up;

                            lastPlatformPos = movingPlatformObj.transform.position;

                        }
                        else
                        {
                            // Off a platform the anchor follows the replayed world position, so
                            // forward play resumes with no platform jump.
                            movingPlatformObj.transform.parent = null;
                            movingPlatformObj.transform.localScale = Vector3.one;
                            movingPlatformObj.transform.position = transform.position;


                            lastPlatformPos = movingPlatformObj.transform.position;

                        }

                        movingPlatformObj.transform.LookAt(movingPlatformObj.transform.position + lookDir);
                    }




				}
				else
				{
                    // Spotted and not rewinding: animations and the clock freeze, and a rewind
                    // hint is shown.
                    animObj.animation["run"].speed = 0.0f;
                    animObj.animation["idle"].speed = 0.0f;
                    animObj.animation["hide"].speed = 0.0f;

                    TimeScript.currentDelta = 0;

					if(TimeScript.mobile)
					{
						messageText.text = "Rewind out of paradoxes";
					}
					else
					{
					    messageText.text = "Rewind: Right Mouse";
                        messageText.text = "Rewind: Hold R1";
					}
				}
			}




			// Inversion flips the sign of the mouse and stick turn on each axis.
			float ix = 1;
			if(invertX)
			{
				ix = -1;
			}
			
			float iy = 1;
			if(invertY)
			{
				iy = -1;
			}
			
			if(TimeScript.mobile == false)
			{
				// Mouse turns by 2 degrees per axis unit times the sensitivity; the right stick
				// uses a 0.35 dead zone and 2 degrees per frame at full tilt, without the
				// sensitivity.
				camAngle.x -= Input.GetAxis("Mouse Y") * 2 * mouseSensitivity * iy;
				camAngle.y += Input.GetAxis("Mouse X") * 2 * mouseSensitivity * ix;
				

                Vector3 rightStick = Vector3.zero;
                rightStick.y = GlobalSinput.gamepad.GetAxis("Vertical2");
                rightStick.x = GlobalSinput.gamepad.GetAxis("Horizontal2");

                if (rightStick.magnitude < 0.35f)
                {
                    rightStick = Vector3.zero;
                }

                camAngle.x -= rightStick.y * 2 * iy;
                camAngle.y += rightStick.x * 2 * ix;

				
			}
			else
			{

                Vector3 currentCamDrag = Vector3.zero;
                if (TimeScript.mobile)
                {
                    // Touch camera drag: a finger that owns none of the other controls and begins
                    // on the drag plane claims the camera; points are taken in the joystick's
                    // local space.
                    bool resetCam = true;

                    for (int i = 0; i < Input.touches.Length; i++)
                    {

                        Ray ray = mainCam.camera.ScreenPointToRay(Input.touches[i].position);

                        if (Input.touches[i].phase == TouchPhase.Began)
                        {
                            //Check valid touch to start drag
                            if (camFingerID == -1)
                            {

                                if (Input.touches[i].fingerId != joystickFingerID && Input.touches[i].fingerId != rewindFingerID && Input.touches[i].fingerId != coverEyesFingerID)
                                {
                                    RaycastHit hit = new RaycastHit();
                                    if (dragplane.collider.Raycast(ray, out hit, 99))
                                    {
                                        resetCam = false;
                                        camFingerID = Input.touches[i].fingerId;
                                        camDragStart = joystick.transform.InverseTransformPoint(hit.point);
                                        currentCamDrag = camDragStart;
                                    }
                                }


                            }
                        }
                        else if (Input.touches[i].phase == TouchPhase.Ended)
                        {
                            if (camFingerID == Input.touches[i].fingerId)
                            {
                                resetCam = true;
                            }
                        }
                        else
                        {
                            if (camFingerID == Input.touches[i].fingerId)
                            {
                                resetCam = false;

                                RaycastHit hit = new RaycastHit();
                                if (dragplane.collider.Raycast(ray, out hit, 99))
                                {
                                    currentCamDrag = joystick.transform.InverseTransformPoint(hit.point);

                                }
                            }
                        }

                    }

                    if (resetCam)
                    {
                        camFingerID = -1;
                        camDragStart = Vector3.zero;
                        currentCamDrag = Vector3.zero;
                    }

                    // camDragStart is moved to the current point each frame, so the offset is this
                    // frame's drag alone, turned to degrees by the factor 50.
                    Vector3 offset = currentCamDrag - camDragStart;
                    offset *= 50.0f;
                    camAngle.x -= offset.y;
                    camAngle.y += offset.x;
                    camDragStart = currentCamDrag;



                }
			}
			
			
			
			// Pitch limits keep the camera from flipping over the top or under the ground.
			if(camAngle.x < -70)
            {
                camAngle.x = -70;
            }
			
			if(camAngle.x > 87)
            {
                camAngle.x = 87;
            }
			


            // Shoulder buttons zoom at 4 units per second and the scroll wheel at 4 per notch,
            // both limited to 1.6 to 8.5.
            if (SuperInputMapper.GetButton(OuyaSDK.KeyEnum.BUTTON_R2))
            {
                camZoom -= Time.deltaTime * 4;
                
            }

            if (SuperInputMapper.GetButton(OuyaSDK.KeyEnum.BUTTON_L2))
            {
                
                camZoom += Time.deltaTime * 4;
            }


            camZoom -= Input.GetAxis("Mouse ScrollWheel") * 4;

            if (camZoom < 1.6f)
            {
                camZoom = 1.6f;
            }
            
            if (camZoom > 8.5f)
            {
                camZoom = 8.5f;
            }
            if (Input.GetKeyDown("mouse 2"))
            {
                camZoom = 5;
            }


            // Orbits by placing the camera at the player, rotating it and backing it off by
            // camZoom along its forward.
            mainCam.transform.position = transform.position;
            mainCam.transform.eulerAngles = camAngle;
            mainCam.transform.Translate(0, 0, -camZoom);
			
			
			
			// Shake of up to 0.1 * overwind per axis, so 0.1 units at one second of overwind; it
			// is zero during forward play.
			mainCam.transform.position += new Vector3(Random.Range(-overwind, overwind) * 0.1f,
                Random.Range(-overwind, overwind) * 0.1f,
                Random.Range(-overwind, overwind) * 0.1f);
    
			
			
			
			//Compare with terrain
			Ray rayCam = new Ray(transform.position, mainCam.transform.position - transform.position);
			RaycastHit hitCam = new RaycastHit();
			float dist = Vector3.Distance(mainCam.transform.position, transform.position);
			if(Physics.SphereCast(rayCam.origin, 0.2f, rayCam.direction, out hitCam, dist))
			{
				mainCam.transform.position = hitCam.point + hitCam.normal*0.2f;
				
			}
			
			
	    }
		else		
		{
			
			// While paused for any reason, rewindSpeed reports 0.
			TimeScript.rewindSpeed = 0;
			if (TimeScript.timeLerp == false)
			{

				if (won)
				{
                    // Winning keeps currentDelta advancing while playing is false; the camera
                    // circles at 40 degrees per second, easing toward a 30 degree pitch and a zoom
                    // of 3.
                    TimeScript.playing = false;
					TimeScript.currentDelta = Time.deltaTime;


					mainCam.transform.position = transform.position;
                    camAngle.y -= 40 * Time.deltaTime;
                    camAngle.x -= (camAngle.x - 30) * 10 * Time.deltaTime;
                    camZoom -= (camZoom - 3) * 10 * Time.deltaTime;
					mainCam.transform.eulerAngles = camAngle;

					
				    mainCam.transform.Translate(0, 0, -camZoom);
					
					
					//Compare with terrain
					Ray rayWin = new Ray(transform.position, mainCam.transform.position - transform.position);
					RaycastHit hitWin = new RaycastHit();
					float distWin = Vector3.Distance(mainCam.transform.position, transform.position);
					if(Physics.SphereCast(rayWin.origin, 0.24f, rayWin.direction, out hitWin, distWin))
					{
						mainCam.transform.position = hitWin.point + hitWin.normal*0.24f;
					}
					
					
				    // The crystal bobs above its position by (sin(3t) + 0.3) * 0.3, that is
				    // between -0.21 and 0.39 units, smoothed by Lerp.
				    crystal.transform.position = Vector3.Lerp(crystal.transform.position, crystal.pos + (Mathf.Sin(Time.time*3) + 0.3f) * 0.3f * Vector3.up, Time.deltaTime * 10);
                }
                else
                {

                    // Ordinary pause: the clock and animations freeze until a pause input resumes
                    // play.
                    TimeScript.currentDelta = 0;

                    animObj.animation["run"].speed = 0.0f;
                    animObj.animation["idle"].speed = 0.0f;
                    animObj.animation["hide"].speed = 0.0f;

                    if (Input.GetKeyDown("escape") || Input.GetKey(KeyCode.Menu) || Input.GetButtonDown("Pause"))
                    {
                        paused = false;

                        Screen.lockCursor = true;
                    }

                }

			}
			else
			{
                animObj.animation["run"].speed = 0.0f;
                animObj.animation["idle"].speed = 0.0f;
                animObj.animation["hide"].speed = 0.0f;

			    // Runs the clock back at timeLerpRate * 0.75 per second while the camera rises 5
			    // units per second, looking 60% of the way toward pastFollowObj.
			    TimeScript.currentDelta = Time.deltaTime * timeLerpRate * 0.75f;
                TimeScript.currentTime -= TimeScript.currentDelta;

                animObj.animation.Play("crystalhold");
                Vector3 crystalDir = pastFollowObj.transform.position - transform.position;


				mainCam.transform.position += Time.deltaTime * Vector3.up * 5;
                mainCam.transform.LookAt(transform.position + crystalDir * 0.6f);


                fadeLerp += Time.deltaTime * 0.75f;
			    fadeCol.a = fadeLerp;
				
				
				fadePlane.renderer.enabled = true;
			    fadePlane.renderer.material.SetColor("_Color", fadeCol);
				
				
				// Within 0.02 seconds of zeroTime the lerp ends: the clock is reset, the player is
				// moved to the new spawn, the camera is reset to the spawn's facing with a 30
				// degree pitch, and the crystal moves to its next spawn.
				if (TimeScript.currentTime <= TimeScript.zeroTime + 0.02f)
				{

				    fadeLerp = 0;
					fadePlane.renderer.enabled = false;

                    TimeScript.currentTime = TimeScript.zeroTime;
                    TimeScript.currentDelta = 0;
                    transform.position = crystal.playerSpawns[crystal.crystalID].transform.position;
                    lookDir = crystal.playerSpawns[crystal.crystalID].transform.forward;

					animObj.transform.LookAt(animObj.transform.position + lookDir);

					mainCam.transform.LookAt(mainCam.transform.position + lookDir);
                    camAngle =  mainCam.transform.eulerAngles;
                    camAngle.x = 30;
					
					paused = false;

                    TimeScript.timeLerp = false;
					
					crystal.pos = crystal.crystalSpawns[crystal.crystalID].transform.position;




                    //Check if there's an object below
                    Ray rayCrystal = new Ray(transform.position, -Vector3.up);
                    RaycastHit hitCrystal = new RaycastHit();

                    // Re-seats the platform anchor at the spawn the same way the forward branch
                    // does, but without a layer mask.
                    if (Physics.Raycast(rayCrystal, out hitCrystal, 1.2f))
                    {
                        movingPlatformObj.transform.position = hitCrystal.point;
                        movingPlatformObj.transform.LookAt(movingPlatformObj.transform.position + lookDir);
                        lastPlatformPos = movingPlatformObj.transform.position;
                        movingPlatformObj.transform.parent = hitCrystal.collider.transform;

                    }
                    else
                    {
                        movingPlatformObj.transform.parent = null;
                        movingPlatformObj.transform.localScale = Vector3.one;
                        movingPlatformObj.transform.position = transform.position;

                        movingPlatformObj.transform.LookAt(movingPlatformObj.transform.position + lookDir);
                        lastPlatformPos = movingPlatformObj.transform.position;
                    }


				}
					
				
			}
			
		}



        // The level fade is skipped during the time lerp, which drives the fade plane itself.
        if (TimeScript.timeLerp == false)
        {
            if (won == false)
            {
                //Fade in
                fadeAlpha -= Time.deltaTime * 0.5f;
                if (fadeAlpha < -2)
                {
                    fadeAlpha = -2;
                }

                fadeCol.a = fadeAlpha;
                

            }
            else
            {
                //fade out
                fadeAlpha += Time.deltaTime * 0.5f;
                // When the fade-out reaches 1.3, the next level loads; in the demo the "Gravity"
                // level leads to "demoEnd" instead.
                if (fadeAlpha > 1.3f)
                {
                    fadeAlpha = 1.3f;
                    if (TimeScript.currentLevel == "Gravity" && TimeScript.demo)
                    {
                        TimeScript.currentLevel = "demoEnd";
                        Application.LoadLevel("demoEnd");
                    }
                    else
                    {
                        TimeScript.currentLevel = nextLevel;
                        Application.LoadLevel(nextLevel);
                    }
                }

                fadeCol.a = fadeAlpha;
            }

            // Negative alpha hides the plane; the negative range gives a delay before the win fade
            // becomes visible.
            if (fadeAlpha < 0)
            {
                fadePlane.renderer.enabled = false;
            }
            else
            {
                fadePlane.renderer.enabled = true;
                fadePlane.renderer.material.SetColor("_Color", fadeCol);   
            }
        }

        //Check if there is a button below
        Ray rayButton = new Ray(transform.position, -Vector3.up);
        RaycastHit hitButton = new RaycastHit();
        // Layer mask for buttons; the probe runs every frame, paused or not.
        int mask = 256;
        
        if (Physics.Raycast(rayButton, out hitButton, 1.2f, mask))
        {
            // The hit collider's parent must carry a ButtonScript; Press is called on each frame
            // the player stands over it.
            hitButton.transform.parent.GetComponent<ButtonScript>().Press();
        }
    }

    /// <summary>
    /// Freezes the player for 3 frames from the latest call, so callers keep the freeze by calling
    /// every frame; calls during the time lerp are ignored.
    /// </summary>
    public void Spotted()
    {
        if (TimeScript.timeLerp == false)
        {
            spottedFrames = 3;



        }
    }

    /// <summary>
    /// Replaces the current timeline with the most recent past self and jumps the clock and pose to
    /// its last moment; the popped list must hold at least one moment.
    /// </summary>
    private void BecomeLastPastSelf()
    {
        // Clears the shake and the hold timer so the swap doesn't repeat on the next frame.
        overwind = 0;
        moments = history.PopPastSelf();


        //Time back to the last moment
        TimeScript.currentTime = moments[moments.Count - 1].time;
        transform.position = moments[moments.Count - 1].position;
        animObj.transform.LookAt(animObj.transform.position + moments[moments.Count - 1].lookDirection);
        animObj.animation.Play(moments[moments.Count - 1].animation);
        animObj.animation[moments[moments.Count - 1].animation].normalizedTime = moments[moments.Count - 1].animationTime;
    }
}
