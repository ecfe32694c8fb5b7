/*
 * Holds one recorded sample of the player: time, pose, animation state and the platform it was
 * relative to. Interpolate blends toward the next sample, and SameAsOther and HasMoved compare
 * samples field by field.
 */
using UnityEngine;

public class PlayerMoment {
	public float time;
	public Vector3 position;
	public Vector3 lookDirection;
	public bool coveredEyes;
	public float animationTime;
	public string animation;
	public GameObject parentObj;

	/// <summary>
	/// Only coveredEyes and parentObj are compared, and HasMoved covers position and facing.
	/// </summary>
	public bool SameAsOther(PlayerMoment otherMoment){
		bool same = true;

		if (coveredEyes != otherMoment.coveredEyes){
			same = false;
		}
		if (parentObj != otherMoment.parentObj){
			same = false;
		}

		return same;
	}

	public bool HasMoved(PlayerMoment otherMoment){
		bool moved = false;

		if (position != otherMoment.position){
			moved = true;
		}
		if (lookDirection != otherMoment.lookDirection){
			moved = true;
		}

		return moved;
	}

	public PlayerMoment Interpolate(PlayerMoment nextMoment, float interTime){
		PlayerMoment toReturn = new PlayerMoment();

		Vector3 newNextPos = nextMoment.position;

		// When the parents differ, the next position is moved into world space and then into this
		// sample's parent space, so the blend happens in a single frame of reference.
		if (nextMoment.parentObj != parentObj){
			if (nextMoment.parentObj != null){
				newNextPos = nextMoment.parentObj.transform.TransformPoint(nextMoment.position);
			}

			if (parentObj != null){
				newNextPos = parentObj.transform.InverseTransformPoint(newNextPos);
			}
		}

		interTime -= time;
		// The blend fraction is (interTime − time) / (next.time − time), which needs the next time
		// to differ from this one. For example, times 2 and 4 at 3 give 0.5.
		float interScale = 1f / (nextMoment.time - time);
		interScale *= interTime;

		toReturn.position = Vector3.Lerp(position, newNextPos, interScale);
		toReturn.lookDirection = Vector3.Lerp(lookDirection, nextMoment.lookDirection, interScale);
		toReturn.coveredEyes = coveredEyes;
		float toanimtime = animationTime - (animationTime - nextMoment.animationTime) * interScale;
		// When the clip changes, playback time advances by the elapsed seconds instead of blending
		// toward the next clip's time.
		if (animation != nextMoment.animation)
			toanimtime = animationTime + interTime;
		toReturn.animationTime = toanimtime;
		toReturn.animation = animation;
		toReturn.parentObj = parentObj;
		return toReturn;
	}
}
