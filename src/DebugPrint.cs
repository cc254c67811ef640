/*
 * Logs that its GameObject exists at Start, on each Update, or once after a delay, and can show
 * the build's HD flag in an on-screen box.
 */
using UnityEngine;

[System.Serializable]
public class DebugPrint : MonoBehaviour {
	public	bool	printAtStart;
	
	// GUI Use this to see if gameObject is enabled etc
	public	bool	printOnUpdate = true;
	public	float	printAfterXsecs = -10;
	private	float	originalSecs;
	
	private	string	_;
	
	public	bool	destroyComponentInIDE = true;
	public	bool	guiPrint;
	
	public void Start()
	{
		_="";
		originalSecs = printAfterXsecs;
		// Destroy is deferred, so in the editor the printAtStart message below still appears once.
		if(destroyComponentInIDE == true && Application.isEditor)
			Destroy(this);
		
		// Run functions when loaded
		if(printAtStart == true)
			debugPrint(1);
	}
	
	public void Update()
	{	
		// Print on Update
		if(printOnUpdate == true)
			debugPrint(2);
		
		// A positive delay counts down by frame time; once it drops below zero the message prints
		// once and -10 stops it. For example 2 prints about two seconds in, and the default -10
		// never prints.
		if(printAfterXsecs > 0)
			printAfterXsecs -= Time.deltaTime;
		else
		if(printAfterXsecs < 0 && printAfterXsecs > -10)
		{
			printAfterXsecs = -10;
			debugPrint(3);
		}		
	}
	
	public virtual void debugPrint(int mode)
	{
		if(mode == 1)
			print("DEBUG PRINT: " + gameObject.name + " exists at Start..");
		
		if(mode == 2)
			print("DEBUG PRINT: " + gameObject.name + " exists at first Update..");
		
		if(mode == 3)
			print("DEBUG PRINT: " + gameObject.name + " exists after " + originalSecs + " seconds..");
	}
	
	// Android GUI Debug use only
	public void OnGUI()
	{
		if(guiPrint == true)
			GUI.Box(new Rect(0, 0, 400, 50), "DEBUG: " + gameObject.name + " exists and HD is " + ImmunityEngine.buildForHD);
	}
}
