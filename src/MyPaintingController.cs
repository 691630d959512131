using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a reference to the painting canvas; Start and Update do no work.
/// </summary>
public class MyPaintingController : MonoBehaviour {
	public GameObject Canvas;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
