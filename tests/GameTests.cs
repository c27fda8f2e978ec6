/*
 * Runs the game's scripts on Engine: each test builds a level through Levels, advances whole 0.02
 * s frames with Engine.Run and checks objects found by name or tag. Scene, keys, time and the quit
 * flag are Engine statics shared across tests, which therefore run one at a time; loading a level
 * empties the scene but leaves time and quit. Times below count from the frame that builds the
 * level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Run(0.1f) is five frames: the first ends by building the level and the second starts its
	/// scripts, leaving four frames of play; gives null where the level has no ball.
	/// </summary>
	static GameObject Load (string level)
	{
		Levels.Register ();
		Engine.held.Clear ();
		Application.LoadLevel (level);
		Engine.Run (0.1f);
		return GameObject.Find ("Ball");
	}

	static GameObject Find (string name) { return GameObject.Find (name); }

	static T Find<T> (string name) where T : Component { return GameObject.Find (name).GetComponent<T> (); }

	/// <summary>
	/// Passes only if the level changes within 0.1 s of seconds: with 3, the old level must still
	/// stand at 2.9 s and the new one by 3.1 s.
	/// </summary>
	static void LoadsAfter (float seconds, string level)
	{
		string before = Application.loadedLevelName;
		Engine.Run (seconds - 0.1f);
		Assert.Equal (before, Application.loadedLevelName);
		Engine.Run (0.2f);
		Assert.Equal (level, Application.loadedLevelName);
	}

	// the match without item spawns, run a number of seconds; returns the ball
	static GameObject Playing (float seconds)
	{
		Load ("playing");
		// Destroy takes effect at the end of the next frame, so with seconds = 0 ItemManager can
		// still be found for its prefabs; when it goes, the engine drops its coroutines too.
		Object.Destroy (Find ("ItemManager"));
		Engine.Run (seconds);
		return Find ("Ball");
	}

	// puts the ball at a place and lets it hit what is there for two frames; returns its velocity before
	static Vector3 Hit (GameObject ball, float x, float z)
	{
		Vector3 before = ball.rigidbody.velocity;
		ball.transform.position = new Vector3 (x, 1, z);
		Engine.Run (0.04f);
		return before;
	}

	static GameObject[] Items ()
	{
		return Levels.itemTags.SelectMany (GameObject.FindGameObjectsWithTag).ToArray ();
	}

	[Fact]
	public void TitleSpaceFadesIntoTheTutorial ()
	{
		Load ("title");
		TitleController title = Find<TitleController> ("Title");
		Engine.Press ("x");
		Engine.Run (4);
		Assert.False (title.audio.isPlaying);
		Engine.Press ("space");
		LoadsAfter (3, "tutorial");
		Assert.True (title.audio.isPlaying);
		Assert.Equal (0, title.bgm.GetComponent<AudioSource> ().volume);
		Assert.True (title.startText.GetComponent<Animator> ().GetBool ("isFading"));
		Assert.True (title.screenFader.GetComponent<Animator> ().GetBool ("isFadingOut"));
	}

	[Fact]
	public void TitleCGoesToTheCreditsAndEscapeQuits ()
	{
		Load ("title");
		AudioSource creditsSound = Find<TitleController> ("Title").creditsSound;
		Engine.Press ("c");
		LoadsAfter (2, "credits");
		Assert.True (creditsSound.isPlaying);
		Load ("title");
		// quit is static and no load resets it, so it is cleared before escape must set it.
		Engine.quit = false;
		Engine.Press ("escape");
		Engine.Run (0.1f);
		Assert.True (Engine.quit);
	}

	[Fact]
	public void TutorialSpaceStartsTheMatch ()
	{
		Load ("tutorial");
		Engine.Press ("space");
		LoadsAfter (3, "playing");
	}

	[Fact]
	public void BallServesAfterThreeSecondsAndTheNextServeGoesTheOtherWay ()
	{
		// With Load's 0.1 s this is about 2.9 s after the build: the ball must still wait at the
		// centre, and within 0.2 s more be served at x speed 6.
		GameObject ball = Playing (2.8f);
		Assert.Equal (new Vector3 (0, 1, 0), ball.transform.position);
		Engine.Run (0.2f);
		Assert.Equal (6, ball.rigidbody.velocity.x);
		ball.transform.position = new Vector3 (8.5f, 1, 0);
		Engine.Run (3.1f);
		Assert.Equal (-6, Find ("Ball").rigidbody.velocity.x);
	}

	[Fact]
	public void WallsPaddlesAndBricksTurnTheBall ()
	{
		GameObject ball = Playing (3);
		// Half size 0.5 puts the ball at z 3.7 to 4.7, into the wall at z 4.5 to 5.5, so the test
		// expects z to flip and a wall's sound to play.
		Vector3 before = Hit (ball, 0, 4.2f);
		Assert.Equal (-before.z, ball.rigidbody.velocity.z);
		Assert.Contains (GameObject.FindGameObjectsWithTag ("Wall"), wall => wall.GetComponent<AudioSource> ().isPlaying);
		before = Hit (ball, 6.4f, 0);
		Assert.Equal (-before.x, ball.rigidbody.velocity.x);
		Assert.True (Find<AudioSource> ("PlayerRight").isPlaying);
		// At (5, 1) it reaches the right brick at x = 5.6, z = 1 (x 5.35 to 5.85): x must flip and
		// that brick go, leaving 7 of 8.
		before = Hit (ball, 5, 1);
		Assert.Equal (-before.x, ball.rigidbody.velocity.x);
		Assert.Equal (7, GameObject.FindGameObjectsWithTag ("Brick").Length);
		before = Hit (ball, 7, 1.3f);
		Assert.Equal (before.x, ball.rigidbody.velocity.x);
		Assert.Equal (-before.z, ball.rigidbody.velocity.z);
	}

	[Fact]
	public void KeysMoveThePaddlesAndAMovingPaddleSpinsTheBall ()
	{
		GameObject ball = Playing (3);
		foreach (var (key, paddle, speed) in new[] { ("w", "PlayerLeft", 10), ("s", "PlayerLeft", -10), ("down", "PlayerRight", -10), ("up", "PlayerRight", 10) }) {
			Engine.held.Clear ();
			Engine.held.Add (key);
			Engine.Run (0.04f);
			Assert.Equal (speed, Find (paddle).rigidbody.velocity.z);
		}
		// up is still held from the loop's last pass, so the right paddle moves at +10 in z as the
		// ball meets it; the ball's z speed must come out 1 higher.
		Vector3 before = Hit (ball, 6.4f, Find ("PlayerRight").transform.position.z);
		Assert.Equal (before.z + 1, ball.rigidbody.velocity.z, 3);
	}

	[Fact]
	public void MissedBallsCostHealthAndAreServedAgainUnlessATwinIsLeftUntilTheMatchEnds ()
	{
		GameObject ball = Load ("playing");
		GameController game = Find<GameController> ("GameController");
		ball.transform.position = new Vector3 (8.5f, 1, 0);
		Engine.Run (0.1f);
		Assert.Equal (new[] { 3, 2 }, game.health);
		ball = Find ("Ball");
		Assert.Equal (new Vector3 (0, 1, 0), ball.transform.position);
		// The clone is tagged Ball too; with it still in play, the next miss must cost health but
		// serve no new ball.
		GameObject twin = (GameObject)Object.Instantiate (ball);
		twin.name = "twinball";
		ball.transform.position = new Vector3 (-8.5f, 1, 0);
		Engine.Run (0.1f);
		Assert.Equal (new[] { 2, 2 }, game.health);
		Assert.Null (Find ("Ball"));
		game.health [0] = 1;
		Object.Instantiate (Find<ItemManager> ("ItemManager").objects [0]);
		twin.transform.position = new Vector3 (-8.5f, 1, 0);
		Engine.Run (0.1f);
		Assert.False (game.isPlaying);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("Ball"));
		Assert.Empty (Items ());
	}

	[Fact]
	public void ItemManagerSpawnsAfterFourSecondsThenEverySpawnTime ()
	{
		// Destroying the ball keeps it from taking items. The checks fit a first spawn about 4 s
		// after the build and the next about 7 s later: none at 3.9 s, one at 4.1 s and 10.9 s,
		// two at 11.1 s.
		Object.Destroy (Load ("playing"));
		Engine.Run (3.8f);
		Assert.Empty (Items ());
		Engine.Run (0.2f);
		Vector3 position = Assert.Single (Items ()).transform.position;
		Assert.InRange (position.x, -3, 3);
		Assert.InRange (position.z, -3, 3);
		Engine.Run (6.8f);
		Assert.Single (Items ());
		Engine.Run (0.2f);
		Assert.Equal (2, Items ().Length);
	}

	[Fact]
	public void ItemManagerOriSpawnsInItsAreaOnlyWhilePlaying ()
	{
		Object.Destroy (Playing (0));
		ItemManager_ori manager = new GameObject ("ItemManager_ori").AddComponent<ItemManager_ori> ();
		manager.objects = Find<ItemManager> ("ItemManager").objects;
		manager.gameController = Find ("GameController");
		Engine.Run (3.1f);
		Vector3 position = Assert.Single (Items ()).transform.position;
		Assert.InRange (position.x, -4, 4);
		Assert.InRange (position.z, -3, 4);
		manager.gameController.GetComponent<GameController> ().isPlaying = false;
		Engine.Run (10);
		Assert.Single (Items ());
	}

	// the ball touches the left paddle, is served and takes the item (BallBoom's goes 0.2 s later, after the twin)
	[Theory]
	[InlineData ("ACC", 6, 1, 12, 1.1, 2)]
	[InlineData ("ACC", 36, 1, 36, 1.1, 2)]
	[InlineData ("DEC", 6, 2, 4.8, 0.9, 2)]
	[InlineData ("DEC", 4, 2, 4, 0.9, 2)]
	[InlineData ("ItemLonger", 6, 1, 6, 1, 2.5)]
	[InlineData ("ItemShorter", 6, 2, 6, 1, 1.5)]
	[InlineData ("BallBoom", 6, 1.2, 6, 1, 2)]
	[InlineData ("Exchange", 6, 1, 6, 1, 2)]
	public void EachItemTakenByTheBallHasItsEffectAndGoes (string tag, float startSpeed, float life, float speed, float pitch, float leftLength)
	{
		GameObject ball = Playing (0);
		GameObject prefab = Find<ItemManager> ("ItemManager").objects.Single (item => item.tag == tag);
		Transform leftBrick = GameObject.FindGameObjectWithTag ("Brick").transform;
		ball.GetComponent<BallMovement> ().startSpeed = startSpeed;
		// x = -6.5 reaches the left paddle (x -7.25 to -6.75); afterwards the paddle items must
		// change the left paddle and the text name Player 1.
		Hit (ball, -6.5f, 0);
		ball.transform.position = new Vector3 (0, 1, 0);
		Engine.Run (3);
		ball.transform.position = new Vector3 (0, 1, 0);
		GameObject item = (GameObject)Object.Instantiate (prefab, ball.transform.position, new Quaternion ());
		Engine.Run (0.1f);
		// The rows read: ACC takes speed 6 to 12 and pitch to 1.1 but leaves 36 at 36; DEC takes 6
		// to 4.8 and pitch to 0.9 but leaves 4 at 4; ItemLonger and ItemShorter take the left
		// length from 2 to 2.5 or 1.5.
		Assert.Equal (speed, ball.rigidbody.velocity.x, 3);
		Assert.Equal (pitch, Find<AudioSource> ("ReverbZone").pitch, 3);
		Assert.Equal (leftLength, Find ("PlayerLeft").transform.localScale.z);
		Assert.Equal (tag == "Exchange" ? 5.6 : -5.6, leftBrick.position.x, 3);
		Assert.True (item.GetComponent<AudioSource> ().isPlaying);
		Assert.Equal (5, item.transform.position.y);
		Assert.True (item.GetComponent<FadeOut> ().isFading);
		Assert.InRange (item.GetComponent<Renderer> ().material.color.a, 0, 0.9);
		Assert.Equal (tag.StartsWith ("Item") ? "Player 1: " + tag : tag, Find<UnityEngine.UI.Text> ("ItemUI").text);
		// The item must still be there 0.1 s before life seconds from its creation and gone 0.1 s
		// after; a ball named twinball exists in the BallBoom row only.
		Engine.Run (life - 0.2f);
		Assert.Equal (tag == "BallBoom", Find ("twinball") != null);
		Assert.Contains (item, Engine.scene);
		Engine.Run (0.2f);
		Assert.DoesNotContain (item, Engine.scene);
	}

	[Fact]
	public void PaddlesGrowUpToFourAndShrinkDownToOneAndAHalf ()
	{
		Load ("playing");
		Transform paddle = Find ("PlayerLeft").transform;
		paddle.localScale = new Vector3 (0.5f, 1, 4);
		paddle.GetComponent<PlayerProperty> ().longer ();
		Assert.Equal (4, paddle.localScale.z);
		paddle.localScale = new Vector3 (0.5f, 1, 1.5f);
		paddle.GetComponent<PlayerProperty> ().shorter ();
		Assert.Equal (1.5f, paddle.localScale.z);
	}

	[Fact]
	public void PlayEffectPlaysTheClipOfTheTag ()
	{
		SoundEffectManager effects = new GameObject ("SoundEffects").AddComponent<SoundEffectManager> ();
		AudioSource source = effects.gameObject.AddComponent<AudioSource> ();
		effects.PlayEffect ("Wall");
		Assert.False (source.isPlaying);
		AudioClip[] clips = { effects.audioACC = new (), effects.audioDEC = new (), effects.audioBigger = new (), effects.audioSmaller = new () };
		string[] tags = { "ACC", "DEC", "ItemLonger", "ItemShorter" };
		for (int i = 0; i < 4; i++) {
			effects.PlayEffect (tags [i]);
			Assert.Same (clips [i], source.clip);
		}
		Assert.True (source.isPlaying);
	}
}
