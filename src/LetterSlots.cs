/*
 * A row of answer slots, rebuilt by SetAnswer with one slot per answer letter. AddLetter places a
 * tile into a slot and records on the tile its slot and whether it matches there. It then runs
 * CheckAnswer, which acts only once every slot is filled: it either starts the shared wrong flash
 * or reports success to MainLogic.
 */
using UnityEngine;
using System.Collections.Generic;

public class LetterSlots : MonoBehaviour
{
	public GameObject goLetterSlot;
	
	private List<GameObject> slotList;
	
	private string answer;
	private bool isCorrectFlag;
	
	private int numSlots = 4;
	
	private Vector2 gridSize = new Vector2(56f, 56f);
	
	public static bool isWrongFlag;
	public static float wrongStartTime;
	
	void Start()
	{
		slotList = new List<GameObject>();
		isCorrectFlag = false;
		// Starting 1000 s in the past keeps LetterSlot from flashing before any wrong answer has
		// happened.
		wrongStartTime = Time.time-1000f;
	}
	
	void Update()
	{
	}
	
	public bool AddLetter(GameObject goLetter, bool mustMatchFlag = false)
	{
		int slotIndex = 0;
		foreach(GameObject goSlot in slotList) {
			LetterSlot script = (LetterSlot)goSlot.GetComponent("LetterSlot");
			string answerAtSlotIndex = answer.Substring(slotIndex, 1);
			string letterAtSlotIndex = ((TextMesh)goLetter.transform.Find("label").GetComponent("TextMesh")).text;
			
			// A normal tap takes the first empty slot. Hint placement (mustMatchFlag) takes the
			// first slot whose answer letter equals the tile's letter and does not already show
			// it, evicting any tile there. For the answer "BOB" and a hint tile "B", slot 0 is
			// chosen unless it already shows B, in which case slot 2 is chosen.
			if(script.IsEmpty() && !mustMatchFlag || (mustMatchFlag && answerAtSlotIndex == letterAtSlotIndex && script.label.text != answerAtSlotIndex)) {
				if(!script.IsEmpty()) {script.SendMessage("RemoveLetter");}
				
				goLetter.SendMessage("SetMatchResult", (letterAtSlotIndex == answerAtSlotIndex));
				goLetter.SendMessage("SetSlot", goSlot);
				script.SetLetter(goLetter, mustMatchFlag);
				CheckAnswer();
				return true;
			}
			slotIndex++;
		}
		// False when no slot qualifies, for example when a normal tap finds every slot full.
		return false;
	}
	
	void CheckAnswer()
	{
		int slotIndex = 0;
		bool hasError = false;
		foreach(GameObject goSlot in slotList) {
			TextMesh label = (TextMesh)goSlot.transform.Find("label").GetComponent("TextMesh");
			string letter = label.text;
			// An empty slot means the answer is incomplete, so neither the wrong flash nor success
			// fires.
			if(letter == string.Empty) {return;}
			if(letter != answer.Substring(slotIndex, 1)) {hasError = true;}
			slotIndex++;
		}
		
		if(hasError) {
			wrongStartTime = Time.time;
			isWrongFlag = true;
			
			AudioLogic.Play("AnswerWrong");
		} else {
			MainLogic.AnswerCorrect();
		}
	}
	
	public int NumberOfEmptySlots()
	{
		int numEmptySlots = 0;
		
		foreach(GameObject goSlot in slotList) {
			TextMesh label = (TextMesh)goSlot.transform.Find("label").GetComponent("TextMesh");
			string letter = label.text;
			if(letter == string.Empty) {numEmptySlots++;}
		}
		return numEmptySlots;
	}
	
	public void SetAnswer(string newAnswer)
	{
		answer = newAnswer;
		
		isCorrectFlag = false;
		isWrongFlag = false;
		
		foreach(GameObject goSlot in slotList) {Destroy(goSlot);}
		slotList.Clear();
		
		numSlots = answer.Length;
		
		// Centres the row: with four slots 56 wide, x runs -84, -28, 28, 84 and y is -28.
		Vector3 leftPosition = new Vector3((numSlots - 1) * gridSize.x * -0.5f, gridSize.y * -0.5f, 0f);
		for(int i = 0; i < numSlots; i++) {
			GameObject goLetterSlotInstance = (GameObject)Instantiate(goLetterSlot);
			goLetterSlotInstance.transform.parent = transform;
			goLetterSlotInstance.transform.localPosition = leftPosition+new Vector3(i*gridSize.x,0f,0f);
			slotList.Add(goLetterSlotInstance);
		}
	}
}
