/*
 * Draws a level-select screen with immediate-mode GUI: a full-screen background, then a group
 * holding a frame, a logo and twenty level buttons in rows of nine. Start loads the textures and
 * styles and computes every layout rectangle once from the screen size. Each button compares its
 * number with the highest unlocked level stored in PlayerPrefs. Unlocked buttons load the scene
 * named by that number; locked ones draw a different style and do nothing when clicked.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelSelection : MonoBehaviour
{
	public Texture2D levelFrame;

	public Texture2D levelslogo;

	public Texture2D backgroundScreen;

	public GUIStyle unlockStyle;

	public GUIStyle locked;

	public Rect backgroundScreenPos;

	public Rect levelslogoPos;

	public Rect levelFramePos;

	public Rect menuPos;

	public virtual void Start()
	{
		levelFrame = (Texture2D)Resources.Load("level_frame");
		levelslogo = (Texture2D)Resources.Load("levels");
		backgroundScreen = (Texture2D)Resources.Load("level-bg");
		unlockStyle.normal.background = (Texture2D)Resources.Load("unlocked");
		unlockStyle.hover.background = (Texture2D)Resources.Load("unlocked-on");
		unlockStyle.active.background = (Texture2D)Resources.Load("unlocked-on");
		locked.normal.background = (Texture2D)Resources.Load("locked");
		backgroundScreenPos = new Rect(0f, 0f, Screen.width, Screen.height);
		// Rectangles drawn inside GUI.BeginGroup(menuPos) are relative to this rectangle's corner,
		// so the frame and logo rectangles below use menuPos sizes, not screen sizes.
		menuPos = new Rect(0.03f * Screen.width, 0.015f * Screen.height, 0.95f * Screen.width, Screen.height);
		levelFramePos = new Rect(0f, 0f, menuPos.width, 0.58f * menuPos.width);
		levelslogoPos = new Rect(0.4f * menuPos.width, 0.92f * menuPos.height, 0.18f * menuPos.width, 0.04f * menuPos.width);
	}

	public virtual void Update()
	{
	}

	public virtual void OnGUI()
	{
		GUI.DrawTexture(backgroundScreenPos, backgroundScreen);
		GUI.BeginGroup(menuPos);
		GUI.DrawTexture(levelFramePos, levelFrame);
		GUI.DrawTexture(levelslogoPos, levelslogo);
		drawLevel(1, 0.06f, 0.1f);
		drawLevel(2, 0.16f, 0.1f);
		drawLevel(3, 0.26f, 0.1f);
		drawLevel(4, 0.36f, 0.1f);
		drawLevel(5, 0.46f, 0.1f);
		drawLevel(6, 0.56f, 0.1f);
		drawLevel(7, 0.66f, 0.1f);
		drawLevel(8, 0.76f, 0.1f);
		drawLevel(9, 0.86f, 0.1f);
		drawLevel(10, 0.06f, 0.23f);
		drawLevel(11, 0.16f, 0.23f);
		drawLevel(12, 0.26f, 0.23f);
		drawLevel(13, 0.36f, 0.23f);
		drawLevel(14, 0.46f, 0.23f);
		drawLevel(15, 0.56f, 0.23f);
		drawLevel(16, 0.66f, 0.23f);
		drawLevel(17, 0.76f, 0.23f);
		drawLevel(18, 0.86f, 0.23f);
		drawLevel(19, 0.06f, 0.36f);
		drawLevel(20, 0.16f, 0.36f);
		GUI.EndGroup();
	}

	public virtual void drawLevel(int level, float x, float y)
	{
		// Height comes from the width, so every button keeps a 10:8 shape. With menuPos.width 950,
		// x 0.06 puts it 57 px in and makes it 95 by 76 px.
		Rect position = new Rect(x * menuPos.width, y * menuPos.height, 0.1f * menuPos.width, 0.08f * menuPos.width);
		bool isLocked;
		// The default of 1 keeps level 1 open when nothing is stored. A stored 5 unlocks levels 1
		// to 5.
		if (PlayerPrefs.GetInt("Level", 1) >= level)
		{
			isLocked = false;
		}
		else
		{
			isLocked = true;
		}
		if (!isLocked)
		{
			if (GUI.Button(position, string.Empty, unlockStyle))
			{
				// The scene name is the bare number, so level 7 loads the scene named "7".
				Application.LoadLevel(string.Empty + level);
			}
		}
		else if (GUI.Button(position, string.Empty, locked))
		{
		}
	}
}
