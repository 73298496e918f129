/*
 * Each physics step counts objects tagged box within 3 units of location, and sets the shared
 * GameOver flag when that count differs from NumObjsPlaced, unless the mission is already marked
 * done.
 */
using UnityEngine;

public class BoxChecker : MonoBehaviour {
    public Transform location;
    public int NumObjsPlaced = 5;
  
	void Awake () {
	
	}

	void FixedUpdate () {

        Collider[] colliderObjects = Physics.OverlapSphere(location.position, 3f);

        int count = 0;

        foreach (Collider c in colliderObjects)
        {
            if (c.gameObject.tag == "box")
            {
                count++;
            }
        }
        if (count != NumObjsPlaced)
        {
            if (!MissionCompletion.MissionDoneCheck)
            {
                GameManager.GameOver = true;
            }
        }


	}
}
