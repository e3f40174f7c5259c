/*
 * One answer slot that shows a copy of a tile's letter while the tile itself is hidden. Tapping a
 * filled slot that is not fixed sends the tile back to the tray, while fixed letters placed by
 * hints lose their background and are drawn in colorFixed. All slots read the shared wrong flag
 * and start time in LetterSlots, so a wrong answer recolours and flashes every label together.
 */
using UnityEngine;

public class LetterSlot : MonoBehaviour
{
	public TextMesh label;
	
	private GameObject goBackgroundImage;
	private GameObject goLetter;
	private bool isEmptyFlag;
	private bool isFixedFlag;
	private float timeSinceWrong;
	
	private float flashDuration = 1.0f;
	private float flashSpeed = 10f;
	private Color colorNormal = Color.white;
	private Color colorWrong = Color.red;
	private Color colorFixed = new Color(0.64705884f, 0.42745098f, 0.62352943f, 1.0f);
	
	void Start()
	{
		goBackgroundImage = transform.Find("background").gameObject;
		label = (TextMesh)transform.Find("label").GetComponent("TextMesh");
		label.text = string.Empty;
		label.GetComponent<Renderer>().material.color = colorNormal;
		isEmptyFlag = true;
		isFixedFlag = false;
	}
	
	void Update()
	{
		float timeSinceWrong = Time.time - LetterSlots.wrongStartTime;
		Color newColor = LetterSlots.isWrongFlag ? colorWrong : colorNormal;
		
		if(isFixedFlag) {newColor = colorFixed;}
		
		// For a second after a wrong answer the label alternates white and red every 0.1 s: at
		// 0.25 s floor(2.5) = 2 is even, so it is white. This overrides both the fixed and the
		// wrong colour.
		if(timeSinceWrong < flashDuration) {
			newColor = ((Mathf.FloorToInt(timeSinceWrong * flashSpeed) % 2) == 0) ? Color.white : Color.red;
		}
		
		label.GetComponent<Renderer>().material.color = newColor;
		goBackgroundImage.GetComponent<Renderer>().enabled = !isFixedFlag;
	}
	
	public void SetLetter(GameObject newGoLetter, bool newIsFixedFlag)
	{
		isFixedFlag = newIsFixedFlag;
		if(isFixedFlag && goLetter != null) {goLetter.SetActive(true);}
		
		label.text = ((TextMesh)newGoLetter.transform.Find("label").GetComponent("TextMesh")).text;
		isEmptyFlag = false;
		goLetter = newGoLetter;
		// Placed tiles are hidden, and the tray treats an inactive tile as one that sits in a
		// slot.
		goLetter.SetActive(false);
	}
	
	public bool IsEmpty()
	{
		return isEmptyFlag;
	}
	
	public void RemoveLetter()
	{
		label.text = string.Empty;
		goLetter.SetActive(true);
		isEmptyFlag = true;
		// Clearing the shared flag returns every label to its normal colour as soon as any letter
		// leaves.
		LetterSlots.isWrongFlag = false;
		goLetter = null;
	}
	
	void OnMouseUp()
	{
		// Hint-placed letters cannot be removed by tapping. A tile sent back is no longer in place.
		if(!isEmptyFlag && !isFixedFlag) {
			label.text = string.Empty;
			goLetter.SetActive(true);
			goLetter.SendMessage("SetMatchResult", false);
			isEmptyFlag = true;
			LetterSlots.isWrongFlag = false;
			goLetter = null;
			
			AudioLogic.Play("ButtonClick");
		}
	}
}
