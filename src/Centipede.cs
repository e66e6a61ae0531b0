/*
 * A PreyBase enemy that turns to face the spider once at Start and then, only while the spider
 * controller reports it is attacking, crawls along its local up axis at 1.5 times its speed.
 * Touching the "SpiderCollider" object kills the spider once. KillCentipede, the other outcome,
 * marks it dead and awards points and a second of timer before it is removed. Leaving the destroy
 * boundaries removes it at any time.
 */
using UnityEngine;
using System.Collections;

public class Centipede : PreyBase
{

    public GameObject[] bloodSplatters;

    private SpiderBossController spider;
    private Vector3 spiderPosition;
    private Quaternion rotation;
    private bool isKilled;
    private Collider2D col;

    private bool OnlyKillSpiderOnce = true;



    // Use this for initialization
    void Start()
    {

        col = GetComponent<Collider2D>();

        // Requires an object tagged "Player" with a SpiderBossController.
        spider = GameObject.FindGameObjectWithTag("Player").GetComponent<SpiderBossController>();

        spiderPosition =  Spider.transform.position;
        LookAtTarget(Spider);
    }

    protected void Update()
    {

        UpdateSpeed();

        if (this.transform.position.x < leftBoundryDestroyObject
            || this.transform.position.x > rightBoundryDestroyObject
            || this.transform.position.y > UpBoundryDestroyObject
            || this.transform.position.y < DownBoundryDestroyObject)
        {

            Destroy(this.gameObject);

        }

        float dist = Vector3.Distance(Spider.transform.position, transform.position);

        // The collider is enabled only while moving, so a dead or idle centipede cannot hit the
        // spider; otherwise the stop trigger is set every frame.
        if (!isKilled && spider.isAttacking)
        {
            col.enabled = true;
            transform.Translate(Vector2.up * speed * 1.5f * Time.deltaTime);
        }
        else
        {
            col.enabled = false;
            anim.SetTrigger("stop");
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {

        if (other.gameObject.tag == "SpiderCollider" && OnlyKillSpiderOnce)
        {
            anim.SetTrigger("stop");
            Debug.Log("just killed spider");
            // Making the spider non-kinematic hands its movement over to physics for the death.
            Spider.GetComponent<Rigidbody2D>().isKinematic = false;
            Spider.transform.FindChild("SpiderCollider").GetComponent<Collider2D>().enabled = false;
            Spider.GetComponent<SpiderBossController>().DeathByCentipede();
            // The integer Range excludes its maximum, giving 0 to 2, so bloodSplatters needs at
            // least three entries.
            int index = Random.Range(0, 3);
            Instantiate(bloodSplatters[index], Spider.transform.position, Quaternion.identity);
            OnlyKillSpiderOnce = false;
        }

    }

    // this is called by the spider when it attacks
    public void KillCentipede(Vector3 bloodSplatterPosition)
    {
        anim.SetTrigger("die");
        isKilled = true;
        int index = Random.Range(0, 3);
        Instantiate(bloodSplatters[index], bloodSplatterPosition, Quaternion.identity);
        Spider.GetComponent<SpiderBossController>().Score += POINT_VALUE;

        Spider.GetComponent<SpiderBossController>().AddTimeToTimer(1f);

        // Physics takes over the dead body until it is destroyed three seconds later.
        GetComponent<Rigidbody2D>().isKinematic = false;
        col.enabled = false;
        StartCoroutine(DestroySelfIn(3f));
    }

    void LookAtTarget(GameObject target)
    {
        float angleOffset = -90f;
        Vector3 difference = target.transform.position - transform.position;
        // Atan2 gives the target's angle from the x axis, and the -90 offset points local up at
        // it; a target straight above gives 90, so rotation is 0.
        float rotZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(rotZ + angleOffset, Vector3.forward);
    }

    protected IEnumerator DestroySelfIn(float lifeSpan)
    {
        yield return new WaitForSeconds(lifeSpan);

        Destroy(this.gameObject);
    }
}
