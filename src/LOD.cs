using UnityEngine;
using UnityEngine.SceneManagement;

public class LOD : MonoBehaviour {
	// Use this for initialization
	void Start () {
       // Opens scene 1 as soon as this loads.
       SceneManager.LoadSceneAsync(1);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
