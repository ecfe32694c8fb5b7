/*
 * Wraps one named input, a button or an axis, and answers queries about it through
 * SuperInputMapper or Unity's Input. gamepadNumber picks the route: 0 asks with no player for
 * buttons and merges players 1 to 11 for axes, 1 targets player1, and any other value targets
 * player2. Axis readings are multiplied by invert before being returned or merged. Only GetKeyUp
 * reads keyName, through Input.GetKeyUp.
 */
using UnityEngine;


public class ButtonAxis
{
	
	/// <summary>
	/// Name that GamePadSinput compares against when a caller asks for an input.
	/// </summary>
	public string ID = "buttonName";
	public string keyName = string.Empty;
	public string axisName = string.Empty;
	/// <summary>
	/// Multiplies every axis reading: -1 flips its sign, 1 leaves it as is.
	/// </summary>
	public float invert = 1.0f;
	public float maxVal = 1.0f;
	public float minVal = -1.0f;
	public bool normalisedAxis = false;
	public bool cappedAxis = false;
	public int gamepadNumber = 1;
	
	public bool axisAsButton = false;
	
	public OuyaSDK.KeyEnum ouyaButtonNum;
	
	public bool GetKey()
	{
		 if (gamepadNumber==0)
		{
				return SuperInputMapper.GetButton(ouyaButtonNum);
		}else if (gamepadNumber == 1)
		{
				return SuperInputMapper.GetButton(ouyaButtonNum, OuyaSDK.OuyaPlayer.player1);
		}else
		{
				return SuperInputMapper.GetButton(ouyaButtonNum, OuyaSDK.OuyaPlayer.player2);
		}		
	}
	
	public bool GetKeyUp()
	{
		// An empty keyName means no key is bound, so the result is false and Input is never
		// called.
		if (keyName!=string.Empty)
		{
			if (Input.GetKeyUp(keyName))
			{
				return true;
			}
		}
		
		return false;
	}
	
	public bool GetKeyDown()
	{
		if (gamepadNumber==0)
		{
			return SuperInputMapper.GetButtonDown(ouyaButtonNum);
		}else if (gamepadNumber == 1)
		{
			return SuperInputMapper.GetButtonDown(ouyaButtonNum, OuyaSDK.OuyaPlayer.player1);
		}else
		{
			return SuperInputMapper.GetButtonDown(ouyaButtonNum, OuyaSDK.OuyaPlayer.player2);
		}
	}
	
	public float GetAxis()
	{
		if (gamepadNumber==0)
		{
			//full collection of any joypad
			float returnFloat=0;
			// Starts at 0 and folds in each player's reading in turn. A zero or weaker reading
			// keeps the current value, so with no input anywhere the result stays 0.
			returnFloat = GreaterValue(returnFloat, SuperInputMapper.GetAxis(ouyaButtonNum, OuyaSDK.OuyaPlayer.player1)*invert);
			returnFloat = GreaterValue(returnFloat, SuperInputMapper.GetAxis(ouyaButtonNum, OuyaSDK.OuyaPlayer.player2)*invert);
			returnFloat = GreaterValue(returnFloat, SuperInputMapper.GetAxis(ouyaButtonNum, OuyaSDK.OuyaPlayer.player3)*invert);
			returnFloat = GreaterValue(returnFloat, SuperInputMapper.GetAxis(ouyaButtonNum, OuyaSDK.OuyaPlayer.player4)*invert);
			returnFloat = GreaterValue(returnFloat, SuperInputMapper.GetAxis(ouyaButtonNum, OuyaSDK.OuyaPlayer.player5)*invert);
			returnFloat = GreaterValue(returnFloat, SuperInputMapper.GetAxis(ouyaButtonNum, OuyaSDK.OuyaPlayer.player6)*invert);
			returnFloat = GreaterValue(returnFloat, SuperInputMapper.GetAxis(ouyaButtonNum, OuyaSDK.OuyaPlayer.player7)*invert);
			returnFloat = GreaterValue(returnFloat, SuperInputMapper.GetAxis(ouyaButtonNum, OuyaSDK.OuyaPlayer.player8)*invert);
			returnFloat = GreaterValue(returnFloat, SuperInputMapper.GetAxis(ouyaButtonNum, OuyaSDK.OuyaPlayer.player9)*invert);
			returnFloat = GreaterValue(returnFloat, SuperInputMapper.GetAxis(ouyaButtonNum, OuyaSDK.OuyaPlayer.player10)*invert);
			returnFloat = GreaterValue(returnFloat, SuperInputMapper.GetAxis(ouyaButtonNum, OuyaSDK.OuyaPlayer.player11)*invert);
			return returnFloat;
		}else if (gamepadNumber == 1)
		{
			return SuperInputMapper.GetAxis(ouyaButtonNum, OuyaSDK.OuyaPlayer.player1)*invert;
		}else
		{
			return SuperInputMapper.GetAxis(ouyaButtonNum, OuyaSDK.OuyaPlayer.player2)*invert;
		}
	}
	
	/// <summary>
	/// Returns whichever argument has the larger magnitude, keeping its sign, and keeps valIn on a
	/// tie or when compareVal is 0. Example: valIn 0.3 and compareVal -0.5 give -0.5, while valIn
	/// 0.5 and compareVal -0.5 give 0.5.
	/// </summary>
	private float GreaterValue(float valIn, float compareVal)
	{
		//greater value function, for taking gamepad strongest input
		if (compareVal>0)
		{
				if ((valIn < 0)&&((valIn*-1)<compareVal))
			{
				return compareVal;
			}else if (valIn>=0)
			{
				if (valIn < compareVal)
				{
					return compareVal;
				}
			}
		}else
		{
			if ((valIn>0)&&((valIn*-1)>compareVal))
			{
				return compareVal;
			}else if (valIn<=0)
			{
				if (valIn > compareVal)
				{
					return compareVal;
				}
			}		
		}
		return valIn;
	}
	
}
