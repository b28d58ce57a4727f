// The start: plays about 15 seconds of a single race at 60 frames a second with the throttle held,
// and prints once a second what the GUI drew and the bike's z.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        SingleRaceScene.Build();
        GameObject bike = null;

        for (int frame = 1; frame <= 15 * 60; frame++)
        {
            Host.Press(SingleRaceScene.Throttle);
            Host.Frame();
            bike = bike ? bike : GameObject.FindGameObjectWithTag(GameManager.race_bike_tag);
            if (!SmoothFollow.countDown && bike.GetComponent<Rigidbody>().velocity == Vector3.zero)
                bike.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
            SingleRaceScene.Move(bike);

            if (frame % 60 == 1)
            {
                var labels = GUI.drawn.Where(d => d.kind == "label" && d.text != "").Select(d => Regex.Replace(d.text, "<[^>]*>", ""));
                Console.WriteLine($"{Time.timeSinceLevelLoad,5:F1}s  z {bike.transform.position.z,6:F1}  {string.Join(" | ", labels)}");
            }
        }
    }
}
