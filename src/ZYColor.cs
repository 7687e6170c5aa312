/*
 * Reads and writes the colour of this object's renderer material.
 */
using UnityEngine;

public class ZYColor : MonoBehaviour 
{
	public Color cLight
	{
		get
		{
			return renderer.material.color;
		}
		set
		{
			renderer.material.color = value;
		}
	}
}
