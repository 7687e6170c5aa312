using UnityEngine;
using System.Collections.Generic;

public class ZYRollTextController : MonoBehaviour 
{
	public static ZYRollTextController main;
	// Screen widths a second.
	public float fSpeed = 0.2f;
	Queue<string> queTexts = new Queue<string>();

	void Awake()
	{
		main = this;
	}

	public void Add(int uType, string sText)
	{
		queTexts.Enqueue(sText);
	}

	/// <summary>
	/// The text enters at the right edge and scrolls left; once it is gone the next one comes.
	/// </summary>
	void Update()
	{
		Vector3 pos = transform.localPosition;
		pos.x -= fSpeed*Time.deltaTime;
		if( pos.x < -0.5f || guiText.text == "" )
		{
			guiText.text = queTexts.Count > 0 ? queTexts.Dequeue() : "";
			pos.x = 1;
		}
		transform.localPosition = pos;
	}
}
