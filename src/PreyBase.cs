/*
 * Shared behaviour for prey that walk horizontally. Each frame adjusts speed from the spider's
 * score, moves the prey unless it is trapped, and destroys it once it leaves a fixed box. Trapping
 * freezes the prey, wraps it in a web, adds it to the spider's preys and adds time and points.
 * EatenBySpider later hides the prey. direction and the x scale flip together, so spawners can
 * send prey from either side.
 */
using UnityEngine;
using System.Collections;

public class PreyBase : MonoBehaviour {

	public float speed = 5.0f;
	public GameObject Web;
	public GameObject Points;

	protected bool isTrapped;

	protected Animator anim;
	protected GameObject Spider;
	protected SpiderBossController spiderScript;

	protected bool istrappedOnce;
	protected bool isFirstPrey;

	protected int leastScoreToSpawnCentipedeOffSet = 2000;
	/// <summary>
	/// Destroy box: x outside -20 to 5 or y outside -15 to 20.
	/// </summary>
	protected float leftBoundryDestroyObject = -20.0F;
	protected float rightBoundryDestroyObject = 5.0f;
	protected float UpBoundryDestroyObject = 20.0f;
	protected float DownBoundryDestroyObject = -15.0f;
	protected float direction = 1.0F;
	protected bool isAlive = true;
	protected float TIMER_ADD_WHEN_CAUGHT = 2.0F;
	protected int POINT_VALUE = 100;

	public bool IsFirstPrey{
		get{ return isFirstPrey; }
		set {isFirstPrey = value; }
	}

	public bool IsAlive{
		get {return isAlive; }
	}

	// Use this for initialization
	protected void Awake () {

		anim = GetComponent<Animator> ();
		Spider = GameObject.FindGameObjectWithTag("Player");
		spiderScript = Spider.GetComponent<SpiderBossController> ();
	}

	protected void Update () {

		UpdateSpeed ();

		if (!isTrapped) {
			transform.position = new Vector2 (transform.position.x + speed * direction * Time.deltaTime, transform.position.y);
		}
			
		// destroy self when out of the range
		if(transform.position.x < leftBoundryDestroyObject || transform.position.x > rightBoundryDestroyObject || transform.position.y > UpBoundryDestroyObject || transform.position.y < DownBoundryDestroyObject){
			Destroy (this.gameObject);
		}

	}

	protected void Trapped () {
		// istrappedOnce makes repeat calls do nothing, so time and points are added once per prey.
		if (!istrappedOnce) {
			isTrapped = true;
			GetComponent<Collider2D>().enabled = false;
			GetComponent<Renderer> ().sortingOrder = 0;
			Spider.GetComponent<SpiderBossController>().AddPreys(this.gameObject);
			Spider.GetComponent<SpiderBossController>().AddTimeToTimer (TIMER_ADD_WHEN_CAUGHT);
			anim.enabled = false;
			GameObject web = Instantiate (Web, this.transform.position, Quaternion.identity) as GameObject;
			Instantiate (Points, transform.position, Quaternion.identity);

			Spider.GetComponent<SpiderBossController>().Score += POINT_VALUE;
			web.transform.parent = transform;
			istrappedOnce = true;
		}
	}

	public void EatenBySpider(){
		StartCoroutine(DestroySelfIn(0.3f));
	}

	protected IEnumerator BleedingAnimation(float waitForAnimation){
		yield return new WaitForSeconds(waitForAnimation);
		anim.SetTrigger ("Death");
	}

	/// <summary>
	/// isAlive clears at once, but the renderer is hidden and the first child destroyed only after
	/// the delay; the GameObject itself is not destroyed here.
	/// </summary>
	protected IEnumerator DestroySelfIn(float lifeSpan){
		isAlive = false;
		yield return new WaitForSeconds(lifeSpan);
		GetComponent<Renderer>().enabled = false;
		if (transform.GetChild(0) != null) {
			Destroy (transform.GetChild (0).gameObject);
		}
	}

	protected void UpdateSpeed() {

		// Between scores 2000 and 12000 speed rises linearly from 5 to 10; for example, 6000 gives
		// 5 + (3 - 1) = 7. This runs every frame, so it replaces the random speed PreyGenerator
		// set, and above 12000 the last value is kept.
		if (spiderScript.Score < 10000 + leastScoreToSpawnCentipedeOffSet && spiderScript.Score > leastScoreToSpawnCentipedeOffSet) {
			speed = 5 +(spiderScript.Score / 2000f - 1);
			Debug.Log ("Updated Speed is" + speed);
		}
	}

	public void Flip(){
		direction *= -1;
		Vector3 flipScale = transform.localScale;
		flipScale.x *= -1;
		transform.localScale = flipScale;
	}

	protected IEnumerator Flip(float waitForFlip){
		yield return new WaitForSeconds (waitForFlip);
		Flip ();
	}

	protected IEnumerator DeathAfterTrapped(){
		yield return new WaitForSeconds (15);
		Destroy (this.gameObject);
	}
}
