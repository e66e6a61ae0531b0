using UnityEngine;

[ExecuteInEditMode]
public class ParticleSortLayerScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Puts the particles on the "Front" sorting layer; it also runs in the editor.
		GetComponent<ParticleSystem> ().GetComponent<Renderer> ().sortingLayerName = "Front";
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
