using UnityEngine;
using System.Collections;

public class TurnSymbol : MonoBehaviour
{

	bool check, symbol_active;
	public GameObject[] turn_images;
	public GameObject slow_down_warning;
	bool c;
	int index;

	void Start ()
	{
		c = true;

	}


	void Update ()
	{
		if (symbol_active) {
			// check flips every 0.3 seconds, so the symbol and warning blink until turned off.
			if (c != check) {
				turn_images [index].SetActive (check);
				slow_down_warning.SetActive (check);
				c = check;
				StartCoroutine (wait ());
			}
		}
	}

	IEnumerator wait ()
	{
		yield return new WaitForSeconds (0.3f);
		check = !check;
	}

	public void symbolHandling (bool value, int i)
	{
		symbol_active = value;
		index = i;
		// Switches on the given image only; a later call with another index leaves the previous
		// image unchanged.
		turn_images [index].SetActive (symbol_active);
		slow_down_warning.SetActive (symbol_active);
	}

}
