/*
 * Set_On deactivates every child of the parent, this object included, then reactivates this one,
 * leaving it the only active sibling.
 */
using UnityEngine;

public class myColor : MonoBehaviour {

	public Color ThisColor;
	public Color CustomColor;
	// Use this for initialization
	void Start () {
	
	}
	public void Set_Off_All()
	{
		for(int i=0;i<this.transform.parent.childCount;i++)
		{
			this.transform.parent.GetChild(i).gameObject.SetActive(false);
		}
	}
	public void Set_On()
	{
		Set_Off_All ();
		this.gameObject.SetActive (true);
	}

}
