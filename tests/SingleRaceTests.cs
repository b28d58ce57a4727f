using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SingleRaceTests
{
    [Fact]
    public void CountdownShowsFourToGoThenFollowsThePlayer()
    {
        SingleRaceScene.Build();
        var shown = new List<string>();
        for (int second = 0; second < 5; second++)
        {
            Play.Frames(30);
            shown.Add(Play.Find("label", "")?.text);
            Play.Frames(30);
        }
        Assert.Equal(new[] { "4", "3", "2", "1", "GO" }, shown);
        Assert.False(SmoothFollow.countDown);
    }
}
