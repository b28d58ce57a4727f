using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Host-side helpers: frames, clicks and reads of the GUI record.
static class Play
{
    public static void Frames(int count, float seconds = 1f / 60f)
    {
        for (int i = 0; i < count; i++) Host.Frame(seconds);
    }

    public static GUI.Drawn Find(string kind, string content) =>
        GUI.drawn.FirstOrDefault(d => d.kind == kind && ((d.text ?? "").Contains(content) || d.image == content));

    public static string Texts() => string.Join("|", GUI.drawn.Select(d => d.text));

    // Holds button 0 on what was drawn for one frame, then lets go.
    public static void Click(GUI.Drawn drawn)
    {
        Host.Press(drawn.rect);
        Host.Frame();
        Input.Release();
    }

    // A single race, played until the countdown has ended; returns the player's bike.
    public static GameObject SingleRace()
    {
        SingleRaceScene.Build();
        Frames(4 * 60 + 1);
        return GameObject.FindGameObjectWithTag("player_bike");
    }
}
