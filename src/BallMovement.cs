/*
 * Moves a pong-style ball through Unity physics. Each physics step writes the speedX and speedZ
 * fields into the rigidbody's x and z velocity. Collisions with tagged objects change those fields
 * or set off item effects. A ball that passes |x| > 8 costs the side it left one health and is
 * destroyed. When it is the last ball, a fresh centred copy is spawned first. Every step checks
 * GameController.isPlaying, and the ball destroys itself once play has stopped.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BallMovement : MonoBehaviour
{

	public float minSpeed = 4f;
	public float maxSpeed = 36f;
	public float startSpeed = 6f;
	public float accelTime = 2f;
	public float force = 1;
	private float speedX;
	private float speedZ;

	private bool isMoving;
	private bool isDying;
	private bool isCoolingDown;
	/// <summary>
	/// Receives item effects such as longer and shorter. Start sets it to PlayerRight, so items hit
	/// before any paddle contact affect that object.
	/// </summary>
	private GameObject lastTouch;
	private int lastTouchPlayerIndex;

	public GameObject[] twinballs;
	private float twinBallLife = 5f;
	public GameObject ReverbZone;
	public GameObject gameController;
	public GameObject ItemUI;
	private ItemUIController ItemUIManager;

	public GameObject BrickGroupLeft;
	public GameObject BrickGroupRight;

	// Use this for initialization
	public virtual void  Start ()
	{

		// The serve happens in a coroutine so that a ball named "Ball" can wait 3 seconds without
		// blocking Start.
		StartCoroutine(StartMove ());

		lastTouch = GameObject.Find("PlayerRight");
		ItemUIManager = (ItemUIController) ItemUI.GetComponent(typeof(ItemUIController));
	}
	
	// Update is called once per frame
	public virtual void  Update ()
	{
		if (!((GameController) gameController.GetComponent(typeof(GameController))).isPlaying)
			Destroy (gameObject);

		// Past x = ±8 the ball has left the field. The replacement is created before Die destroys
		// this ball, so a rally always continues with at least one ball.
		if (Mathf.Abs (transform.position.x) > 8) {

			twinballs = GameObject.FindGameObjectsWithTag ("Ball");
			if (twinballs.Length == 1)
				Reset ();
			Die ();
		}
	}

	public virtual void  FixedUpdate ()
	{
		// when 'isPlaying' is not true, do nothing in FixedUpdate
		if (!((GameController) gameController.GetComponent(typeof(GameController))).isPlaying)
			return;
		
		// Velocity is rewritten every step, so physics bounces never steer the ball on x and z.
		// Only speedX and speedZ do, and y stays with physics.
		if (isMoving && !isDying) {
			Vector3 velocity = rigidbody.velocity;
			velocity.x = speedX;
			velocity.z = speedZ;
			rigidbody.velocity = velocity;
		}
	}

	public virtual IEnumerator StartMove ()
	{
		if (gameObject.name == "Ball")
			yield return new WaitForSeconds (3);

		isMoving = true;
		isDying = false;

		// Serves alternate sides: with startSpeed 6 this serve goes +6, and the next one from this
		// component (or from a copy, which takes the current field value) goes -6.
		speedX = startSpeed;
		startSpeed *= -1;
		speedZ = Random.Range (0, 2f);

		Vector3 velocity = rigidbody.velocity;
		// Lerp clamps its t to 1, so with accelTime 2 this sets the full speed at once, for
		// example x = 6.
		velocity.x = Mathf.Lerp (0, speedX, accelTime);
		velocity.z = Mathf.Lerp (0, speedZ, accelTime);
		rigidbody.velocity = velocity;
	}

	public virtual void  Die ()
	{
		isDying = true;
		BallSpeedUp ();
		// Which side the ball left on decides which index loses health: x >= 0 passes 1 and x < 0
		// passes 0.
		if (transform.position.x >= 0)
			((GameController) gameController.GetComponent(typeof(GameController))).LoseHealth (1);
		else
			((GameController) gameController.GetComponent(typeof(GameController))).LoseHealth (0);
		Destroy (gameObject);
	}

	public virtual void  Reset ()
	{
		if (!((GameController) gameController.GetComponent(typeof(GameController))).isPlaying)
			return;
		//Only works in single-ball situation for now
		GameObject twinball = (GameObject) 		
	        Instantiate(gameObject);

		// The copy keeps this ball's settings but is moved to the centre and stopped. Naming it
		// "Ball" makes its own StartMove wait 3 seconds before serving.
		Vector3 position = twinball.transform.position;
		position.x = 0;
		position.z = 0;
		twinball.transform.position = position;
		Vector3 velocity = twinball.rigidbody.velocity;
		velocity.x = 0;
		velocity.z = 0;
		twinball.rigidbody.velocity = velocity;
		twinball.name = "Ball";

		StartCoroutine (StartMove ());
	}

	public virtual void  BallSpeedUp ()
	{
		// Grows the magnitude by 1 and keeps the direction: 6 becomes 7, and -6 becomes -7.
		if (speedX > 0)
			speedX += 1;
		else
			speedX -= 1;
	}

	public virtual void  Reflect (Collider c, Vector3 pos)
	{
		// The collider must have a rigidbody, because its z velocity is used to add spin.
		float colZ = c.rigidbody.velocity.z;
		
		// A contact within half the collider's z depth of its centre is a face hit, so the x
		// direction flips. A paddle moving at z = 5 adds 0.5 to speedZ.
		if (Mathf.Abs (pos.z - c.transform.position.z) 
            < c.transform.localScale.z * 0.5f) {
			speedZ += colZ * 0.1f;
			
			speedX = -speedX;
		} else {
			// Otherwise, a contact within the x half-width is an edge hit. The spin is added first
			// and then speedZ is negated.
			if (Mathf.Abs (pos.x - c.transform.position.x) 
                < c.transform.localScale.x * 0.5f) {
				speedZ += colZ * 0.1f;
				speedZ = -speedZ;
			}
		}
	}

	/// <summary>
	/// This runs as a coroutine so the BallBoom branch can pause 0.2 seconds before copying the
	/// ball.
	/// </summary>
	public virtual IEnumerator OnCollisionEnter (Collision other)
	{
		ContactPoint contact = other.contacts [0];
		Vector3 pos = contact.point;
		
		if (other.collider.gameObject.tag == "Player") {
			Collider player = other.collider;
			((AudioSource)  other.collider.gameObject.GetComponent(typeof(AudioSource))).Play();
			
			// The index recorded here is passed to ShowItemUI for items that affect one player.
			lastTouch = other.gameObject;
			//record the last player who touch the item
			lastTouchPlayerIndex = ((PlayerMovement) lastTouch.GetComponent(typeof(PlayerMovement))).playerIndex;
			Debug.Log(lastTouchPlayerIndex);
			Reflect (player, pos);
		}
	   
		if (other.collider.gameObject.tag == "Brick") {
			Collider brick = other.collider;
			BrickClear brickScript = (BrickClear) brick.gameObject.GetComponent(typeof(BrickClear));
			Reflect (brick, pos);
			StartCoroutine (brickScript.Die ());
		}
		
		if (other.collider.gameObject.tag == "Wall") {
			
			speedZ = -speedZ;
			((AudioSource)  other.collider.gameObject.GetComponent(typeof(AudioSource))).Play();
		}
		
		if (other.collider.gameObject.tag == "ACC") {
			isCoolingDown = true;
			// Doubling is only allowed below maxSpeed, so a single hit can overshoot it: 20
			// becomes 40.
			if (Mathf.Abs (speedX) < maxSpeed)
				speedX *= 2;
			((AudioSpeed)  ReverbZone.GetComponent(typeof(AudioSpeed))).speedup ();

			((AudioSource)  other.collider.gameObject.GetComponent(typeof(AudioSource))).Play();
			
			// Items are lifted to y = 5 and faded out. This takes them off the play plane while
			// their sound and fade finish, before the delayed Destroy.
			var v = other.collider.gameObject.transform.position;
			v.y = 5;
			other.collider.gameObject.transform.position = v;
			((FadeOut)  other.collider.gameObject.GetComponent(typeof(FadeOut))).isFading = true;
			((ItemUIController)  ItemUI.GetComponent(typeof(ItemUIController))).ShowItemUI (other.collider.gameObject.tag, -1);
			Destroy (other.collider.gameObject, 1.0f);
			isCoolingDown = false;
		}
		
		if (other.collider.gameObject.tag == "DEC") {
			isCoolingDown = true;
			// Each hit scales by 0.8 only while above minSpeed, so 5 becomes 4, and 4 then stays
			// 4.
			if (Mathf.Abs (speedX) > minSpeed)
				speedX *= 0.8f;
			((AudioSpeed)  ReverbZone.GetComponent(typeof(AudioSpeed))).slowdown ();

			((AudioSource)  other.collider.gameObject.GetComponent(typeof(AudioSource))).Play();
			var v = other.collider.gameObject.transform.position;
			v.y = 5;
			other.collider.gameObject.transform.position = v;
			((FadeOut)  other.collider.gameObject.GetComponent(typeof(FadeOut))).isFading = true;
			((ItemUIController)  ItemUI.GetComponent(typeof(ItemUIController))).ShowItemUI (other.collider.gameObject.tag, -1);
			Destroy (other.collider.gameObject, 2.0f);
			isCoolingDown = false;
		}
		
		if (other.collider.gameObject.tag == "ItemLonger") {
			isCoolingDown = true;
			((PlayerProperty)  lastTouch.GetComponent(typeof(PlayerProperty))).longer ();
			
			((AudioSource)  other.collider.gameObject.GetComponent(typeof(AudioSource))).Play();
			var v = other.collider.gameObject.transform.position;
			v.y = 5;
			other.collider.gameObject.transform.position = v;
			((FadeOut)  other.collider.gameObject.GetComponent(typeof(FadeOut))).isFading = true;
			((ItemUIController)  ItemUI.GetComponent(typeof(ItemUIController))).ShowItemUI (other.collider.gameObject.tag, lastTouchPlayerIndex);
			Destroy (other.collider.gameObject, 1.0f);
			isCoolingDown = false;
		}

		if (other.collider.gameObject.tag == "ItemShorter") {
			isCoolingDown = true;
			((PlayerProperty)  lastTouch.GetComponent(typeof(PlayerProperty))).shorter ();
			
			((AudioSource)  other.collider.gameObject.GetComponent(typeof(AudioSource))).Play();
			var v = other.collider.gameObject.transform.position;
			v.y = 5;
			other.collider.gameObject.transform.position = v;
			((FadeOut)  other.collider.gameObject.GetComponent(typeof(FadeOut))).isFading = true;
			((ItemUIController)  ItemUI.GetComponent(typeof(ItemUIController))).ShowItemUI (other.collider.gameObject.tag, lastTouchPlayerIndex);
			Destroy (other.collider.gameObject, 2.0f);
			isCoolingDown = false;
		}

		if (other.collider.gameObject.tag == "BallBoom") {
			isCoolingDown = true;
			
			((AudioSource)  other.collider.gameObject.GetComponent(typeof(AudioSource))).Play();
			var v = other.collider.gameObject.transform.position;
			v.y = 5;
			other.collider.gameObject.transform.position = v;
			((FadeOut)  other.collider.gameObject.GetComponent(typeof(FadeOut))).isFading = true;
			((ItemUIController)  ItemUI.GetComponent(typeof(ItemUIController))).ShowItemUI (other.collider.gameObject.tag, -1);
			// The position is captured before the wait, so the copy appears where the item was
			// hit. It is named "twinball", not "Ball", so its serve has no delay.
			Vector3 position = transform.position;
			Quaternion rotation = transform.rotation;
			yield return new WaitForSeconds(0.2f);
			GameObject twinball = (GameObject)
				                Instantiate (gameObject, position, rotation);

			twinball.rigidbody.velocity = -gameObject.rigidbody.velocity;
			twinball.name = "twinball";

			
			Destroy (other.collider.gameObject, 1.0f);
			isCoolingDown = false;
		}
		//switch the brick groups
		if (other.collider.gameObject.tag == "Exchange") {
			isCoolingDown = true;

			((AudioSource)  other.collider.gameObject.GetComponent(typeof(AudioSource))).Play();
			var v = other.collider.gameObject.transform.position;
			v.y = 5;
			other.collider.gameObject.transform.position = v;
			((FadeOut)  other.collider.gameObject.GetComponent(typeof(FadeOut))).isFading = true;
			((ItemUIController)  ItemUI.GetComponent(typeof(ItemUIController))).ShowItemUI (other.collider.gameObject.tag, -1);

			BrickGroupLeft = GameObject.FindGameObjectWithTag("BrickGroupLeft");
			BrickGroupRight = GameObject.FindGameObjectWithTag("BrickGroupRight");

			// Turning both groups 180° about the z axis through (0,1,0) mirrors them in x, so the
			// left and right brick groups trade places.
			BrickGroupLeft.transform.RotateAround(new Vector3(0,1,0), Vector3.back, 180);
			BrickGroupRight.transform.RotateAround(new Vector3(0,1,0), Vector3.back, 180);		
			Destroy (other.collider.gameObject, 1.0f);
			isCoolingDown = false;
		}
	}
}
