using UnityEngine;

/// <summary>
/// An award card, or the highlight over one: six slots in a row.
/// </summary>
public class ZYAward : MonoBehaviour 
{
	public float fSpace = 1.2f;

	public void SetPosition(int i)
	{
		transform.localPosition = new Vector3((i-2.5f)*fSpace, 0, 0);
	}

	/// <summary>
	/// Shows nAwards[n] on the face; an index outside nAwards wraps into it, e.g. -1 gives the last.
	/// </summary>
	public void SetAward(int n)
	{
		GetComponent<TextMesh>().text = ZYDefines.nAwards[(int)Mathf.Repeat(n, ZYDefines.nAwards.Length)].ToString();
	}
}
