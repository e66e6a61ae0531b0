using UnityEngine;

/// <summary>
/// Empty component; Start and Update add no behaviour.
/// </summary>
public class StatsUI : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
