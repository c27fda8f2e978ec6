// Stands in for the Unity scenes: builds each level from the game's classes. The tests use it too.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Levels
{
	/// <summary>
	/// Playing builds one item prefab per tag in this order, so objects[0] is the ACC prefab;
	/// Program and the tests count live items by these same tags.
	/// </summary>
	public static readonly string[] itemTags = { "ACC", "DEC", "ItemLonger", "ItemShorter", "BallBoom", "Exchange" };

	public static void Register ()
	{
		// The engine runs a builder at the end of the first frame that finishes after LoadLevel,
		// just after emptying the scene, so a builder only has to add objects.
		Engine.levels ["title"] = Title;
		Engine.levels ["tutorial"] = Tutorial;
		Engine.levels ["playing"] = Playing;
		Engine.levels ["credits"] = () => { };
	}

	static GameObject Make (string name, string tag, Vector3 position, Vector3 scale, params Type[] components)
	{
		// Constructing the GameObject already adds it to Engine.scene, so each object made here is
		// live from the next frame on.
		GameObject made = new GameObject (name) { tag = tag };
		made.transform.position = position;
		made.transform.localScale = scale;
		foreach (Type component in components)
			made.AddComponent (component);
		return made;
	}

	static GameObject Make (string name, params Type[] components)
	{
		return Make (name, "Untagged", new Vector3 (), new Vector3 (1, 1, 1), components);
	}

	static void Title ()
	{
		TitleController title = Make ("Title", typeof(AudioSource), typeof(TitleController)).GetComponent<TitleController> ();
		title.bgm = Make ("BGM", typeof(AudioSource));
		title.creditsSound = Make ("CreditsSound", typeof(AudioSource)).GetComponent<AudioSource> ();
		title.startText = StartText ();
		title.screenFader = ScreenFader ();
	}

	static Text StartText () { return Make ("StartText", typeof(Text), typeof(Animator)).GetComponent<Text> (); }
	static Image ScreenFader () { return Make ("ScreenFader", typeof(Image), typeof(Animator)).GetComponent<Image> (); }

	static void Tutorial ()
	{
		TutorialController tutorial = Make ("Tutorial", typeof(AudioSource), typeof(TutorialController)).GetComponent<TutorialController> ();
		tutorial.startText = StartText ();
		tutorial.screenFader = ScreenFader ();
	}

	// a field of x in [-8, 8] between walls at z = -5 and 5, each paddle behind its brick group
	static void Playing ()
	{
		GameObject game = Make ("GameController", typeof(GameController));
		// One entry per player; GameController.LoseHealth ends the match when either entry drops
		// to zero.
		game.GetComponent<GameController> ().health = new[] { 3, 3 };
		GameObject itemUI = Make ("ItemUI", typeof(Text), typeof(ItemUIController));
		GameObject reverbZone = Make ("ReverbZone", typeof(AudioSource), typeof(AudioSpeed));
		for (int side = -1; side <= 1; side += 2)
			Make ("Wall", "Wall", new Vector3 (0, 1, 5 * side), new Vector3 (18, 1, 1), typeof(Collider), typeof(AudioSource));
		for (int index = 0; index < 2; index++) {
			// Index 0 is the left side at x = -7 and becomes playerIndex 0, the W/S paddle.
			float x = index == 0 ? -7 : 7;
			string side = index == 0 ? "Left" : "Right";
			Make ("Player" + side, "Player", new Vector3 (x, 1, 0), new Vector3 (0.5f, 1, 2), typeof(PlayerMovement), typeof(PlayerProperty),
				typeof(Rigidbody), typeof(Collider), typeof(AudioSource)).GetComponent<PlayerMovement> ().playerIndex = index;
			// The group sits at 0.8 × x = ±5.6 and holds its four bricks at z = -3, -1, 1 and 3 as
			// transform children, so turning it with RotateAround carries them along.
			GameObject group = Make ("BrickGroup" + side, "BrickGroup" + side, new Vector3 (x * 0.8f, 1, 0), new Vector3 (1, 1, 1));
			for (int z = -3; z <= 3; z += 2)
				Make ("Brick", "Brick", new Vector3 (x * 0.8f, 1, z), new Vector3 (0.5f, 1, 1.5f), typeof(BrickClear), typeof(Rigidbody),
					typeof(Collider)).transform.parent = group.transform;
		}
		BallMovement ball = Make ("Ball", "Ball", new Vector3 (0, 1, 0), new Vector3 (1, 1, 1), typeof(Rigidbody), typeof(Collider),
			typeof(BallMovement)).GetComponent<BallMovement> ();
		ball.gameController = game;
		ball.ItemUI = itemUI;
		ball.ReverbZone = reverbZone;
		ItemManager items = Make ("ItemManager", typeof(ItemManager)).GetComponent<ItemManager> ();
		items.gameController = game;
		items.objects = itemTags.Select (tag => Make (tag, tag, new Vector3 (), new Vector3 (1, 1, 1), typeof(Collider),
			typeof(AudioSource), typeof(Renderer), typeof(FadeOut))).ToArray ();
		// The prefabs leave the scene, so they get no frames, collisions or tag matches; copies
		// made with Instantiate join the scene.
		foreach (GameObject prefab in items.objects)
			Engine.scene.Remove (prefab);
	}
}
