/*
 * Creates the shared history data in Awake, then builds ten history icons in Start and refreshes
 * all of them on SetResult.
 */
using UnityEngine;

public class ZYHistoryController : MonoBehaviour 
{
	public static ZYHistoryController main;
	public ZYHistoryIcon[] his = new ZYHistoryIcon[10] ;

	void Awake()
	{
		ZYDefines.CreateHistory();
		main = this;
	}

	void Start()
	{
		for( int i=0; i<his.Length; i++ )
		{
			his[i] = ZYHistoryIcon.Instantiate(i, transform);
			his[i].SetResult();
		}
	}

	public void SetResult()
	{
		for( int i=0; i<his.Length; i++ )
		{
			// Reactivates each icon before refreshing it.
			his[i].gameObject.SetActive(true);
			his[i].SetResult();
		}
	}
}
