// The start: plays the engine's part. It loads the main menu and starts a city part from it, or
// opens the second map, then snipes the mission's targets until its outcome shows.
// Usage: dotnet run --project example -- [map 1 or 2] [part]
using System;
using UnityEngine;
using static Scenes;

int map = args.Length > 0 ? int.Parse (args[0]) : 1;
int part = args.Length > 1 ? int.Parse (args[1]) : 1;
Scenes.Register ();
if (map == 2) {
	Scenes.Map2Part = part;
	Engine.Load (2);
	Play (0.1f);
} else {
	Engine.Load (0);
	MainMenuController menu = GameObject.Find ("MainMenu").GetComponent<MainMenuController> ();
	Play (16);
	menu.Play ();
	Play (2);
	menu.levelsPanel.GetComponent<SetLevelImage> ().SetImage (part);
	Play (0.1f);
	menu.StartLevel ();
	Play (3);
}

GameManager gm = GameObject.Find ("GameManager").GetComponent<GameManager> ();
UIController ui = gm.UIController.GetComponent<UIController> ();
Play (gm.objectiveText.GetComponent<AutoType> ().story.Length * 0.05f);
for (int i = 1, targets = gm.EnemiesLeft; i <= targets; i++) {
	Debug.Log ("Sniping Enemy" + i);
	Snipe ("Enemy" + i);
	Play (1);
}
for (float t = 0; t < 180 && !ui.LevelCompletePanel.activeSelf && !ui.LevelFailedPanel.activeSelf; t += 0.5f)
	Play (0.5f);
Console.WriteLine ("Outcome: " + (ui.LevelCompletePanel.activeSelf ? "mission complete" : ui.LevelFailedPanel.activeSelf ? "mission failed" : "no outcome")
	+ "; EnemiesLeft " + gm.EnemiesLeft + "; clock " + ui.ClockText.text);

