/*
 * Drives one navigable menu entry. Start adds it to its menu set's item list, and Update reads
 * keyboard, mouse and controller input through SuperInputMapper. While highlighted, the item hands
 * the highlight to a neighbour on direction input, or fires its buttonName through the set's
 * ButtonAction on confirm. The moveWait and selectWait counters only count down on frames where
 * the matching inputs are released. This lets a press that opened a menu, or that moved the
 * highlight here, finish without acting again. Holding a direction repeats the move after a delay.
 */
using UnityEngine;

public class OUYAMenuItem : MonoBehaviour {
	
	public OUYAMenuSet menuset;
	public string buttonName = string.Empty;
	public bool highlighted;

	public OUYAMenuItem upOption;
	public OUYAMenuItem downOption;
	public OUYAMenuItem leftOption;
	public OUYAMenuItem rightOption;

	public Collider mouseCollision;
	public bool backButtonActivates;

	/// <summary>
	/// When positive, Update copies this into both moveWait and selectWait. The set's ResetMenu
	/// writes 2 here, and an inactive menu writes 3 every frame.
	/// </summary>
	[HideInInspector] public int inputWait;
	public int moveWait;
	public int selectWait;

	float leftHoldTime;
	float rightHoldTime;
	float upHoldTime;
	float downHoldTime;

	Vector3 lastMousePos = Vector3.zero;
	
	/// <summary>
	/// Registration assumes menuset is assigned. Items rely on this shared list to clear each
	/// other's highlight.
	/// </summary>
	void Start () {
		menuset.menuItems.Add(this);
	}
	
