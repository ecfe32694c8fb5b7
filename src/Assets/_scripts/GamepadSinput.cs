/*
 * Holds a named table of ButtonAxis entries for one controller layout and answers GetKey,
 * GetKeyDown, GetKeyUp and GetAxis by looking the name up and handing the call to the matching
 * entry. An Init method must run before any lookup, since only those methods create the two lists.
 * Each Init call replaces both lists with a fresh PC, Mac or OUYA layout, except InitForLinux,
 * which builds nothing. FixedUpdate polls SuperInputMapper every physics step, and the object
 * survives scene loads, so one instance can serve every scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class GamePadSinput : MonoBehaviour 
{
	
	/// <summary>
	/// Button entries searched by GetKey, GetKeyDown and GetKeyUp. They stay null until an Init
	/// method that builds a layout has run.
	/// </summary>
	List<ButtonAxis> buttons;
	/// <summary>
	/// Axis entries, searched only by GetAxis. So an axis ID passed to GetKey returns false, and a
	/// button ID passed to GetAxis returns 0.
	/// </summary>
	List<ButtonAxis> axis;
	
	/// <summary>
	/// Only InitForOUYA copies this into each entry's gamepadNumber, so it must be set before that
	/// call. 0 merges all pads in ButtonAxis.GetAxis, 1 selects player1, and any other value
	/// selects player2.
	/// </summary>
	public int defaultPadNumber = 1;
	
	// Use this for initialization
	void Start () 
	{
		// Keeps this GameObject alive across Application.LoadLevel calls, and with it the lookup
		// tables and the per-step joystick polling.
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void FixedUpdate()
	{
		// Calls the mapper's joystick update at the physics rate rather than once per rendered
		// frame.
		SuperInputMapper.UpdateJoysticks();
	}
	
	/// <summary>
	/// Scans the list by ID, and the first entry with a matching ID answers. An unknown ID gives
	/// false rather than an error. GetAxis, GetKey and GetKeyUp follow the same pattern.
	/// </summary>
	public bool GetKeyDown(string keyString)
	{
		for (int i=0; i<buttons.Count; i++)
		{
			if (buttons[i].ID==keyString)
			{
				return buttons[i].GetKeyDown();
			}
		}
		return false;

	}
	
	/// <summary>
	/// An unknown ID returns 0.0, which a caller cannot tell apart from a centred stick.
	/// </summary>
	public float GetAxis(string axisString)
	{
		for (int i=0; i<axis.Count; i++)
		{
			if (axis[i].ID==axisString)
			{
				return axis[i].GetAxis();
			}
		}
		return 0.0f;

	}
	
	/// <summary>
	/// Reports the held state through ButtonAxis.GetKey, which reads ouyaButtonNum and
	/// gamepadNumber, not keyName.
	/// </summary>
	public bool GetKey(string keyString)
	{
		for (int i=0; i<buttons.Count; i++)
		{
			if (buttons[i].ID==keyString)
			{
				return buttons[i].GetKey();
			}
		}
		return false;
		
	}

	/// <summary>
	/// Unlike the other three lookups, this answer comes from Input.GetKeyUp on the entry's
	/// keyName, so it can only be true for entries that have one. The dpad entries in InitForPC and
	/// InitForOUYA set only axisName, so they return false here.
	/// </summary>
	public bool GetKeyUp(string keyString)
	{
		for (int i=0; i<buttons.Count; i++)
		{
			if (buttons[i].ID==keyString)
			{
				return buttons[i].GetKeyUp();
			}
		}
		return false;
		
	}
	
	/// <summary>
	/// Builds the PC layout. Buttons get Unity joystick key names of the form "joystick N button k"
	/// and axes get names of the form "JoyN Axis k", with N taken from joypadNumber. ouyaButtonNum
	/// and gamepadNumber keep their defaults, so GetKey, GetKeyDown and GetAxis ask for the default
	/// ouyaButtonNum on player1; only GetKeyUp uses these names.
	/// </summary>
	public void InitForPC(int joypadNumber)
	{
		// New lists, so a later Init call replaces this layout rather than adding to it.
		buttons = new List<ButtonAxis>();
		axis = new List<ButtonAxis>();
		
		ButtonAxis button;
		
		//Key names used in the inputmapper
						
		button = new ButtonAxis();
		button.ID = "aButton";
		// Example: joypadNumber 2 gives "joystick 2 button 0".
		button.keyName="joystick "+joypadNumber.ToString()+" button 0";
		buttons.Add(button);
	
		button = new ButtonAxis();
		button.ID = "bButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 1";
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "xButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 2";
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "yButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 3";
		buttons.Add(button);
		
		// The dpad is exposed as axes flagged axisAsButton. Up and down share axis 7, left and
		// right share axis 6, and down and left carry invert -1, so each pair reads one axis with
		// opposite signs.
		button = new ButtonAxis();
		button.ID = "dpadUpButton";
		button.axisName="Joy"+joypadNumber.ToString()+" Axis 7";
		button.axisAsButton=true;
		buttons.Add(button);

		button = new ButtonAxis();
		button.ID = "dpadDownButton";
		button.axisName="Joy"+joypadNumber.ToString()+" Axis 7";
		button.axisAsButton=true;
		button.invert=-1.0f;
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "dpadLeftButton";
		button.axisName="Joy"+joypadNumber.ToString()+" Axis 6";
		button.axisAsButton=true;
		button.invert=-1.0f;
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "dpadRightButton";
		button.axisName="Joy"+joypadNumber.ToString()+" Axis 6";
		button.axisAsButton=true;
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "lbButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 4";
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "rbButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 5";
		buttons.Add(button);
	
		button = new ButtonAxis();
		button.ID = "l3Button";
		button.keyName="joystick "+joypadNumber.ToString()+" button 8";
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "r3Button";
		button.keyName="joystick "+joypadNumber.ToString()+" button 9";
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "startButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 7";
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "selectButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 6";
		buttons.Add(button);

		ButtonAxis axi;
		
		// Stick axes. Both Vertical entries carry invert -1, so their readings come back
		// sign-flipped.
		axi = new ButtonAxis();
		axi.ID = "Horizontal";
		axi.axisName="Joy"+joypadNumber.ToString()+" Axis 1";
		axis.Add(axi);
		
		axi = new ButtonAxis();
		axi.ID = "Vertical";
		axi.axisName="Joy"+joypadNumber.ToString()+" Axis 2";
		axi.invert=-1.0f;
		axis.Add(axi);
		
		axi = new ButtonAxis();
		axi.ID = "Horizontal2";
		axi.axisName="Joy"+joypadNumber.ToString()+" Axis 4";
		axis.Add(axi);
		
		axi = new ButtonAxis();
		axi.ID = "Vertical2";
		axi.axisName="Joy"+joypadNumber.ToString()+" Axis 5";
		axi.invert=-1.0f;
		axis.Add(axi);
		
		// Both trigger entries name axis 3 and are marked capped to 0..1. triggerRight's invert of
		// -1 means GetAxis on the two IDs returns values of opposite sign.
		axi = new ButtonAxis();
		axi.ID = "triggerLeft";
		axi.axisName="Joy"+joypadNumber.ToString()+" Axis 3";
		axi.cappedAxis = true;
		axi.minVal = 0.0f;
		axi.maxVal = 1.0f;
		axis.Add(axi);

		axi = new ButtonAxis();
		axi.ID = "triggerRight";
		axi.axisName="Joy"+joypadNumber.ToString()+" Axis 3";
		axi.cappedAxis = true;
		axi.minVal = 0.0f;
		axi.maxVal = 1.0f;
		axi.invert=-1.0f;
		axis.Add(axi);
		
	}
	
	/// <summary>
	/// Leaves both lists as they are: null if no other Init has run, or the previous layout
	/// otherwise.
	/// </summary>
	void InitForLinux(int joypadNumber)
	{
		//none right now
	}
	
	/// <summary>
	/// Mac layout with the same IDs as InitForPC plus homeButton. The dpad here is four plain
	/// buttons, 5 to 8, instead of axes, and the other button numbers differ. The triggers get
	/// their own axes, 5 and 6, flagged normalisedAxis instead of capped.
	/// </summary>
	public void InitForMac(int joypadNumber)
	{
		buttons = new List<ButtonAxis>();
		axis = new List<ButtonAxis>();
		
		ButtonAxis button;
		
		// As in InitForPC, only ID and keyName are set on buttons, so GetKeyUp is the lookup that
		// uses these numbers.
		button = new ButtonAxis();
		button.ID = "aButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 16";
		buttons.Add(button);

		button = new ButtonAxis();
		button.ID = "bButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 17";
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "xButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 18";
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "yButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 19";
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "dpadUpButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 5";
		buttons.Add(button);

		button = new ButtonAxis();
		button.ID = "dpadDownButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 6";
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "dpadLeftButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 7";
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "dpadRightButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 8";
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "lbButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 13";
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "rbButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 14";
		buttons.Add(button);
	
		button = new ButtonAxis();
		button.ID = "l3Button";
		button.keyName="joystick "+joypadNumber.ToString()+" button 11";
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "r3Button";
		button.keyName="joystick "+joypadNumber.ToString()+" button 12";
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "startButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 9";
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "selectButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 10";
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "homeButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 15";
		buttons.Add(button);
		
		ButtonAxis axi;
		
		axi = new ButtonAxis();
		axi.ID = "Horizontal";
		axi.axisName="Joy"+joypadNumber.ToString()+" Axis 1";
		axis.Add(axi);
		
		axi = new ButtonAxis();
		axi.ID = "Vertical";
		axi.axisName="Joy"+joypadNumber.ToString()+" Axis 2";
		axi.invert=-1.0f;
		axis.Add(axi);
		
		// Here the right stick uses axes 3 and 4, where InitForPC uses 4 and 5.
		axi = new ButtonAxis();
		axi.ID = "Horizontal2";
		axi.axisName="Joy"+joypadNumber.ToString()+" Axis 3";
		axis.Add(axi);
		
		axi = new ButtonAxis();
		axi.ID = "Vertical2";
		axi.axisName="Joy"+joypadNumber.ToString()+" Axis 4";
		axi.invert=-1.0f;
		axis.Add(axi);
		
		axi = new ButtonAxis();
		axi.ID = "triggerLeft";
		axi.axisName="Joy"+joypadNumber.ToString()+" Axis 5";
		axi.normalisedAxis = true;
		axis.Add(axi);

		axi = new ButtonAxis();
		axi.ID = "triggerRight";
		axi.axisName="Joy"+joypadNumber.ToString()+" Axis 6";
		axi.normalisedAxis = true;
		axis.Add(axi);		
		
	}
	
	/// <summary>
	/// A second Mac layout with the same IDs as InitForMac, including homeButton, but different
	/// button numbers and triggers on axes 7 and 8.
	/// </summary>
	public void InitForMacPS(int joypadNumber)
	{
		buttons = new List<ButtonAxis>();
		axis = new List<ButtonAxis>();
		
		ButtonAxis button;
	
		button = new ButtonAxis();
		button.ID = "aButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 14";
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "bButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 13";
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "xButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 15";
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "yButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 12";
		buttons.Add(button);
		
		// The dpad numbers do not run in up, down, left, right order: up is 4, right 5, down 6,
		// left 7.
		button = new ButtonAxis();
		button.ID = "dpadUpButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 4";
		buttons.Add(button);
	
		button = new ButtonAxis();
		button.ID = "dpadDownButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 6";
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "dpadLeftButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 7";
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "dpadRightButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 5";
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "lbButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 10";
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "rbButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 11";
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "l3Button";
		button.keyName="joystick "+joypadNumber.ToString()+" button 1";
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "r3Button";
		button.keyName="joystick "+joypadNumber.ToString()+" button 2";
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "startButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 3";
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "selectButton";
		// selectButton takes button 0 here, so check the whole table before renumbering any entry
		// to avoid mapping two IDs to one key.
		button.keyName="joystick "+joypadNumber.ToString()+" button 0";
		buttons.Add(button);
	
		button = new ButtonAxis();
		button.ID = "homeButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 16";
		buttons.Add(button);
		
		ButtonAxis axi;
		
		axi = new ButtonAxis();
		axi.ID = "Horizontal";
		axi.axisName="Joy"+joypadNumber.ToString()+" Axis 1";
		axis.Add(axi);
		
		axi = new ButtonAxis();
		axi.ID = "Vertical";
		axi.axisName="Joy"+joypadNumber.ToString()+" Axis 2";
		axi.invert=-1.0f;
		axis.Add(axi);
		
		axi = new ButtonAxis();
		axi.ID = "Horizontal2";
		axi.axisName="Joy"+joypadNumber.ToString()+" Axis 3";
		axis.Add(axi);
		
		axi = new ButtonAxis();
		axi.ID = "Vertical2";
		axi.axisName="Joy"+joypadNumber.ToString()+" Axis 4";
		axi.invert=-1.0f;
		axis.Add(axi);
		
		axi = new ButtonAxis();
		axi.ID = "triggerLeft";
		axi.axisName="Joy"+joypadNumber.ToString()+" Axis 7";
		axi.normalisedAxis = true;
		axis.Add(axi);

		axi = new ButtonAxis();
		axi.ID = "triggerRight";
		axi.axisName="Joy"+joypadNumber.ToString()+" Axis 8";
		axi.normalisedAxis = true;
		axis.Add(axi);		

	}
	
	/// <summary>
	/// OUYA layout. As in InitForPC, key and axis names are built from joypadNumber, but each entry
	/// also gets an ouyaButtonNum, which is what GetKey, GetKeyDown and GetAxis actually query.
	/// Which pad is read comes from defaultPadNumber, applied at the end, not from joypadNumber.
	/// </summary>
	public void InitForOUYA(int joypadNumber)
	{
		buttons = new List<ButtonAxis>();
		axis = new List<ButtonAxis>();
		
		ButtonAxis button;
		
		//Key names used in the inputmapper
		
		button = new ButtonAxis();
		button.ID = "aButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 0";
		// aButton maps to BUTTON_O, bButton to BUTTON_A, xButton to BUTTON_U and yButton to
		// BUTTON_Y, so the IDs and the OUYA key names do not match letter for letter.
		button.ouyaButtonNum = OuyaSDK.KeyEnum.BUTTON_O;
		buttons.Add(button);

		button = new ButtonAxis();
		button.ID = "bButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 3";
		button.ouyaButtonNum = OuyaSDK.KeyEnum.BUTTON_A;
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "xButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 1";
		button.ouyaButtonNum = OuyaSDK.KeyEnum.BUTTON_U;
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "yButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 2";
		button.ouyaButtonNum = OuyaSDK.KeyEnum.BUTTON_Y;
		buttons.Add(button);
		
		// The dpad entries set axisName but no keyName and no axisAsButton flag. GetKeyUp
		// therefore returns false for them, while GetKey and GetKeyDown use the DPAD_* keys.
		button = new ButtonAxis();
		button.ID = "dpadUpButton";
		button.axisName="Joy"+joypadNumber.ToString()+" Axis 7";
		button.ouyaButtonNum = OuyaSDK.KeyEnum.DPAD_UP;
		buttons.Add(button);

		button = new ButtonAxis();
		button.ID = "dpadDownButton";
		button.axisName="Joy"+joypadNumber.ToString()+" Axis 7";
		button.ouyaButtonNum = OuyaSDK.KeyEnum.DPAD_DOWN;
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "dpadLeftButton";
		button.axisName="Joy"+joypadNumber.ToString()+" Axis 6";
		button.ouyaButtonNum = OuyaSDK.KeyEnum.DPAD_LEFT;
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "dpadRightButton";
		button.axisName="Joy"+joypadNumber.ToString()+" Axis 6";
		button.ouyaButtonNum = OuyaSDK.KeyEnum.DPAD_RIGHT;
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "lbButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 4";
		button.ouyaButtonNum = OuyaSDK.KeyEnum.BUTTON_L1;
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "rbButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 5";
		button.ouyaButtonNum = OuyaSDK.KeyEnum.BUTTON_R1;
		buttons.Add(button);
	
		button = new ButtonAxis();
		button.ID = "l3Button";
		button.keyName="joystick "+joypadNumber.ToString()+" button 8";
		button.ouyaButtonNum = OuyaSDK.KeyEnum.BUTTON_L3;
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "r3Button";
		button.keyName="joystick "+joypadNumber.ToString()+" button 9";
		button.ouyaButtonNum = OuyaSDK.KeyEnum.BUTTON_R3;
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "startButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 7";
		button.ouyaButtonNum = OuyaSDK.KeyEnum.BUTTON_START;
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "selectButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 6";
		button.ouyaButtonNum = OuyaSDK.KeyEnum.BUTTON_MENU;
		buttons.Add(button);
		
		button = new ButtonAxis();
		button.ID = "homeButton";
		button.keyName="joystick "+joypadNumber.ToString()+" button 15";
		button.ouyaButtonNum = OuyaSDK.KeyEnum.BUTTON_SYSTEM;
		buttons.Add(button);

		ButtonAxis axi;
		
		axi = new ButtonAxis();
		axi.ID = "Horizontal";
		axi.axisName="Joy"+joypadNumber.ToString()+" Axis 1";
		// Sticks read AXIS_LS_* and AXIS_RS_* through SuperInputMapper, and both Vertical entries
		// are inverted.
		axi.ouyaButtonNum = OuyaSDK.KeyEnum.AXIS_LS_X;
		axis.Add(axi);
		
		axi = new ButtonAxis();
		axi.ID = "Vertical";
		axi.axisName="Joy"+joypadNumber.ToString()+" Axis 2";
		axi.ouyaButtonNum = OuyaSDK.KeyEnum.AXIS_LS_Y;
		axi.invert=-1.0f;
		axis.Add(axi);
		
		axi = new ButtonAxis();
		axi.ID = "Horizontal2";
		axi.axisName="Joy"+joypadNumber.ToString()+" Axis 3";
		axi.ouyaButtonNum = OuyaSDK.KeyEnum.AXIS_RS_X;
		axis.Add(axi);
		
		axi = new ButtonAxis();
		axi.ID = "Vertical2";
		axi.axisName="Joy"+joypadNumber.ToString()+" Axis 4";
		axi.ouyaButtonNum = OuyaSDK.KeyEnum.AXIS_RS_Y;
		axi.invert=-1.0f;
		
		axis.Add(axi);
		
		// The triggers are queried as BUTTON_L2 and BUTTON_R2 through SuperInputMapper.GetAxis,
		// with the shared axis 3 name and the 0..1 cap fields set on both. triggerRight sets
		// invert to 1, so unlike the PC layout neither trigger is flipped.
		axi = new ButtonAxis();
		axi.ID = "triggerLeft";
		axi.axisName="Joy"+joypadNumber.ToString()+" Axis 3";
		axi.ouyaButtonNum = OuyaSDK.KeyEnum.BUTTON_L2;
		axi.cappedAxis = true;
		axi.minVal = 0.0f;
		axi.maxVal = 1.0f;
		axis.Add(axi);
		

		axi = new ButtonAxis();
		axi.ID = "triggerRight";
		axi.axisName="Joy"+joypadNumber.ToString()+" Axis 3";
		axi.ouyaButtonNum = OuyaSDK.KeyEnum.BUTTON_R2;
		
		axi.cappedAxis = true;
		axi.minVal = 0.0f;
		axi.maxVal = 1.0f;
		axi.invert = 1.0f;
		axis.Add(axi);
		
		

		
		
		// Must come after every entry is added, because an entry added later would keep
		// gamepadNumber 1. With defaultPadNumber 0, as GlobalSinput sets it, buttons are queried
		// with no player and axes take the strongest reading across players 1 to 11.
		for (int i=0; i<buttons.Count; i++)
		{
			buttons[i].gamepadNumber = defaultPadNumber;
		}
		
		// Axes get the same number as buttons, so within this layout both always follow the same
		// pad.
		for (int i=0; i<axis.Count; i++)
		{
			axis[i].gamepadNumber = defaultPadNumber;
		}
		
	}
	
}
