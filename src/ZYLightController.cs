/*
 * Builds 24 lights and refreshes their colours from ZYDefines.nLights, one light per 0.1 seconds,
 * so a full pass takes about 2.4 s before the invoke cancels itself.
 */
using UnityEngine;

public class ZYLightController : MonoBehaviour 
{
	public static ZYLightController main;

	private int uIndex;
	public ZYLight[] gbjLights = new ZYLight[24] ;

	public float fRadius = 40;

	void Awake()
	{
		main = this;
	}

	void Start () 
	{
		for( int i=0; i<24; i++ )
		{
			gbjLights[i] = ZYLight.Instantiate(i, fRadius, transform);
		}
		InvokeRepeating("Updating", 0, 0.1f);
	}

	void Updating()
	{
		gbjLights[uIndex].cLight = ZYDefines.GetColorByID(ZYDefines.nLights[uIndex]);
		gbjLights[uIndex].bIsFlashing = false;

		uIndex++;
		if( uIndex >= 24 )
		{
			uIndex = 0;
			CancelInvoke();
		}
	}

	public void UpdateLight()
	{
		InvokeRepeating("Updating", 0, 0.1f);
		uIndex = 0;
	}

	public void PlayFlashing(bool b)
	{
		// Flashes the light at the current result's wheel position.
		gbjLights[ZYDefines.zyResult.nWheelPos[ZYDefines.nResultIndex]].bIsFlashing = b;
	}
}