	void Update () {

		if(inputWait > 0){
			moveWait = inputWait;
			selectWait = inputWait;
		}
		inputWait --;

		bool mouseMoved = false;

		if(Input.mousePosition != lastMousePos) {
			lastMousePos = Input.mousePosition;
			mouseMoved = true;
		}

		// While the menu is hidden, inputWait is held at 3. On the first active frame both waits
		// become 3, so input still held from the previous menu is ignored.
		if (!menuset.activeMenu) {
			inputWait = 3;
			return;
		}

		// selectWait counts down only on frames with no confirm, back or left-click held. Keeping
		// the button down therefore never lets it reach zero.
		if (selectWait > 0){
			if (!Input.GetKey("return") && !Input.GetKey("escape") && !Input.GetKey("mouse 0") && !SuperInputMapper.GetButton(OuyaSDK.KeyEnum.BUTTON_O) && !SuperInputMapper.GetButton(OuyaSDK.KeyEnum.BUTTON_A))
				selectWait -= 1;
		}
		
		// The countdown runs only with the stick inside ±0.1 on both axes and no direction key or
		// d-pad held. Hold timers only run while movement is blocked.
		if (moveWait > 0){
			if (SuperInputMapper.GetAxis(OuyaSDK.KeyEnum.AXIS_LSTICK_Y) < 0.1f && SuperInputMapper.GetAxis(OuyaSDK.KeyEnum.AXIS_LSTICK_Y) > -0.1f && SuperInputMapper.GetAxis(OuyaSDK.KeyEnum.AXIS_LSTICK_X) < 0.1f && SuperInputMapper.GetAxis(OuyaSDK.KeyEnum.AXIS_LSTICK_X) > -0.1f && !SuperInputMapper.GetButton(OuyaSDK.KeyEnum.BUTTON_DPAD_DOWN) && !SuperInputMapper.GetButton(OuyaSDK.KeyEnum.BUTTON_DPAD_UP) && !SuperInputMapper.GetButton(OuyaSDK.KeyEnum.BUTTON_DPAD_RIGHT) && !SuperInputMapper.GetButton(OuyaSDK.KeyEnum.BUTTON_DPAD_LEFT) && !Input.GetKey("left") && !Input.GetKey("right") && !Input.GetKey("up") && !Input.GetKey("down"))
				moveWait -= 1;
			
			// Up is a negative stick Y, below -0.5, and down is a positive one.
			if (Input.GetKey("up") || SuperInputMapper.GetAxis(OuyaSDK.KeyEnum.AXIS_LSTICK_Y) < -0.5f || SuperInputMapper.GetButton(OuyaSDK.KeyEnum.BUTTON_DPAD_UP))
				upHoldTime += Time.deltaTime;
			else
				upHoldTime = 0;
			
			if (Input.GetKey("down") || SuperInputMapper.GetAxis(OuyaSDK.KeyEnum.AXIS_LSTICK_Y) > 0.5f || SuperInputMapper.GetButton(OuyaSDK.KeyEnum.BUTTON_DPAD_DOWN))
				downHoldTime += Time.deltaTime;
			else
				downHoldTime = 0;
			
			if (Input.GetKey("right") || SuperInputMapper.GetAxis(OuyaSDK.KeyEnum.AXIS_LSTICK_X) > 0.5f || SuperInputMapper.GetButton(OuyaSDK.KeyEnum.BUTTON_DPAD_RIGHT))
				rightHoldTime += Time.deltaTime;
			else
				rightHoldTime = 0;
			
			if (Input.GetKey("left") || SuperInputMapper.GetAxis(OuyaSDK.KeyEnum.AXIS_LSTICK_X) < -0.5f || SuperInputMapper.GetButton(OuyaSDK.KeyEnum.BUTTON_DPAD_LEFT))
				leftHoldTime += Time.deltaTime;
			else
				leftHoldTime = 0;
			
			// Auto-repeat: after 0.6 s of holding, a step happens and 0.15 s is taken off the
			// timer, so later steps come every 0.15 s. Example: a timer of 0.61 drops to 0.46 and
			// needs 0.15 s more before the next step.
			if (highlighted){
				if (leftHoldTime > 0.15f * 4f){
					leftHoldTime -= 0.15f;
					SelectLeft();
				}
				
				if (rightHoldTime > 0.15f * 4f){
					rightHoldTime -= 0.15f;
					SelectRight();
				}
				
				if (downHoldTime > 0.15f * 4f){
					downHoldTime -= 0.15f;
					SelectDown();
				}
				
				if (upHoldTime > 0.15f * 4f){
					upHoldTime -= 0.15f;
					SelectUp();
				}
			}
		}
		else{
			leftHoldTime = 0;
			rightHoldTime = 0;
			upHoldTime = 0;
			downHoldTime = 0;
		}


		// Immediate step once input has been released long enough. Since moveWait is set back to
		// 3, further steps while held come from the hold timers above.
		if (highlighted && moveWait <= 0){
			if (Input.GetKeyDown("up") || SuperInputMapper.GetAxis(OuyaSDK.KeyEnum.AXIS_LSTICK_Y) < -0.5f || SuperInputMapper.GetButton(OuyaSDK.KeyEnum.BUTTON_DPAD_UP)){
				SelectUp();
			}
			
			if (Input.GetKeyDown("down") || SuperInputMapper.GetAxis(OuyaSDK.KeyEnum.AXIS_LSTICK_Y) > 0.5f || SuperInputMapper.GetButton(OuyaSDK.KeyEnum.BUTTON_DPAD_DOWN)){
				SelectDown();
			}
			
			if (Input.GetKeyDown("right") || SuperInputMapper.GetAxis(OuyaSDK.KeyEnum.AXIS_LSTICK_X) > 0.5f || SuperInputMapper.GetButton(OuyaSDK.KeyEnum.BUTTON_DPAD_RIGHT)){
				SelectRight();
			}
			
			if (Input.GetKeyDown("left") || SuperInputMapper.GetAxis(OuyaSDK.KeyEnum.AXIS_LSTICK_X) < -0.5f || SuperInputMapper.GetButton(OuyaSDK.KeyEnum.BUTTON_DPAD_LEFT)){
				SelectLeft();
			}
		}
		
		if (highlighted && selectWait <= 0){
			if (Input.GetKeyDown("return") || SuperInputMapper.GetButtonDown(OuyaSDK.KeyEnum.BUTTON_O)){
				menuset.ButtonAction(buttonName);
			}
		}
		// The back input fires this item's action even when it is not highlighted.
		if (backButtonActivates && selectWait <= 0){
			if (Input.GetKeyDown("escape") || SuperInputMapper.GetButtonDown(OuyaSDK.KeyEnum.BUTTON_A)){
				menuset.ButtonAction(buttonName);
			}
		}


		if(mouseCollision != null) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			
			if(mouseCollision.Raycast(ray, out hit, 999f)) {
				// Hovering only takes the highlight when the mouse actually moved, so a still
				// cursor cannot steal it from keyboard or pad navigation. Every item's moveWait is
				// reset so held directions do not move it on at once.
				if(mouseMoved) {
					for(int i = 0; i < menuset.menuItems.Count; i++) {
						menuset.menuItems[i].highlighted = false;
						menuset.menuItems[i].moveWait = 3;
					}
					highlighted = true;
				}

				if(Input.GetKeyDown("mouse 0")) {
					// Every item's selectWait goes to 3 so a held click cannot trigger again after
					// the action switches menus.
					for(int i = 0; i < menuset.menuItems.Count; i++) {
						menuset.menuItems[i].selectWait = 3;
					}
					menuset.ButtonAction(buttonName);
				}
			}
		}
	
	}
	
	/// <summary>
	/// The held time passes to the neighbour so the repeat rhythm continues there. With no
	/// neighbour the highlight stays put but moveWait still resets. The other three Select methods
	/// mirror this one.
	/// </summary>
	void SelectLeft(){
		if (leftOption != null){
			leftOption.highlighted = true;
			leftOption.moveWait = 3;
			leftOption.leftHoldTime = leftHoldTime;
			highlighted = false;
		}
		moveWait = 3;
	}
	
	void SelectRight(){
		if (rightOption != null){
			rightOption.highlighted = true;
			rightOption.moveWait = 3;
			rightOption.rightHoldTime = rightHoldTime;
			highlighted = false;
		}
		moveWait = 3;
	}
	
	void SelectUp(){
		if (upOption != null){
			upOption.highlighted = true;
			upOption.moveWait = 3;
			upOption.upHoldTime = upHoldTime;
			highlighted = false;
		}
		moveWait = 3;
	}
	
	void SelectDown(){
		if (downOption != null){
			downOption.highlighted = true;
			downOption.moveWait = 3;
			downOption.downHoldTime = downHoldTime;
			highlighted = false;
		}
		moveWait = 3;
	}

}
