/*
 * Shows the chosen turn image and slow-down warning and, while active, makes both blink.
 */
using UnityEngine;
using System.Collections;

public class TurnSymbol : MonoBehaviour
{

	bool blink_on, symbol_active;
	public GameObject[] turn_images;
	public GameObject slow_down_warning;
	bool shown;
	int index;

	void Start ()
	{
		shown = true;

	}


	void Update ()
	{
		if (symbol_active) {
			// blink_on flips every 0.3 seconds, so the symbol and warning blink until turned off.
			if (shown != blink_on) {
				turn_images [index].SetActive (blink_on);
				slow_down_warning.SetActive (blink_on);
				shown = blink_on;
				// Each change starts a coroutine that flips blink_on after 0.3 seconds; shown
				// starts true and blink_on false, so the first active frame hides both.
				StartCoroutine (wait ());
			}
		}
	}

	IEnumerator wait ()
	{
		yield return new WaitForSeconds (0.3f);
		blink_on = !blink_on;
	}

	public void symbolHandling (bool value, int i)
	{
		symbol_active = value;
		index = i;
		turn_images [index].SetActive (symbol_active);
		slow_down_warning.SetActive (symbol_active);
	}

}
