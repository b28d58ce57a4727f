/*
 * Shows a two-page level picker. OnGUI draws the frame and logo, then MapMenu draws two page
 * buttons, the tiles for the current Page (levels 1–12 or 13–20) and a back button to MainMenu.
 * createLevelItem draws each tile with its number and zero to three lit stars, based on that
 * level's score in PlayerPrefs. Clicking an unlocked tile sets GameManager.activeLevelIndex and
 * loads the GamePlay scene. Start fills every style, texture and frame rectangle, and w and h hold
 * the screen size that tiles and the back button are placed by.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class LevelsMenuScript : MonoBehaviour
{
	public GUISkin newSkin;

	public Texture2D MenuBackgroundTexture;

	public Rect levelFramePos;

	public Rect menuPos;

	public Texture2D levelslogo;

	public Rect levelslogoPos;

	public Texture2D levelFrame;

	public GUITexture gui_Texture;

	private float w;

	private float h;

	public GUIStyle buttonStyle;

	public GUIStyle backButtonStyle;

	public GUIStyle backgroundTexture;

	public Texture StarTexture;

	public Texture StarActiveTexture;

	public Texture LevelLockedTexture;

	public Texture LoadingLevelTexture;

	private AsyncOperation asyncOperation;

	private bool isLoadingLevel;

	public int Page;

	public GUIStyle NextStyle;

	public GUIStyle BackStyle;

	public GUIStyle labels;

	/// <summary>
	/// Start sets w and h again after setting landscape orientation.
	/// </summary>
	public LevelsMenuScript()
	{
		w = Screen.width;
		h = Screen.height;
		Page = 1;
	}

	public virtual void Start()
	{
		NextStyle.normal.background = (Texture2D)Resources.Load("b-off");
		NextStyle.hover.background = (Texture2D)Resources.Load("b-on");
		NextStyle.active.background = (Texture2D)Resources.Load("b-on");
		BackStyle.normal.background = (Texture2D)Resources.Load("n-off");
		BackStyle.hover.background = (Texture2D)Resources.Load("n-on");
		BackStyle.active.background = (Texture2D)Resources.Load("n-on");
		backButtonStyle.normal.background = (Texture2D)Resources.Load("back-off");
		backButtonStyle.hover.background = (Texture2D)Resources.Load("back-on");
		backButtonStyle.active.background = (Texture2D)Resources.Load("back-on");
		backgroundTexture.normal.background = (Texture2D)Resources.Load("unlocked-off");
		backgroundTexture.hover.background = (Texture2D)Resources.Load("unlocked-on");
		backgroundTexture.active.background = (Texture2D)Resources.Load("unlocked-on");
		LoadingLevelTexture = (Texture)Resources.Load("loading");
		LevelLockedTexture = (Texture)Resources.Load("locked");
		levelFrame = (Texture2D)Resources.Load("level_frame");
		levelslogo = (Texture2D)Resources.Load("levels");
		StarTexture = (Texture)Resources.Load("off-stars");
		StarActiveTexture = (Texture)Resources.Load("on-stars");
		labels.normal.textColor = Color.yellow;
		// Integer division of the shorter screen side: on 1280 by 720 this gives 720 / 15 = 48.
		labels.fontSize = GetFontSize(15);
		labels.alignment = TextAnchor.MiddleCenter;
		labels.font = (Font)Resources.Load("28 Days Later_0");
		menuPos = new Rect(0.03f * Screen.width, 0.015f * Screen.height, 0.95f * Screen.width, Screen.height);
		levelFramePos = new Rect(0f, 0.05f * menuPos.height, menuPos.width, 0.54f * menuPos.width);
		levelslogoPos = new Rect(0.4f * menuPos.width, 0.92f * menuPos.height, 0.18f * menuPos.width, 0.04f * menuPos.width);
		Screen.orientation = ScreenOrientation.Landscape;
		w = Screen.width;
		h = Screen.height;
	}

	public virtual void MapMenu()
	{
		gui_Texture.pixelInset = new Rect(0f, 0f, Screen.width, Screen.height);
		// NextStyle's button selects page 1 and BackStyle's selects page 2. Page persists across
		// GUI passes, so the choice holds until the other button is clicked.
		if (GUI.Button(new Rect(0.077f * Screen.width, 0.78f * Screen.height, 0.08f * Screen.width, 0.08f * Screen.width), string.Empty, NextStyle))
		{
			Page = 1;
		}
		if (GUI.Button(new Rect(0.87f * Screen.width, 0.78f * Screen.height, 0.08f * Screen.width, 0.08f * Screen.width), string.Empty, BackStyle))
		{
			Page = 2;
		}
		if (Page == 1)
		{
			createLevelItem(1, 0.13f, 0.17f);
			createLevelItem(2, 0.33f, 0.17f);
			createLevelItem(3, 0.53f, 0.17f);
			createLevelItem(4, 0.73f, 0.17f);
			createLevelItem(5, 0.13f, 0.38f);
			createLevelItem(6, 0.33f, 0.38f);
			createLevelItem(7, 0.53f, 0.38f);
			createLevelItem(8, 0.73f, 0.38f);
			createLevelItem(9, 0.13f, 0.59f);
			createLevelItem(10, 0.33f, 0.59f);
			createLevelItem(11, 0.53f, 0.59f);
			createLevelItem(12, 0.73f, 0.59f);
		}
		else if (Page == 2)
		{
			createLevelItem(13, 0.13f, 0.17f);
			createLevelItem(14, 0.33f, 0.17f);
			createLevelItem(15, 0.53f, 0.17f);
			createLevelItem(16, 0.73f, 0.17f);
			createLevelItem(17, 0.13f, 0.38f);
			createLevelItem(18, 0.33f, 0.38f);
			createLevelItem(19, 0.53f, 0.38f);
			createLevelItem(20, 0.73f, 0.38f);
		}
		// This uses the cached w and h, while the page buttons above read Screen directly.
		if (GUI.Button(new Rect(0.015f * w, 0.015f * h, 0.3f * w, 0.07f * h), string.Empty, backButtonStyle))
		{
			Application.LoadLevel("MainMenu");
		}
	}

	public virtual void createLevelItem(int level, float x, float y)
	{
		// GetInt without a default gives 0 for a level never scored, so such a tile shows no lit
		// stars.
		int levelScore = PlayerPrefs.GetInt("Level" + level);
		// The group is 0.17w wide but the button inside is 0.16w, leaving a small gap between
		// tiles.
		LTRect itemRect = new LTRect(x * w, y * h, 0.17f * w, 0.2f * h);
		GUI.BeginGroup(itemRect.rect);
		Rect position = new Rect(0f, 0f, 0.16f * w, 0.2f * h);
		int itemWidth = (int)position.width;
		int itemHeight = (int)position.height;
		// GUI.Button is evaluated first, so the tile is drawn and reacts to clicks even when
		// locked. The unlock test only blocks loading: with "Level" stored as 3, level 4 does
		// nothing.
		if (GUI.Button(position, string.Empty, backgroundTexture) && PlayerPrefs.GetInt("Level", 1) >= level)
		{
			isLoadingLevel = true;
			print(level);
			// The index is zero-based: level 7 stores 6. The race scene's camera script activates
			// that entry of its Levels array.
			GameManager.activeLevelIndex = level - 1;
			Application.LoadLevel("GamePlay");
		}
		// The label is 0.4 of the tile wide and starts at 0.5 − 0.2 = 0.3 of the width, so the
		// number is centred horizontally.
		GUI.Label(new Rect(itemWidth * 0.5f - 0.4f * itemWidth * 0.5f, itemHeight * 0.45f, 0.4f * itemWidth, 0.4f * itemHeight), string.Empty + level, labels);
		// Lit stars by score: 50 or more gives three, 30–49 two, 10–29 one, below 10 none. A score
		// of 35 lights the left and middle stars.
		if (levelScore >= 50)
		{
			GUI.DrawTexture(new Rect(0.07f * itemWidth, 0.19f * itemHeight, 0.3f * itemWidth, 0.3f * itemHeight), StarActiveTexture);
			GUI.DrawTexture(new Rect(0.37f * itemWidth, 0.23f * itemHeight, 0.3f * itemWidth, 0.3f * itemHeight), StarActiveTexture);
			GUI.DrawTexture(new Rect(0.65f * itemWidth, 0.19f * itemHeight, 0.3f * itemWidth, 0.3f * itemHeight), StarActiveTexture);
		}
		if (levelScore >= 30 && levelScore < 50)
		{
			GUI.DrawTexture(new Rect(0.07f * itemWidth, 0.19f * itemHeight, 0.3f * itemWidth, 0.3f * itemHeight), StarActiveTexture);
			GUI.DrawTexture(new Rect(0.37f * itemWidth, 0.23f * itemHeight, 0.3f * itemWidth, 0.3f * itemHeight), StarActiveTexture);
			GUI.DrawTexture(new Rect(0.65f * itemWidth, 0.19f * itemHeight, 0.3f * itemWidth, 0.3f * itemHeight), StarTexture);
		}
		if (levelScore >= 10 && levelScore < 30)
		{
			GUI.DrawTexture(new Rect(0.07f * itemWidth, 0.19f * itemHeight, 0.3f * itemWidth, 0.3f * itemHeight), StarActiveTexture);
			GUI.DrawTexture(new Rect(0.37f * itemWidth, 0.23f * itemHeight, 0.3f * itemWidth, 0.3f * itemHeight), StarTexture);
			GUI.DrawTexture(new Rect(0.65f * itemWidth, 0.19f * itemHeight, 0.3f * itemWidth, 0.3f * itemHeight), StarTexture);
		}
		if (levelScore < 10)
		{
			GUI.DrawTexture(new Rect(0.07f * itemWidth, 0.19f * itemHeight, 0.3f * itemWidth, 0.3f * itemHeight), StarTexture);
			GUI.DrawTexture(new Rect(0.37f * itemWidth, 0.23f * itemHeight, 0.3f * itemWidth, 0.3f * itemHeight), StarTexture);
			GUI.DrawTexture(new Rect(0.65f * itemWidth, 0.19f * itemHeight, 0.3f * itemWidth, 0.3f * itemHeight), StarTexture);
		}
		GUI.EndGroup();
	}

	/// <summary>
	/// Each loop waits one frame and then passes the load's progress to the "_Progress" material
	/// value on the object named ProgressBar. A scene without that object fails at the lookup.
	/// </summary>
	public virtual IEnumerator startLevel(int level)
	{
		asyncOperation = Application.LoadLevelAsync(level);
		while (!asyncOperation.isDone)
		{
			yield return null;
			GameObject progressBar = GameObject.Find("ProgressBar");
			progressBar.renderer.material.SetFloat("_Progress", asyncOperation.progress);
		}
	}

	public virtual void OnGUI()
	{
		GUI.BeginGroup(menuPos);
		GUI.DrawTexture(levelFramePos, levelFrame);
		GUI.DrawTexture(levelslogoPos, levelslogo);
		GUI.EndGroup();
		// The skin is set after the frame group is drawn, so it affects MapMenu's buttons and
		// labels.
		GUI.skin = newSkin;
		// isLoadingLevel is only set by a tile click, after which this draws the loading image in
		// the lower right.
		if (isLoadingLevel)
		{
			GUI.DrawTexture(new Rect(0.62f * w, 0.9f * h, 0.3f * w, 0.1f * h), LoadingLevelTexture);
		}
		MapMenu();
	}

	public virtual int GetFontSize(int Ratio)
	{
		return Mathf.Min(Screen.width, Screen.height) / Ratio;
	}
}
