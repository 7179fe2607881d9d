/*
 * Steps one gun-part slot of BondGame backward or forward, wrapping at both ends, with the slot
 * chosen by part (1 to 3). It reads BondGame.Instance in Start, which relies on the Awake of
 * BondGame having run first. Every switch ends by calling EnableState, so the start button follows
 * the new selection.
 */
using UnityEngine;

public class BondSwitcher : MonoBehaviour 
{
	private BondGame gs;

	public int part;
	private int prevIndexPart01;
	private int prevIndexPart02;
	private int prevIndexPart03;
	private int maxIndex;

	// Use this for initialization
	void Start () 
	{
		gs = BondGame.Instance;
		// Parts 1 and 2 pick their own lists; any other value takes the length of list 3.
		maxIndex = (part == 1 ? gs.gunPartList01 : part == 2 ? gs.gunPartList02 : gs.gunPartList03).Length-1;


		gs.gunPartList01[0].SetActive(true);
		gs.gunPartList02[0].SetActive(true);
		gs.gunPartList03[0].SetActive(true);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void SwitchBack()
	{
		if (part == 1)
		{
			prevIndexPart01 = gs.indexPart01;
			
			// Wraps below zero: with four items, maxIndex is 3, and stepping back from 0 lands on
			// 3.
			if (gs.indexPart01 == 0)
			{
				gs.indexPart01 = maxIndex;
			}
			else
			{
				gs.indexPart01--;
			}
			
			// The old item is hidden before the new one is shown, so with a one-item list the same
			// object ends up active.
			gs.gunPartList01[prevIndexPart01].SetActive(false);
			gs.gunPartList01[gs.indexPart01].SetActive(true);
		}
		else if (part == 2)
		{
			prevIndexPart02 = gs.indexPart02;
			
			if (gs.indexPart02 == 0)
			{
				gs.indexPart02 = maxIndex;
			}
			else
			{
				gs.indexPart02--;
			}
			
			gs.gunPartList02[prevIndexPart02].SetActive(false);
			gs.gunPartList02[gs.indexPart02].SetActive(true);
		}
		else if (part == 3)
		{
			prevIndexPart03 = gs.indexPart03;
			
			if (gs.indexPart03 == 0)
			{
				gs.indexPart03 = maxIndex;
			}
			else
			{
				gs.indexPart03--;
			}
			
			gs.gunPartList03[prevIndexPart03].SetActive(false);
			gs.gunPartList03[gs.indexPart03].SetActive(true);
		}

		gs.EnableState();
	}

	public void SwitchForward()
	{
		if (part == 1)
		{
			prevIndexPart01 = gs.indexPart01;
			
			// Wraps past the end: stepping forward from maxIndex returns to 0.
			if (gs.indexPart01 == maxIndex)
			{
				gs.indexPart01 = 0;
			}
			else
			{
				gs.indexPart01++;
			}
			
			gs.gunPartList01[prevIndexPart01].SetActive(false);
			gs.gunPartList01[gs.indexPart01].SetActive(true);
		}
		else if (part == 2)
		{
			prevIndexPart02 = gs.indexPart02;
			
			if (gs.indexPart02 == maxIndex)
			{
				gs.indexPart02 = 0;
			}
			else
			{
				gs.indexPart02++;
			}
			
			gs.gunPartList02[prevIndexPart02].SetActive(false);
			gs.gunPartList02[gs.indexPart02].SetActive(true);
		}
		else if (part == 3)
		{
			prevIndexPart03 = gs.indexPart03;
			
			if (gs.indexPart03 == maxIndex)
			{
				gs.indexPart03 = 0;
			}
			else
			{
				gs.indexPart03++;
			}
			
			gs.gunPartList03[prevIndexPart03].SetActive(false);
			gs.gunPartList03[gs.indexPart03].SetActive(true);
		}

		gs.EnableState();
	}
}
