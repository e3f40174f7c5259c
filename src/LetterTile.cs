/*
 * A tray tile. Tapping it asks its parent to move it into a slot, and the slot logic stores on it,
 * via SendMessage, which slot holds it and whether its letter matches there.
 */
using UnityEngine;

public class LetterTile : MonoBehaviour
{
	public int letterIndex;
	public bool isRemoved;
	public GameObject goSlot;
	public bool isInCorrectPositionFlag;

	void Start()
	{
	}
	
	void Update()
	{
	}
	
	void OnMouseUp()
	{
		transform.parent.SendMessage("MoveLetter", gameObject);
		AudioLogic.Play("ButtonClick");
	}
	
	public void SetSlot(GameObject newSlot)
	{
		goSlot = newSlot;
	}

	public void SetMatchResult(bool flag)
	{
		isInCorrectPositionFlag = flag;
	}
}
