using System.Collections.Generic;
using UnityEngine;

public class Swipe : MonoBehaviour {

    private Vector3 fp;   
    private Vector3 lp;   
    private float dragDistance;
    private SpiderBossController spider;
    private List<Vector3> touchPositions = new List<Vector3>();

    void Start()
    {
        // Integer math: Screen.height * 20 / 100 truncates, e.g. 1080 gives 216 pixels.
        dragDistance = Screen.height * 20 / 100; //dragDistance is 20% height of the screen
        spider = GameObject.FindGameObjectWithTag("Player").GetComponent<SpiderBossController>();
    }

    void Update()
    {
        // Positions from all fingers share one list, so a multi-touch gesture mixes their start
        // and end points.
        foreach(Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Moved)
            {
                touchPositions.Add(touch.position);
            }

            // A tap with no Moved phase leaves the list empty and is ignored.
            if (touch.phase == TouchPhase.Ended && touchPositions.Count > 0)
            {
                fp = touchPositions[0];
                lp = touchPositions[touchPositions.Count - 1];
                touchPositions.Clear();
                if (Mathf.Abs(lp.x - fp.x) > dragDistance || Mathf.Abs(lp.y - fp.y) > dragDistance)
                {//It's a drag
                 //check if the drag is vertical or horizontal
                    if (Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y))
                    {   //If the horizontal movement is greater than the vertical movement...
                        if ((lp.x > fp.x))  //If the movement was to the right)
                        {   //Right swipe
                            Debug.Log("Right Swipe");
                            spider.SwipeToMove(false);
                        }
                        else
                        {   //Left swipe
                            Debug.Log("Left Swipe");
                            spider.SwipeToMove(true);
                        }
                    }
                    else
                    {   //the vertical movement is greater than the horizontal movement
                        if (lp.y > fp.y)  //If the movement was up
                        {   //Up swipe
                            Debug.Log("Up Swipe");
                        }
                        else
                        {   //Down swipe
                            Debug.Log("Down Swipe");
                        }
                    }
                }
            }
        }

    }
}
