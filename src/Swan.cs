/*
 * A prey that moves sideways and climbs 0.05 units per frame, not scaled by time, until trapped,
 * and is destroyed past either side boundary. Trapped runs once: it makes the swan a solid dynamic
 * body, registers it with the spider, adds six seconds to the round and 300 points, and shows web
 * and points effects. Five seconds later it freezes the body and disables its collider.
 */
using UnityEngine;
using System.Collections;

public class Swan : PreyBase
{

    private float flyingHeightOffset;
    private float timeReward = 6f;
    private int score = 300;

    void Start()
    {
        // Random.Range(0, 2) returns 0 or 1, so about half the swans start Flip with 1.5.
        if (Random.Range(0, 2) == 1)
        {
            StartCoroutine(Flip(1.5f));
        }
        flyingHeightOffset = 0.05f;
    }

    void Update()
    {
        UpdateSpeed();

        if (!isTrapped)
        {
            transform.position = new Vector2(transform.position.x + speed * direction * Time.deltaTime, transform.position.y + flyingHeightOffset);
        }

        if (transform.position.x < leftBoundryDestroyObject || transform.position.x > rightBoundryDestroyObject)
        {
            Destroy(gameObject);
        }

    }

    void Trapped()
    {
        if (!istrappedOnce)
        {

            isTrapped = true;

            GetComponent<Rigidbody2D>().isKinematic = false;

            GetComponent<Collider2D>().isTrigger = false;

            GetComponent<Renderer>().sortingOrder = 0;

            Spider.GetComponent<SpiderBossController>().AddPreys(gameObject);

            Spider.GetComponent<SpiderBossController>().AddTimeToTimer(timeReward);

            anim.enabled = false;

            var webSprite = Instantiate(Web, transform.position, Quaternion.identity) as GameObject;

            Instantiate(Points, transform.position, Quaternion.identity);

            Spider.GetComponent<SpiderBossController>().Score += score;

            webSprite.transform.parent = transform;

            istrappedOnce = true;


            StartCoroutine(DisableCollider());
        }
    }

    protected IEnumerator DisableCollider()
    {
        yield return new WaitForSeconds(5f);
        GetComponent<Rigidbody2D>().isKinematic = true;
        GetComponent<Collider2D>().enabled = false;
    }

}
