using UnityEngine;

[System.Serializable]
public class ItemUIController : MonoBehaviour
{

	//shows which item was taken and, unless playerIndex is -1, by which player
	public virtual void  ShowItemUI (string itemTag, int playerIndex)
	{
		UnityEngine.UI.Text itemText = GetComponent<UnityEngine.UI.Text> ();
		// Index 0 shows as Player 1, e.g. "Player 1: ItemLonger"; -1 shows the tag alone.
		if (playerIndex == -1)
			itemText.text = itemTag;
		else
			itemText.text = "Player " + (playerIndex + 1) + ": " + itemTag;
	}
}
