using UnityEngine;

/// <summary>
/// A lamp of the ring: slot i stands at i*15 degrees on a circle.
/// </summary>
public class ZYLight : MonoBehaviour 
{
	public bool bIsFlashing;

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

	public static ZYLight Instantiate(int i, float fRadius, Transform parent)
	{
		GameObject gbj = Instantiate(Resources.Load("Prefabs/light"), Vector3.zero, Quaternion.identity) as GameObject;
		gbj.name = "light" + i;
		gbj.transform.parent = parent;
		float f = i*15*Mathf.Deg2Rad;
		gbj.transform.localPosition = new Vector3(Mathf.Sin(f)*fRadius, 0, Mathf.Cos(f)*fRadius);
		return gbj.GetComponent<ZYLight>();
	}

	void Update()
	{
		renderer.enabled = !bIsFlashing || Mathf.Repeat(Time.time, 0.4f) < 0.2f;
	}
}
