using UnityEngine;

/// <summary>
/// A part that is shown while it is open.
/// </summary>
public class ZYPanel : MonoBehaviour 
{
	public bool bIsOpen
	{
		get
		{
			return gameObject.activeSelf;
		}
		set
		{
			gameObject.SetActive(value);
		}
	}
}
