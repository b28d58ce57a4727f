using UnityEngine;

/// <summary>
/// The race's shared state: the menus set it, the race scripts and the HUD read and write it.
/// </summary>
public static class GameManager
{
    public static string race_bike_tag = "player_bike";
    public static string ai_bike_tag = "ai_bike";
    public static int knockout_remaining_ais = 4;
    public static string selected_bike = "HayabusaBike";

    public static string raceType;
    public static string raceModesType;
    public static string activeSelectionLevel;
    public static int activeLevelIndex;
    public static float LevelFixedTime;

    public static float currentGameScore;
    public static int RaceScore;
    public static int level_specific_coins_collected;
    public static int level_gold_coins_collected;
    public static int bikesOvertaken;

    public static bool coinPicked;
    public static bool bikeCrashed;
    public static bool gameStopped;

    // The best score saved for that bike, race type and mode, 0 when there is none.
    public static int getPlayerPrefs(string bike, string raceType, string raceModesType)
    {
        return PlayerPrefs.GetInt(bike + raceType + raceModesType, 0);
    }

    public static void setPlayerPrefs(string bike, string raceType, string raceModesType, int score)
    {
        PlayerPrefs.SetInt(bike + raceType + raceModesType, score);
    }
}
