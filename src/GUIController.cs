using UnityEngine;

/// <summary>
/// Stops the race while race_status is "Paused" or "LevelFailed", both set by PlayerBike_Script.
/// Resume carries on; a failed race shows its score, keeps the best one and leaves to "MainMenu".
/// </summary>
public class GUIController : MonoBehaviour
{
    public static string race_status;

    public virtual void Start()
    {
        // The static outlives a scene, so each race starts running.
        race_status = "Running";
        Time.timeScale = 1.0f;
    }

    public virtual void Update()
    {
        if (race_status == "Paused" || race_status == "LevelFailed")
            Time.timeScale = 0f;

        if (race_status == "LevelFailed")
        {
            int score = (int)PlayerBike_Script.RaceScore;

            if (score > GameManager.getPlayerPrefs(GameManager.selected_bike, GameManager.raceType, GameManager.raceModesType))
                GameManager.setPlayerPrefs(GameManager.selected_bike, GameManager.raceType, GameManager.raceModesType, score);
        }
    }

    public virtual void OnGUI()
    {
        float w = Screen.width;
        float h = Screen.height;

        if (race_status == "Paused")
        {
            if (GUI.Button(new Rect(0.4f * w, 0.45f * h, 0.2f * w, 0.1f * h), "Resume"))
            {
                race_status = "Running";
                Time.timeScale = 1.0f;
            }
        }
        else if (race_status == "LevelFailed")
        {
            GUI.Label(new Rect(0.3f * w, 0.3f * h, 0.4f * w, 0.15f * h), "<size=36>Level Failed</size>\n<size=24>Score: " + PlayerBike_Script.RaceScore + "</size>");

            if (GUI.Button(new Rect(0.4f * w, 0.55f * h, 0.2f * w, 0.1f * h), "Main Menu"))
                Application.LoadLevel("MainMenu");
        }
    }
}
