// Stand-in for the OUYA SDK (OuyaSDK), not the SDK itself: the pad's control names, its players and
// the store. There is no OUYA store here: a purchase request is logged and answered unpaid.
using UnityEngine;

public static class OuyaSDK {

	// The names that the game uses for one control of the pad share one value.
	public enum KeyEnum {
		BUTTON_O, BUTTON_U, BUTTON_Y, BUTTON_A,
		BUTTON_L1, BUTTON_R1, BUTTON_L2, BUTTON_R2, BUTTON_L3, BUTTON_R3,
		BUTTON_START, BUTTON_MENU, BUTTON_SYSTEM,
		BUTTON_DPAD_UP, BUTTON_DPAD_DOWN, BUTTON_DPAD_LEFT, BUTTON_DPAD_RIGHT,
		DPAD_UP = BUTTON_DPAD_UP, DPAD_DOWN = BUTTON_DPAD_DOWN, DPAD_LEFT = BUTTON_DPAD_LEFT, DPAD_RIGHT = BUTTON_DPAD_RIGHT,
		AXIS_LSTICK_X, AXIS_LSTICK_Y, AXIS_RS_X, AXIS_RS_Y,
		AXIS_LS_X = AXIS_LSTICK_X, AXIS_LS_Y = AXIS_LSTICK_Y
	}

	public enum OuyaPlayer {
		player1 = 1, player2, player3, player4, player5, player6, player7, player8, player9, player10, player11
	}

	public class Purchasable {
		public string productId;

		public Purchasable (string productId) {
			this.productId = productId;
		}
	}

	public static void requestPurchase (Purchasable purchasable) {
		Debug.Log("OUYA store: purchase of '" + purchasable.productId + "' requested; not paid");
	}
}
