/*
 * Shared instance that starts hidden and shows only the animal object at the given index, hiding
 * all others.
 */
using UnityEngine;

public class ZYAnimalCelebrateController : MonoBehaviour 
{
	public static ZYAnimalCelebrateController main;
	public GameObject[] animals;

	void Awake()
	{
		main = this;
		gameObject.SetActive(false);
	}

	public void ShowAnimal(int nAnimal)
	{
		for( int i=0; i<animals.Length; i++ )
		{
			animals[i].SetActive(i==nAnimal);
		}
	}
}
