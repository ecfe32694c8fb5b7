/*
 * Animates a menu element from menuItem.highlighted. It can show the renderer only while the item
 * is highlighted, ease the scale toward scaler, and ease the position toward the start position
 * plus offset. When not highlighted, it returns to the scale and position captured in Start.
 */
using UnityEngine;

public class OUYAMenuHighlight : MonoBehaviour {

	public OUYAMenuItem menuItem;
	public bool hideWhenNotHighlighted=false;
	
	public Vector3 scaler = Vector3.zero;
	Vector3 startScale = Vector3.one;
	public float scaleChangeRate = 5.0f;
	
	public Vector3 offset = Vector3.zero;
	Vector3 startPos = Vector3.one;
	public float posChangeRate = 5.0f;
	
	
	// Use this for initialization
	void Start () {
	
		startScale = transform.localScale;
		startPos = transform.localPosition;
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if (hideWhenNotHighlighted)
		{
			if (menuItem.highlighted)
			{
				renderer.enabled=true;
			}else
			{
				renderer.enabled=false;
			}
		}
		
		// A zero scaler turns scaling off, since easing toward zero would shrink the object away.
		if (scaler!=Vector3.zero)
		{
			if (menuItem.highlighted)
			{
				transform.localScale = Vector3.Lerp(transform.localScale, scaler, Time.deltaTime * scaleChangeRate);
			}else
			{
				transform.localScale = Vector3.Lerp(transform.localScale, startScale, Time.deltaTime * scaleChangeRate);
			}
	
		}
		
		if (offset!=Vector3.zero)
		{
			if (menuItem.highlighted)
			{
				// Each frame closes Time.deltaTime * posChangeRate of the gap: at 60 fps and rate
				// 5, about 8%.
				transform.localPosition = Vector3.Lerp(transform.localPosition, startPos + offset, Time.deltaTime * posChangeRate);
			}else
			{
				transform.localPosition = Vector3.Lerp(transform.localPosition, startPos, Time.deltaTime * posChangeRate);
			}
		}
	
	}
}
