// The start: does the Unity host's part. It builds the scenes, loads the menu and plays typed commands, one a line.
using System;
using UnityEngine;

Engine.Reset(Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt");
Scenes.Register();
Engine.Load("Menu");
for (string line; (line = Console.ReadLine()) != null;) Host.Command(line);
