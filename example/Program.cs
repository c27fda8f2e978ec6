// Stands in for the Unity player: loads the title, presses the keys given 4 s apart, lets a match end, prints each second.
using System;
using System.Linq;
using UnityEngine;

// Last level name printed; a line goes out only when Application.loadedLevelName differs from it.
string level = null;
Levels.Register ();
Application.LoadLevel ("title");
Play (1);
foreach (string key in args) {
	// A pressed key reads as released (GetKeyUp) in the next frame only; it is never held.
	Engine.Press (key);
	Play (4);
}
// Runs until 600 s of game time, or until no GameController exists or its match is over; ?. with
// == true counts a missing controller as over.
while (Engine.time < 600 && GameObject.Find ("GameController")?.GetComponent<GameController> ().isPlaying == true)
	Play (1);

void Play (int seconds)
{
	for (int second = 0; second < seconds; second++) {
		Engine.Run (1);
		if (Application.loadedLevelName != level)
			Console.WriteLine ("Level loaded: " + (level = Application.loadedLevelName));
		if (Engine.quit) {
			Console.WriteLine ("Quit");
			Environment.Exit (0);
		}
		GameObject controller = GameObject.Find ("GameController");
		if (controller != null)
			Console.WriteLine ("{0:0}s health {1} balls {2} bricks {3} items {4} ItemUI \"{5}\"", Engine.time,
				string.Join ("/", controller.GetComponent<GameController> ().health), GameObject.FindGameObjectsWithTag ("Ball").Length,
				GameObject.FindGameObjectsWithTag ("Brick").Length, Levels.itemTags.Sum (tag => GameObject.FindGameObjectsWithTag (tag).Length),
				GameObject.Find ("ItemUI").GetComponent<UnityEngine.UI.Text> ().text);
	}
}
