/*
 * Shows a random icon in each slot with no repeats and replays each slot's animation, redrawing
 * every 5 seconds while updating is on. link_index keeps the chosen indices, so GameLinks opens
 * the link paired with the icon in slot 0, 1 or 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomIconsHandling : MonoBehaviour
{

	public int maximum_icons; //number of icons in spritesheet 
	public Image[] icon_positions;
	Animation[] anim;
	public Sprite[] icons;
	public string[] links;
	int[] link_index;
	bool update_icon;
	int count;
	float time;
	bool check;

	void Start ()
	{
		 
		anim = new Animation[icon_positions.Length]; 
		link_index = new int[icon_positions.Length]; 
		for (int i = 0; i < anim.Length; i++) {
			anim [i] = icon_positions [i].GetComponent<Animation> ();
		}
	}

	void Update ()
	{
		
		if (update_icon) {
			time += Time.deltaTime;
			if (time >= 5) {
				UpdateIcons ();
			}
		}
	}

	public void StartUpdateIcon ()
	{
		update_icon = true;
		UpdateIcons ();
	}

	public void StopUpdateIcon ()
	{
		update_icon = false;
	}

	public void UpdateIcons ()
	{
		
		time = 0;
		for (int i = 0; i < icon_positions.Length; i++) {
			link_index [i] = -1; 
			icon_positions [i].sprite = null;
			anim [i].Stop ();
		}

		link_index [0] = -1;

		for (int i = 0; i < icon_positions.Length; i++) {
			link_index [i] = DuplicationCheck (i);

			icon_positions [i].sprite = icons [link_index [i]];
			anim [i].Play ();
		}

	}

	/// <summary>
	/// Picks an index not used by earlier slots. In the scan a match sets j to -1, which the loop's
	/// decrement turns into -2, so j ends at -1 only when no earlier slot holds rand; for example
	/// with earlier slots 3 and 5, drawing 5 ends at -2 and draws again.
	/// </summary>
	public int DuplicationCheck (int index)
	{
		
		bool check = true;
		int rand = 0;

		if (index == 0) {
			rand = Random.Range (0, maximum_icons);
		}

		while (check && index > 0) {
			
			rand = Random.Range (0, maximum_icons);

			int j;
			for (j = index - 1; j >= 0; j--) {
				if (rand == link_index [j]) {
					j = -1;
				}
			}

			if (j == -1) {
				check = false;
				break;
			}
		}

		return rand;
	}


	public void GameLinks (string name)
	{
		if (name == "Game1") {
			Application.OpenURL (links [link_index [0]]);
		} else if (name == "Game2") {
			Application.OpenURL (links [link_index [1]]);
		} else if (name == "Game3") {
			Application.OpenURL (links [link_index [2]]);
		}
	}

}
