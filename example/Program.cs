// The host: registers the scenes, starts the first one as the player does, and feeds standard input
// to the device, one command a line (wait, tap, drag, key, click, type, network, screen).
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        GameScenes.Register();
        Player.LoadFirstScene("Loading");
        Device.RunScript(Console.In);
        Console.Out.Flush();
    }
}
