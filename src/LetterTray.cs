/*
 * Builds a fixed grid of letter tiles and, for each answer, fills them with the answer's letters
 * plus random decoys, then shuffles them. letterIndex marks answer tiles with their position in
 * the answer and marks decoys with -1, and isRemoved marks decoys that were taken away. Taps go
 * through MoveLetter to LetterSlots.AddLetter. The two hint methods use these marks: one places an
 * unmatched answer tile as a fixed letter, and the other hides a decoy.
 */
using UnityEngine;
using System.Collections.Generic;

public class LetterTray : MonoBehaviour
{
	public GameObject goLetterTile;
	public LetterSlots letterSlots;

	private List<GameObject> tileList;
	
	private string correctAnswer;
	private string lettersRemaining;
	
	private int numLetters = 14;
	private int numLettersPerRow = 7;
	
	private Vector2 gridSize = new Vector2(88f, 88f);

	private string[] letterCodes = {"A","B","C","D","E","F","G","H","I","J","K","L","M","N","O","P","Q","R","S","T","U","V","W","X","Y","Z"};
	
	void Start()
	{
		correctAnswer = string.Empty;
		lettersRemaining = string.Empty;
		tileList = new List<GameObject>();
		
		int numRows = Mathf.CeilToInt((float)numLetters / (float)numLettersPerRow);
		// Centres the grid: 14 tiles in rows of 7 give 2 rows, so tile 9 sits at x = -264 + 2*88 =
		// -88 and y = -44 + 1*88 = 44.
		Vector3 leftPosition = new Vector3((numLettersPerRow - 1) * gridSize.x * -0.5f, (numRows - 1) * gridSize.y * -0.5f, 0f);
		
		for(int i = 0; i < numLetters; i++) {
			GameObject goLetterTileInstance = (GameObject)Instantiate(goLetterTile);
			goLetterTileInstance.transform.parent = transform;
			goLetterTileInstance.transform.localPosition = leftPosition+new Vector3((i % numLettersPerRow) * gridSize.x, Mathf.Floor(i / numLettersPerRow) * gridSize.y, 0f);
			tileList.Add(goLetterTileInstance);
		}
	}
	
	void Update()
	{
	}
	
	public void SetAnswer(string answer)
	{
		correctAnswer = answer;
		lettersRemaining = correctAnswer;
		
		foreach(GameObject goLetter in tileList) {
			goLetter.SetActive(true);
			TextMesh label = (TextMesh)goLetter.transform.Find("label").GetComponent("TextMesh");
			int letterIndex = UnityEngine.Random.Range(0, letterCodes.Length);
			label.text = letterCodes[letterIndex];
			
			((LetterTile)goLetter.GetComponent("LetterTile")).letterIndex = -1;
			((LetterTile)goLetter.GetComponent("LetterTile")).isRemoved = false;
			((LetterTile)goLetter.GetComponent("LetterTile")).goSlot = null;
			((LetterTile)goLetter.GetComponent("LetterTile")).isInCorrectPositionFlag = false;
		}
		// Overwrites the first tiles with the answer in order, so the answer can have at most as
		// many letters as there are tiles.
		for(int i = 0; i < answer.Length; i++) {
			GameObject goLetter = tileList[i];
			((TextMesh)goLetter.transform.Find("label").GetComponent("TextMesh")).text = answer.Substring(i, 1);
			((LetterTile)goLetter.GetComponent("LetterTile")).letterIndex = i;
		}

		// Swaps the label and the letterIndex together, so each tile keeps both its letter and its
		// role after the shuffle.
		foreach(GameObject goLetter1 in tileList) {
			GameObject goLetter2 = tileList[UnityEngine.Random.Range(0, tileList.Count-1)];
			string temp = ((TextMesh)goLetter1.transform.Find("label").GetComponent("TextMesh")).text;
			((TextMesh)goLetter1.transform.Find("label").GetComponent("TextMesh")).text = ((TextMesh)goLetter2.transform.Find("label").GetComponent("TextMesh")).text;
			((TextMesh)goLetter2.transform.Find("label").GetComponent("TextMesh")).text = temp;
			
			int tempIndex = ((LetterTile)goLetter1.GetComponent("LetterTile")).letterIndex;
			((LetterTile)goLetter1.GetComponent("LetterTile")).letterIndex = ((LetterTile)goLetter2.GetComponent("LetterTile")).letterIndex;
			((LetterTile)goLetter2.GetComponent("LetterTile")).letterIndex = tempIndex;
		}
	}
	
	public void MoveLetter(GameObject go)
	{
		letterSlots.AddLetter(go);
	}
	
	public void AwardCorrectLetter()
	{
		foreach(GameObject goLetter in tileList) {
			LetterTile script = (LetterTile)goLetter.GetComponent("LetterTile");
			// Picks the first answer tile that is not yet matched. If that tile is hidden, it sits
			// in a slot, which is emptied first.
			if(script.letterIndex != -1 && !script.isInCorrectPositionFlag) {
				if(!goLetter.activeSelf) {script.goSlot.SendMessage("RemoveLetter");}
				goLetter.SetActive(true);
				// Hint placement marks the slot as fixed, so the player cannot tap this letter
				// back out.
				letterSlots.AddLetter(goLetter, true);
				break;
			}
		}
	}
	
	public void TakeAwayWrongLetter()
	{
		int startIndex = UnityEngine.Random.Range(0, tileList.Count - 1);
		
		// Walks the list cyclically from a random start, so a random decoy is chosen while each
		// tile is still checked at most once.
		for(int offset = 0; offset < tileList.Count; offset++) {
			GameObject goLetter = tileList[(startIndex + offset) % tileList.Count];
			LetterTile script = (LetterTile)goLetter.GetComponent("LetterTile");
			if(script.letterIndex == -1 && !script.isRemoved) {
				script.isRemoved = true;
				// A hidden tile sits in its slot; goSlot alone may name a slot that it has left.
				if(!goLetter.activeSelf) {script.goSlot.SendMessage("RemoveLetter");} 
				goLetter.SetActive(false);
				break;
			}
		}
	}
	
	public int NumberOfRemainingLetters()
	{
		int numRemaining = 0;
		for(int i = 0; i < tileList.Count; i++) {
			GameObject goLetter = tileList[i];
			LetterTile script = (LetterTile)goLetter.GetComponent("LetterTile");
			// Counts only the decoys still available; answer tiles are never counted.
			if(!script.isRemoved && script.letterIndex == -1) {
				numRemaining++;
			}
		}
		return numRemaining;
	}
}
