using UnityEngine;

/// <summary>
/// The animal stand: 24 animals, slot j holding animal j%4+1 at j*15 degrees, under the ring.
/// </summary>
public class ZYStandController : MonoBehaviour 
{
	public static ZYStandController main;
	public float fRadius = 30;
	public float fTime = 3;
	public Transform[] tranAnimals = new Transform[24];
	int nSlot;
	float fFrom;
	float fTo;
	float fTimeCounter;

	void Awake()
	{
		main = this;
	}

	void Start()
	{
		for( int i=0; i<24; i++ )
		{
			GameObject gbj = Instantiate(Resources.Load("Prefabs/animal"), Vector3.zero, Quaternion.identity) as GameObject;
			gbj.name = "animal" + (i%4+1);
			gbj.transform.parent = transform;
			float f = i*15*Mathf.Deg2Rad;
			gbj.transform.localPosition = new Vector3(Mathf.Sin(f)*fRadius, 0, Mathf.Cos(f)*fRadius);
			tranAnimals[i] = gbj.transform;
		}
	}

	/// <summary>
	/// Picks a slot of the result's animal and turns, against the pointer, until it is under the
	/// pointer's slot.
	/// </summary>
	public void StartRound()
	{
		nSlot = ZYDefines.zyResult.nAnimals[ZYDefines.nResultIndex]-1 + 4*Mathf.FloorToInt(Random.value*6);
		fFrom = Mathf.Repeat(fTo, 360);
		fTo = (ZYDefines.zyResult.nWheelPos[ZYDefines.nResultIndex] - nSlot)*15 - 720;
		fTimeCounter = 0;
	}

	public void DoRound()
	{
		fTimeCounter += Time.deltaTime;
		float p = 1-Mathf.Clamp01(fTimeCounter/fTime);
		transform.localEulerAngles = new Vector3(0, Mathf.Lerp(fFrom, fTo, 1-p*p*p), 0);
	}

	/// <summary>
	/// The winner leaves the stand for the centre, where it celebrates; false brings it back.
	/// </summary>
	public void ToCenter(bool b)
	{
		tranAnimals[nSlot].gameObject.SetActive(!b);
		ZYAnimalCelebrateController.main.gameObject.SetActive(b);
		if( b )
		{
			ZYAnimalCelebrateController.main.ShowAnimal(ZYDefines.zyResult.nAnimals[ZYDefines.nResultIndex]-1);
		}
	}
}
