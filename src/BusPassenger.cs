/*
 * Keeps the bus's passenger count, adding when picking and subtracting otherwise, and shows it in
 * the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class BusPassenger : MonoBehaviour
{
	public Text passenger_text;
	public int passenger_count;

	public void UpdatePassenger (int count, bool pick)
	{
		if (pick) {
			passenger_count += count;
		} else {
			passenger_count -= count;
		}
		passenger_text.text = passenger_count.ToString ();
	}
}
