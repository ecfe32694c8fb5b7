/*
 * Builds and scrolls a horizontal level-select strip. On the first active frame after being
 * hidden, it reloads each level's data, names each button for its scene, and picks textures by
 * completion. It also highlights the first unfinished level. After that, every frame it slides the
 * strip so the highlighted item moves to the centre.
 */
using UnityEngine;

public class OUYAMenuScroller : MonoBehaviour {

	public OUYAMenuSet menuSet;
	public OUYAMenuItem[] menuItems;
	public LevelInfoScriptThing[] levels;
	public Renderer[] levelSelectIcons;
	public Texture2D demoIcon;
	float targetoffset = 0;
	bool setActiveLastFrame = false;
	bool firstOpen;

	void Start(){

	}

	void Update () {
		if (!menuSet.activeMenu){
			setActiveLastFrame = false;
			return;
		}

		// The levels, menuItems and levelSelectIcons arrays are indexed together, so they must
		// line up entry for entry.
		if (!setActiveLastFrame){
			for (int i = 0; i < levels.Length; i ++){
				levels[i].LoadLevelData();
				menuItems[i].buttonName = "LOADLEVEL_" + levels[i].sceneName;

				// In demo mode entries from index 13 on become "BUY" buttons that open the
				// purchase menu.
				if (i >= 13 && TimeScript.demo){
					menuItems[i].buttonName = "BUY";
				}
			}

			for (int i = 0; i < levelSelectIcons.Length; i ++){

				if (i < 13 || !TimeScript.demo){
					if (levels[i].completed){
						levelSelectIcons[i].material.mainTexture = levels[i].icon;
					}
					else{
						levelSelectIcons[i].material.mainTexture = levels[i].iconDim;
					}
				}
				else{
					levelSelectIcons[i].material.mainTexture = demoIcon;
				}
			}

			int firstUnfinished = 0;
			bool setFirst = false;
			for (int i = 0; i < menuItems.Length; i ++){
				if (!levels[i].completed && !setFirst){
					setFirst = true;
					firstUnfinished = i;
				}
			}

			// With every level completed, the last item is highlighted.
			if (!setFirst){
				firstUnfinished = menuItems.Length - 1;
			}

			for (int i = 0; i < menuItems.Length; i ++){
				if (i == firstUnfinished){
					menuItems[i].highlighted = true;
				}
				else{
					menuItems[i].highlighted = false;
				}
			}
		}

		setActiveLastFrame = true;
		firstOpen = false;
		for (int i = 0; i < menuItems.Length; i ++){
			if (menuItems[i].highlighted){
				// If no item is highlighted, the previous target is kept.
				targetoffset = -menuItems[i].transform.localPosition.x;
			}
		}

		Vector3 trPos = transform.localPosition;
		trPos.x = targetoffset;
		// Moves a fraction of the remaining distance each frame, Time.deltaTime × 7, so the strip
		// eases in.
		transform.localPosition = Vector3.Lerp(transform.localPosition, trPos, Time.deltaTime * 7);
	}
}
