/*
 * Survives scene loads, but destroys itself when Awake finds two or more Links-tagged objects.
 */
using UnityEngine;

public class Links : MonoBehaviour {
	public string[] links;
	
	void Awake()
	{
		if(GameObject.FindGameObjectsWithTag("Links").Length >= 2)
		{
			Destroy (this.gameObject);
		}
	}
	void Start () {
		
		DontDestroyOnLoad (this.gameObject);
	}
	
}
