using UnityEngine;

/// <summary>
/// Has no behavior of its own beyond what Control provides.
/// </summary>
public class tblock_Normal : Control
{
    public tblock_Normal()
    {

    }

	// Use this for initialization
	void Start ()
	{
	    
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
