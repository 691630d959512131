/*
 * Keeps a public list of GameObjects and a count, and quits the application whenever Escape is
 * held.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrefabReference : MonoBehaviour {
    public List<GameObject > PrefabReferences= new List<GameObject>();
    public int PrefabsCount = 88;

    // Use this for initialization
    void Start () {
        
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.Escape) )
        {
            Application.Quit();
        }
    }
}
