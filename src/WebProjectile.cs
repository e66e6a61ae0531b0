/*
 * Moves a web shot by its own velocity each frame, with optional drag and gravity. It is removed
 * after two seconds, when it leaves a fixed play rectangle, or when it hits prey or a centipede.
 * Prey get the Trapped message; a centipede gets its kill call with the shot's position.
 */
using System.Collections;
using UnityEngine;

public class WebProjectile : MonoBehaviour {

     public Vector3 velocityVector = Vector3.zero;
     public GameObject explosion;
     public bool isBallistic = false;
     public float Drag = 0;

     public AudioSource explosionAudio;

     void Start()
     {
         StartCoroutine(DestroySelf());
     }

     void Update()
     {
         if (Drag != 0)
         {
             // Drag shrinks velocity by Drag times deltaTime each frame; Drag 2 at 0.02 s cuts it
             // by 4%.
             velocityVector += velocityVector * (-Drag * Time.deltaTime);
         }

         if (isBallistic)
         {
             velocityVector += Physics.gravity * Time.deltaTime;
         }

         // A zero velocity skips movement and the bounds check, so the shot stays put until
         // DestroySelf removes it.
         if (velocityVector == Vector3.zero)
         {
             return;
         }

         transform.position += velocityVector * Time.deltaTime;

         if (transform.position.x < -15 || transform.position.x > 2f || transform.position.y < -10f || transform.position.y > 11f)
         {
             Destroy(gameObject);
         }

         Debug.DrawLine(transform.position, transform.position + velocityVector.normalized, Color.red);
     }

     void OnTriggerEnter2D(Collider2D coll)
     {
         if (coll.gameObject.tag == "Prey")
         {
             coll.gameObject.SendMessage("Trapped");
             Destroy(gameObject);
         }
         else if (coll.gameObject.tag == "Centipede")
         {
             coll.gameObject.GetComponent<Centipede>().KillCentipede(transform.position);
             Destroy(gameObject);
         }
     }

     IEnumerator DestroySelf()
     {
         yield return new WaitForSeconds(2f);
         Destroy(transform.gameObject);
     }

 }
