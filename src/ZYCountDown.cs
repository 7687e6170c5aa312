/*
 * Writes the countdown's remaining number as the label's text.
 */
using UnityEngine;

public class ZYCountDown : MonoBehaviour 
{
	public void SetCountdown(int n)
	{
		guiText.text = n.ToString();
	}
}
