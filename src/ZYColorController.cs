/*
 * Cycles a shared hue through red, yellow, green, cyan, blue, magenta and back to red every 6
 * seconds, writing it to every ZYColor found at Start.
 */
using UnityEngine;

public class ZYColorController : MonoBehaviour 
{
	public static ZYColorController main;
	public ZYColor[] colors;
	public float fTime;
	public float r = 10;
	public float t = 10;

	void Awake()
	{
		main = this;
	}

	void Start () 
	{
		// Found once, so ZYColor objects created later don't receive the colour.
		colors = (ZYColor[])FindObjectsOfType ( typeof(ZYColor) );
	}
	
	void Update () 
	{
		fTime = Mathf.Repeat(fTime+Time.deltaTime, 6);
		
		Color c = new Color();
		if( fTime < 1 )
		{
			c = Color.Lerp(Color.red, Color.yellow, fTime );
		}
		else if( fTime < 2 )
		{
			c = Color.Lerp(Color.yellow, Color.green, fTime-1 );
		}
		else if( fTime < 3 )
		{
			// Each band spans one second; at fTime 2.5 the colour is halfway from green to cyan.
			c = Color.Lerp(Color.green, Color.cyan, fTime-2 );
		}
		else if( fTime < 4 )
		{
			c = Color.Lerp(Color.cyan, Color.blue, fTime-3 );
		}
		else if( fTime < 5 )
		{
			c = Color.Lerp(Color.blue, Color.magenta, fTime-4 );
		}
		else if( fTime < 6 )
		{
			c = Color.Lerp(Color.magenta, Color.red, fTime-5 );
		}

		
		foreach( ZYColor z in colors )
		{
			z.cLight = c;
		}
			
	}
}
