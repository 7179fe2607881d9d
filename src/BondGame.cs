/*
 * Singleton that holds the three selected gun-part slots and decides when the result screen can be
 * shown. Each slot is an index into an array of objects carrying LockItem and UI2DSprite
 * components; BondSwitcher changes the indices and then calls EnableState. Awake also keeps the
 * screen from sleeping.
 */
using UnityEngine;

public class BondGame : MonoBehaviour 
{

	public static BondGame Instance;

	public GameObject selectContainer;
	public GameObject resultContainer;

	public UI2DSprite gunPart01;
	public int indexPart01;
	public GameObject[] gunPartList01;

	public UI2DSprite gunPart02;
	public int indexPart02;
	public GameObject[] gunPartList02;

	public UI2DSprite gunPart03;
	public int indexPart03;
	public GameObject[] gunPartList03;

	public UI2DSprite resultPart01;
	public UI2DSprite resultPart02;
	public UI2DSprite resultPart03;

	public GameObject start;
	public AudioClip resultSound;
	public AudioClip failedSound;


	void Awake()
	{
		Instance = this;
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		
	}

	// Use this for initialization
	void Start () 
	{
		selectContainer.SetActive(true);
		resultContainer.SetActive(false);
	}

	public void EnableState()
	{
		// The start button is lit and clickable only when the selected item in all three slots is
		// marked available.
		if ((gunPartList01[indexPart01].GetComponent<LockItem>().available) && (gunPartList02[indexPart02].GetComponent<LockItem>().available) && (gunPartList03[indexPart03].GetComponent<LockItem>().available))
		{
			start.GetComponent<UI2DSprite>().color = Color.white;
			start.GetComponent<BoxCollider>().enabled = true;
		}
		else
		{
			start.GetComponent<UI2DSprite>().color = Color.gray;
			start.GetComponent<BoxCollider>().enabled = false;
		}
	}

	public void GenerateResult()
	{
		// The availability check runs again here, so a failed attempt only plays failedSound and
		// leaves the select screen showing.
		if ((gunPartList01[indexPart01].GetComponent<LockItem>().available) && (gunPartList02[indexPart02].GetComponent<LockItem>().available) && (gunPartList03[indexPart03].GetComponent<LockItem>().available))
		{
			// Copies each chosen part's sprite into the result view before the containers are
			// swapped.
			resultPart01.sprite2D = gunPartList01[indexPart01].GetComponent<UI2DSprite>().sprite2D;
			resultPart02.sprite2D = gunPartList02[indexPart02].GetComponent<UI2DSprite>().sprite2D;
			resultPart03.sprite2D = gunPartList03[indexPart03].GetComponent<UI2DSprite>().sprite2D;

			selectContainer.SetActive(false);
			resultContainer.SetActive(true);

			BondAudioPlayer.Instance.PlaySound(resultSound);
		}
		else
		{
			BondAudioPlayer.Instance.PlaySound(failedSound);
		}
	}

}
