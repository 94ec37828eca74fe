using System;
using System.IO;
using UnityEngine;

// Plays the game in the terminal: an optional first argument seeds the deals; progress is kept in a
// file outside the repository, as PlayerPrefs keeps it on a device.
PlayerPrefs.UseFile(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "onet", "prefs.txt"));
Game.Start(args.Length > 0 && int.TryParse(args[0], out int seed) ? seed : null);
Console.WriteLine(Game.Screen());
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
    Console.WriteLine(Game.Run(line));
