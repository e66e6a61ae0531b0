/*
 * A PreyBase variant that, when trapped for the first time, disables its collider, adds timer,
 * attaches a web and spawns points, then explodes. From the trap, the explosion comes at 1.5
 * seconds, the camera shakes at 1.62 and the spider controller's Death is called at 2.5, so
 * catching it kills the player.
 */
using UnityEngine;
using System.Collections;

public class ExplosiveSpider : PreyBase
{

    public GameObject explosion;


    void Trapped()
    {
        // istrappedOnce makes later calls do nothing.
        if (!istrappedOnce)
        {
            isTrapped = true;
            StartCoroutine(Explode());
            GetComponent<Collider2D>().enabled = false;
            GetComponent<Renderer>().sortingOrder = 0;
            Spider.GetComponent<SpiderBossController>().AddTimeToTimer(TIMER_ADD_WHEN_CAUGHT);
            anim.SetTrigger("Trapped");

            GameObject _webAttachement = Instantiate(Web, transform.position, Quaternion.identity) as GameObject;
            Instantiate(Points);
            // Parenting makes the web follow the trapped body.
            _webAttachement.transform.parent = transform;
            _webAttachement.GetComponent<Renderer>().sortingLayerName = "Player";
            istrappedOnce = true;
        }

    }

    IEnumerator Explode()
    {
        anim.SetTrigger("Trapped");
        yield return new WaitForSeconds(1.5f);
        //To Play Explosion.
        Instantiate(explosion, transform.position, Quaternion.identity);
        StartCoroutine(this.CameraShake());
        StartCoroutine(SpiderDeath());
        GetComponent<Renderer>().enabled = false;
        // Needs a child at index 0 with a Renderer; hiding it with the body leaves only the
        // explosion visible.
        transform.GetChild(0).GetComponent<Renderer>().enabled = false;

    }

    IEnumerator CameraShake()
    {
        yield return new WaitForSeconds(0.12f);
        Camera.main.GetComponent<CameraShake>().Shake();

    }

    IEnumerator SpiderDeath()
    {
        yield return new WaitForSeconds(1f);
        Spider.GetComponent<SpiderBossController>().Death();
    }

}
