/*
 * Runs a word-guessing trivia game: it parses a CSV text asset into Question objects, shows one
 * question at a time through photo, audio, category and prompt objects, and hands the answer to
 * the letter tray and letter slots. A string state held in a static field drives the flow: Start
 * sets it to "waiting", the first Update switches it to "playing" and calls StartQuestion, the
 * static AnswerCorrect sets "correct", and Update then shows the result screen until the Continue
 * button starts the next question. Progress and flags persist in PlayerPrefs through LoadData and
 * SaveData, while coins live in DBManager funds and are mirrored to three labels. Button handlers
 * open popups, spend coins on powerups and open external links.
 */
using UnityEngine;
using System.Collections.Generic;
using ChartboostSDK;
using SIS;




// MainLogic

// dependencies:
// - Spinner
// - AudioLogic
// - LetterTray

public class MainLogic : MonoBehaviour
{


	// public vars
	public bool debugModeFlag;
	
	public TextMesh tmDebugText;
	
	public TextAsset questionData;
	
	public GameObject goButtonBack;
	public GameObject goPhoto;
	public GameObject goLetterTray;
	public GameObject goLetterSlots;
	public GameObject goSpinner;
	public GameObject goButtonPlayAudio;
	public GameObject goScreenLargePhoto;
	public GameObject goScreenHowToPlay;
	public GameObject goScreenHome;
	public TextMesh tmScreenHomeNumCoins;
	public GameObject goScreenEnd;
	public TextMesh tmScreenEnd_numCoins;
	public TextMesh tmScreenEnd_questionNumber;
	public GameObject goAudio;
	
	public TextMesh tmQuestionNumber;
	public TextMesh tmCoinsNumber;
	
	
	public GameObject goCategory;
	public TextMesh tmCategory;
	
	public GameObject goHint;
	public TextMesh tmHint;
	
	public GameObject goQuestion;
	public TextMesh tmQuestion;
	
	public GameObject goCorrectAnswerScreen;
	public TextMesh tmCorrectAnswerScreen_answer;
	public TextMesh tmCorrectAnswerScreen_hint;
	public TextMesh tmCorrectAnswerScreen_questionNumber;
	
	public GameObject goPowerupAwardLetter;
	public GameObject goPowerupRemoveLetters;
	public GameObject goPowerupHint;
	public GameObject goButtonFreeCoins;
	
	public GameObject goPowerupPopup_1;
	public GameObject goPowerupPopup_2;
	public GameObject goPowerupPopup_3;
	
	public GameObject goPopupUnlock;
	public GameObject goPopupFirstLaunch;
	public GameObject goPopupRateMe;
	public GameObject goPopupReset;
	public GameObject goPopupFreeCoins;
	
	public GameObject simpleIAPWindow;
	
	// state vars
	private List<Question> questionList;
	private int currentQuestionIndex;
	/// <summary>
	/// Static so that the static AnswerCorrect can change the flow; Update reads it every frame and
	/// acts on "waiting" and "correct".
	/// </summary>
	private static string stateName;
	private Question currentQuestion;
	private bool audioIsPlayingFlag;
	
	
	/// <summary>
	/// Chooses the end-of-game limit in Update: false caps play at lastRegularQuestionIndex, true
	/// allows the whole question list.
	/// </summary>
	private bool extraQuestionsUnlockedFlag;
	/// <summary>
	/// Set when the unlock popup is shown so Update opens it only once; ButtonTapped_buttonPlay
	/// clears it, so it can appear again after returning home and pressing Play.
	/// </summary>
	private bool popupUnlockShownFlag;
	private bool firstLaunchFlag;
	/// <summary>
	/// Defaults to true, so a saved game without this key reads as true in LoadData and gets the
	/// one-time 300-coin bonus in Start.
	/// </summary>
	private bool newVersionFlag_1_4;
	private bool freeCoinsFlag;
	
	/// <summary>
	/// Used as a question count, not an index: with extras locked, the end screen appears once
	/// currentQuestionIndex reaches 110.
	/// </summary>
	private int lastRegularQuestionIndex = 110;




// START
	private void Start()
	{
	    
		// Height over width, e.g. 1136x640 gives 1.775, which passes the check, so both cameras
		// get size 568; lower ratios keep the sizes set in the scene.
		float aspect = (float) Screen.height/ (float) Screen.width;
		if (aspect > 1.5625f) 
		{
			float size = 568.0f ;
			GameObject.Find("/CameraFrontend").GetComponent<Camera>().orthographicSize = size;
			GameObject.Find("/Main Camera").GetComponent<Camera>().orthographicSize = size;
		}
		
		//Insert Chartboost initAd here:
		Chartboost.showInterstitial(CBLocation.locationFromName("InitAd"));		

		
		// init
		stateName = "waiting";
		
		questionList = new List<Question>();
		
		currentQuestionIndex = 0;
		
		audioIsPlayingFlag = false;
		
		
		extraQuestionsUnlockedFlag = false;
		
		popupUnlockShownFlag = false;
		
		firstLaunchFlag = true;
		newVersionFlag_1_4 = true;
		
		freeCoinsFlag = true;
		
		// Registers the spinner object before any Spinner.Show call, because Show and Hide act on
		// that static reference.
		Spinner.SetThis(goSpinner);
		// Hides the spinner opened by ButtonTapped_buttonMore once the more-apps view closes;
		// without this, the spinner stays up until its own timeout.
		Chartboost.didCloseMoreApps += FinishedMoreApps;
		
		
		// LoadData uses the values assigned above as defaults for any PlayerPrefs key not yet
		// saved, so these assignments must come first.
		LoadData();
		
		if (firstLaunchFlag)
		{
		    DBManager.SetFunds("coins", 100);
		}
		
		// Only an existing install gets the bonus. A fresh install has firstLaunchFlag true here
		// and both flags are then cleared and saved below, so it never receives the 300 coins.
		if (newVersionFlag_1_4 && !firstLaunchFlag)
		{
		    newVersionFlag_1_4 = false;
		    DBManager.SetFunds("coins", DBManager.GetFunds("coins") + 300);
		    SaveData();
		}
		
		changeBalanceText(DBManager.GetFunds("coins"));
		
		
		goPopupFirstLaunch.SetActive(firstLaunchFlag);
		
		if (firstLaunchFlag)
		{
		    firstLaunchFlag = false;
		    newVersionFlag_1_4 = false;
		    SaveData();
		}
		
		
		goButtonFreeCoins.SetActive(freeCoinsFlag);
		
		tmQuestionNumber.text = "LEVEL " + (currentQuestionIndex + 1);
		
		
		// show the 5 question ad
		if(currentQuestionIndex == 5) {
			Chartboost.showInterstitial(CBLocation.locationFromName("5QuestionAd"));
		}


		// build question list
		string wholestring = RemoveCommas(questionData.text);
		// A row becomes a question only if it has exactly 10 fields and an integer first field, so
		// header rows and blank lines are dropped. Fields 8 and 9 are read by nothing here.
		string[] lineArray = wholestring.Split('\n');
		foreach(string line in lineArray) 
		{			
			string[] fieldArray = line.Split(',');
			int questionId = 0;
			bool hasId = int.TryParse(fieldArray[0], out questionId);
			
			if (fieldArray.Length == 10 && hasId)
			{
			    string imageName = fieldArray[4];
			    
			    string audioName = fieldArray[5];
			    
			    // A question with audio but no image shows the "audioImage" resource;
			    // ButtonTapped_photo refuses to enlarge such questions because their audioName is
			    // set.
			    if (imageName == string.Empty && audioName != string.Empty)
			    {
			        imageName = "audioImage";
			    }
			    
			    string question = fieldArray[2];
			    // Restores commas that RemoveCommas turned into "|" inside quoted fields; only the
			    // question, reference and web link get this treatment.
			    question = question.Replace("|", ",");
			    
			    string reference = fieldArray[6];
			    reference = reference.Replace("|", ",");
			    
			    string webLink = fieldArray[7];
			    webLink = webLink.Replace("|", ",");
		
			    // Answers are stored upper-cased before they reach the letter tray and slots.
			    questionList.Add(new Question(questionId, fieldArray[1], question, fieldArray[3].ToUpper(), imageName, fieldArray[5], reference, webLink));
			}
			
			
		}
		
		goCorrectAnswerScreen.SetActive(false);
		simpleIAPWindow.SetActive(false);
		
		goPowerupPopup_1.SetActive(false);
		goPowerupPopup_2.SetActive(false);
		
		goButtonBack.SetActive(false);
		
		
		goScreenHome.SetActive(true);
	}
	
	private void FinishedMoreApps()
	{
	    Spinner.Hide();
	}
	
	/// <summary>
	/// Walks the CSV one character at a time. Each double quote toggles the quoted state and is
	/// dropped, and any comma inside quotes becomes "|" so Split(',') keeps the field whole; for
	/// example 1,"a, b",X becomes 1,a| b,X.
	/// </summary>
	private string RemoveCommas(string text)
	{
	    string texto = string.Empty;
	    
	    bool isQuotedFlag = false;
	    
	    for (int i = 0; i < text.Length; i++)
	    {
	        string ch = text.Substring(i, 1);
	        
	        if (isQuotedFlag && ch == ",")
		    {
		        ch = "|";
		    }
	        
	        if (ch == "\"")
		    {
		        isQuotedFlag = !isQuotedFlag;
		    }
		    else
		    {
		        texto += ch;
		    }
	    }
	    
	    return texto;
	}

// START QUESTION
	private void StartQuestion()
	{
	    // Index 19 shows the rate popup; every other index with remainder 3 when divided by 4 (3,
	    // 7, 11, ...) shows an interstitial instead.
	    if (currentQuestionIndex == 19)
	    {
	        goPopupRateMe.SetActive(true);
	    }
	    else if (currentQuestionIndex % 4 == 3)
	    {
	        Chartboost.showInterstitial(CBLocation.locationFromName("Every8QuestionAd"));
	    }
	    
		// The modulo wraps indices past the end of the list back to the start. An empty list makes
		// it throw DivideByZeroException.
		currentQuestion = questionList[currentQuestionIndex % questionList.Count];
		
		
		if (currentQuestion.imageName == string.Empty)
		{
		    goPhoto.GetComponent<Renderer>().enabled = false;
		}
		else
		{
			goPhoto.GetComponent<Renderer>().material.mainTexture = Resources.Load("Images/" + currentQuestion.imageName) as Texture;
			goPhoto.GetComponent<Renderer>().enabled = true;
		}

		
		if (currentQuestion.audioName == string.Empty)
		{
		    goButtonPlayAudio.SetActive(false);
		}
		else
		{
			goAudio.GetComponent<AudioSource>().clip = Resources.Load("Audio/" + currentQuestion.audioName) as AudioClip;
			goButtonPlayAudio.SetActive(true);
		}

		
		if (currentQuestion.category != string.Empty)
		{
		    goCategory.SetActive(true);
		    tmCategory.text = currentQuestion.category;
		}
		else
		{
		    goCategory.SetActive(false);
		}
		
		
		if (currentQuestion.question != string.Empty)
		{
		    goQuestion.SetActive(true);
		    tmQuestion.text = currentQuestion.question;
		}
		else
		{
		    goQuestion.SetActive(false);
		}
		
		// The hint text is filled in now but kept hidden until the hint powerup turns goHint on.
		tmHint.text = currentQuestion.reference;
		
		goHint.SetActive(false);
		
		tmCorrectAnswerScreen_hint.text = currentQuestion.reference;

		
		// set answer in letter tray
		goLetterTray.SendMessage("SetAnswer", currentQuestion.answer);
		
		// set answer in letter slots
		goLetterSlots.SendMessage("SetAnswer", currentQuestion.answer);
		
		
		// Persists the current index so a relaunch resumes at this question. This is also where
		// the increment made on a correct answer is first saved.
		SaveData();
	}



// UPDATE
	private void Update()
	{
	
		tmDebugText.gameObject.SetActive(debugModeFlag);
		if (debugModeFlag)
		{
		    if (Input.GetKeyDown("n"))
		    {
		        currentQuestionIndex++;
		        StartQuestion();
		    }
		    else if (Input.GetKeyDown("j"))
		    {
		        currentQuestionIndex += 10;
		        StartQuestion();
		    }
		    else if (Input.GetKeyDown("p"))
		    {
		        currentQuestionIndex--;
		        StartQuestion();
		    }
		}
		
		
		// Example: with extras locked and index 110, maxQuestionCount is 110, so endScreenFlag is
		// true and the end screen covers play.
		int maxQuestionCount = (extraQuestionsUnlockedFlag)?questionList.Count:lastRegularQuestionIndex;
		bool endScreenFlag = (currentQuestionIndex >= maxQuestionCount);
		goScreenEnd.SetActive(endScreenFlag);
		
		if (!popupUnlockShownFlag && endScreenFlag && !extraQuestionsUnlockedFlag)
		{
		    popupUnlockShownFlag = true;
		
		    goPopupUnlock.SetActive(true);
		}
		
		
		if (stateName == "waiting")
		{
			stateName = "playing";
			StartQuestion();
		}
		
		// currentQuestion is set by the first StartQuestion just above.
		goPowerupHint.SetActive(!goHint.active && currentQuestion.reference != string.Empty);
		// The remove-letters powerup button stays visible while the tray reports at least one
		// letter left to remove.
		int numLettersToRemove = ((LetterTray) goLetterTray.GetComponent("LetterTray")).NumberOfRemainingLetters();
		goPowerupRemoveLetters.SetActive(numLettersToRemove > 0);
		
		
		
		if (stateName == "correct")
		{
		    audioIsPlayingFlag = false;
		    goButtonPlayAudio.SetActive(false);
		    goAudio.GetComponent<AudioSource>().Stop();

		    goCorrectAnswerScreen.SetActive(true);
			
		    goButtonBack.SetActive(false);
			
			stateName = "waitingForContinue";
			
			// Advancing the index here makes the level labels below show the next level while the
			// result screen is up; StartQuestion only runs again when Continue is tapped.
			currentQuestionIndex++;
			

			// Spaces out the answer for display, e.g. "MOSES" becomes "M O S E S". An empty answer
			// would throw at Substring(0, 1).
			string text = currentQuestion.answer.Substring(0, 1);
			for (int q = 1; q < currentQuestion.answer.Length; q++)
			{
			    text += " " + currentQuestion.answer.Substring(q, 1);
			} 
			tmCorrectAnswerScreen_answer.text = text;

			// Each correct answer adds 3 coins through DBManager and refreshes all balance labels.
			AddCoins(3);
		}
		
	    tmCorrectAnswerScreen_questionNumber.text = string.Empty + (currentQuestionIndex + 1);
	    tmQuestionNumber.text = "LEVEL " + (currentQuestionIndex + 1);
	    
	    tmScreenEnd_questionNumber.text = tmQuestionNumber.text;
	    
	    
	    // Brings the play button back once the AudioSource has stopped by itself after
	    // ButtonTapped_buttonPlayAudio.
	    if (audioIsPlayingFlag)
	    {
	        if (!goAudio.GetComponent<AudioSource>().isPlaying)
	        {
	            goButtonPlayAudio.SetActive(true);
	            audioIsPlayingFlag = false;
	        }
	    }
	}
	
	
	
	
	






// LOAD DATA / SAVE DATA
	private void LoadData()
	{
		currentQuestionIndex = PlayerPrefs.GetInt("currentQuestionIndex", currentQuestionIndex);
		
		// Flags are stored as the strings "true" and "false"; any other stored value reads as
		// false.
		extraQuestionsUnlockedFlag = PlayerPrefs.GetString("extraQuestionsUnlockedFlag", (extraQuestionsUnlockedFlag)?"true":"false") == "true";
		
		firstLaunchFlag = PlayerPrefs.GetString("firstLaunchFlag", (firstLaunchFlag)?"true":"false") == "true";
		
		freeCoinsFlag = PlayerPrefs.GetString("freeCoinsFlag", (freeCoinsFlag)?"true":"false") == "true";
		
		newVersionFlag_1_4 = PlayerPrefs.GetString("newVersionFlag_1_4", (newVersionFlag_1_4)?"true":"false") == "true";
	}

	private void SaveData()
	{
		PlayerPrefs.SetInt("currentQuestionIndex", currentQuestionIndex);
		
		PlayerPrefs.SetString("extraQuestionsUnlockedFlag", (extraQuestionsUnlockedFlag)?"true":"false");
		
		PlayerPrefs.SetString("firstLaunchFlag", (firstLaunchFlag)?"true":"false");
		
		PlayerPrefs.SetString("freeCoinsFlag", (freeCoinsFlag)?"true":"false");
		
		PlayerPrefs.SetString("newVersionFlag_1_4", (newVersionFlag_1_4)?"true":"false");
	}




// ANSWER CORRECT
public static void AnswerCorrect()
{
    AudioLogic.Play("AnswerCorrect");
    
    // Only records the state; the next Update does the result-screen work, so this static entry
    // point needs no instance.
    stateName = "correct";
}


// BUTTON TAPPED: BUTTON PLAY
public void ButtonTapped_buttonPlay()
{
    popupUnlockShownFlag = false;
    
    goScreenHome.SetActive(false);

    goButtonBack.SetActive(true);
}


// BUTTON TAPPED: BUTTON RESET
public void ButtonTapped_buttonReset()
{
    goPopupReset.SetActive(true);
}

public void ButtonTapped_buttonPopupResetCancel()
{
    goPopupReset.SetActive(false);
}

public void ButtonTapped_buttonPopupResetOk()
{
    currentQuestionIndex = 0;
    
    goScreenEnd.SetActive(false);
    

    StartQuestion();

    SaveData();
    
    // This label lacks the "LEVEL " prefix, but Update rewrites tmQuestionNumber on the next
    // frame.
    tmQuestionNumber.text = string.Empty + (currentQuestionIndex + 1);
    
	goPopupReset.SetActive(false);
	goCorrectAnswerScreen.SetActive(false);
}

// BUTTON TAPPED: HOW TO PLAY
public void ButtonTapped_buttonHowToPlay()
{
    goScreenHowToPlay.SetActive(true);
}

// BUTTON TAPPED: DIMMER HOW TO PLAY
public void ButtonTapped_dimmerHowToPlay()
{
    goScreenHowToPlay.SetActive(false);
}

// BUTTON TAPPED: BUTTON TELL A FRIEND
public void ButtonTapped_buttonTellAFriend()
{
    string url = "mailto:%20?subject=Hey%2C%20Check%20Out%20This%20Bible%20Trivia%20iPhone%20Game&cc=software-support@trivia-publisher.example&body=I've%20been%20playing%20Bible%20Trivia%20on%20my%20iPhone%20and%20it's%20really%20cool.%C2%A0%C2%A0You%20should%20check%20it%20out.%C2%A0%C2%A0Just%20click%20the%20link%20below%20and%20it'll%20redirect%20you%20to%20iTunes%20where%20you%20can%20download%20it.%0A%0Ahttp%3A%2F%2Fitunes.apple.com%2FWebObjects%2FMZStore.woa%2Fwa%2FviewContentsUserReviews?id=000000000%26pageNumber=0%26sortOrdering=1%26type=Purple%2BSoftware%26mt=8";
    
    url = "mailto:%20?subject=Hey%2C%20Check%20Out%20This%20Bible%20Trivia%20Android%20Game&cc=software-support@trivia-publisher.example&body=I've%20been%20playing%20Bible%20Trivia%20on%20my%20Android%20and%20it's%20really%20cool.%C2%A0%C2%A0You%20should%20check%20it%20out.%C2%A0%C2%A0Just%20click%20the%20link%20below%20and%20it'll%20redirect%20you%20to%20GooglePlay%20where%20you%20can%20download%20it.%0A%0Ahttps%3A%2F%2Fplay.google.com%2Fstore%2Fapps%2Fdetails?id=com.example.bibletrivia";
    
    Application.OpenURL(url);
}

// BUTTON TAPPED: BUTTON FACEBOOK
public void ButtonTapped_buttonFacebook()
{
    Application.OpenURL("https://www.facebook.com/pages/Bible-Trivia/000000000000000");
}

// BUTTON TAPPED: BUTTON MORE
public void ButtonTapped_buttonMore()
{
    Spinner.Show();
    Chartboost.showMoreApps(CBLocation.locationFromName("MoreApps"));
}


// BUTTON TAPPED: BUTTON RATE
public void ButtonTapped_buttonRate()
{
    goPopupRateMe.SetActive(false);
    
    Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.bibletrivia");
}

// BUTTON TAPPED: BUTTON BACK
public void ButtonTapped_buttonBack()
{
    goScreenHome.SetActive(true);
	goButtonBack.SetActive(false);
	simpleIAPWindow.SetActive(false);
	
	// Leaving for the home screen also closes all three powerup popups.
	ButtonTapped_buttonPowerupCancel();
}

// BUTTON TAPPED: BUTTON BUY COINS
public void ButtonTapped_buttonBuyCoins()
{
    ShowBuyCoinsScreen();
}

private void ShowBuyCoinsScreen()
{
    
	simpleIAPWindow.SetActive(true);
}

// BUTTON TAPPED: PHOTO
public void ButtonTapped_photo()
{
    if (currentQuestion.imageName != string.Empty && currentQuestion.audioName == string.Empty)
    {
        goScreenLargePhoto.transform.Find("background").gameObject.GetComponent<Renderer>().material.mainTexture = goPhoto.GetComponent<Renderer>().material.mainTexture;
        goScreenLargePhoto.SetActive(true);
    }
}

// BUTTON TAPPED: DIMMER LARGE PHOTO
public void ButtonTapped_dimmerLargePhoto()
{
    goScreenLargePhoto.SetActive(false);
}

// BUTTON TAPPED: BUTTON SKIP LEVEL
public void ButtonTapped_buttonSkipLevel()
{
    if (debugModeFlag)
    {
        AnswerCorrect();
    }
}

// BUTTON TAPPED: BUTTON PLAY AUDIO
public void ButtonTapped_buttonPlayAudio()
{
    goButtonPlayAudio.SetActive(false);
    goAudio.GetComponent<AudioSource>().Play();
    audioIsPlayingFlag = true;
}


// BUTTON TAPPED: BUTTON POWERUP - 1 
public void ButtonTapped_buttonPowerup_1()
{
    goPowerupPopup_1.SetActive(true);
}

// BUTTON TAPPED: BUTTON POWERUP - 2
public void ButtonTapped_buttonPowerup_2()
{
    goPowerupPopup_2.SetActive(true);
}

// BUTTON TAPPED: BUTTON POWERUP - 3
public void ButtonTapped_buttonPowerup_3()
{
    goPowerupPopup_3.SetActive(true);
}




// BUTTON TAPPED: BUTTON POWERUP OK - 1
public void ButtonTapped_buttonPowerupOK_1()
{
    goPowerupPopup_1.SetActive(false);
    
        
	// The IAP object fetched by its id is handed to DBManager.VerifyVirtualPurchase. If the check
	// passes, a correct letter is awarded and the balance label is re-read from DBManager.
	// Otherwise the coin store window opens.
	IAPObject iAPObject = IAPManager.GetIAPObject("coins60");
    
    if (DBManager.VerifyVirtualPurchase(iAPObject))
    {
        AudioLogic.Play("Powerup");
        
        goLetterTray.SendMessage("AwardCorrectLetter");
        
        changeBalanceText(DBManager.GetFunds("coins"));
    } else {
        ShowBuyCoinsScreen();
    }
    
}

// BUTTON TAPPED: BUTTON POWERUP OK - 2
public void ButtonTapped_buttonPowerupOK_2()
{
    goPowerupPopup_2.SetActive(false);
    
    

	IAPObject iAPObject = IAPManager.GetIAPObject("coins90");
    
    if (DBManager.VerifyVirtualPurchase(iAPObject))
    {
        AudioLogic.Play("Powerup");
        
        changeBalanceText(DBManager.GetFunds("coins"));
        
        // The remove-letters powerup asks the tray three times to take away a wrong letter.
        for (int i = 0; i < 3; i++)
        {
            goLetterTray.SendMessage("TakeAwayWrongLetter");
        }
        
        
    } else {
        ShowBuyCoinsScreen();
    }
}

// BUTTON TAPPED: BUTTON POWERUP OK - 3
public void ButtonTapped_buttonPowerupOK_3()
{
    goPowerupPopup_3.SetActive(false);
    
 
	IAPObject iAPObject = IAPManager.GetIAPObject("coins20");
    
    if (DBManager.VerifyVirtualPurchase(iAPObject))
    {
        AudioLogic.Play("Powerup");
        
        // The hint powerup reveals the reference text set in StartQuestion; Update then hides this
        // powerup's button because goHint is active.
        goHint.SetActive(true);
        
        changeBalanceText(DBManager.GetFunds("coins"));
    } else {
        ShowBuyCoinsScreen();
    }
}

// BUTTON TAPPED: BUTTON POWERUP CANCEL
public void ButtonTapped_buttonPowerupCancel()
{
    goPowerupPopup_1.SetActive(false);
    goPowerupPopup_2.SetActive(false);
    goPowerupPopup_3.SetActive(false);
}




// BUTTON TAPPED: BUTTON CONTINUE  
public void ButtonTapped_buttonContinue() {
    goCorrectAnswerScreen.SetActive(false);
    goButtonBack.SetActive(true);    
    StartQuestion();
}

// BUTTON TAPPED: BUTTON EXPLAIN WHY
public void ButtonTapped_buttonExplainWhy()
{
    Application.OpenURL("http://" + currentQuestion.webLink);
}




// BUTTON TAPPED: BUTTON POPUP UNLOCK OK
private void ButtonTapped_buttonPopupUnlockOK()
{
    goPopupUnlock.SetActive(false);
    
    goPopupFirstLaunch.SetActive(false);
    
    goScreenHome.SetActive(false);

    goButtonBack.SetActive(true);
    
    // Accepting the unlock offer leaves the home screen and opens the purchase window; a completed
    // purchase reaches PurchaseSuccess.
    simpleIAPWindow.SetActive(true);
}

// BUTTON TAPPED: BUTTON POPUP UNLOCK CANCEL
private void ButtonTapped_buttonPopupUnlockCancel()
{
    goPopupUnlock.SetActive(false);
    goPopupFirstLaunch.SetActive(false);
    goPopupRateMe.SetActive(false);
}




//BUTTON TAPPED: BUTTON FREE COINS
private void ButtonTapped_buttonFreeCoins()
{
    goPopupFreeCoins.SetActive(true);
}

// BUTTON TAPPED: BUTTON POPUP FREE COINS OK
private void ButtonTapped_buttonPopupFreeCoinsOK()
{
    goPopupFreeCoins.SetActive(false);
    
    goButtonFreeCoins.SetActive(false);
    
    freeCoinsFlag = false;
    
    AddCoins(100);
    
    // Saving the cleared flag keeps the free-coins button hidden on later launches, since Start
    // sets its visibility from freeCoinsFlag.
    SaveData();
    
    ButtonTapped_buttonFacebook();
}

// BUTTON TAPPED: BUTTON POPUP FREE COINS CANCEL
private void ButtonTapped_buttonPopupFreeCoinsCancel()
{
    goPopupFreeCoins.SetActive(false);
}





// AddCoins
private void AddCoins(int value)
{
    DBManager.IncreaseFunds("coins", value);
    // Reads the balance back from DBManager rather than adding locally, so the labels match the
    // stored funds.
    changeBalanceText(DBManager.GetFunds("coins"));
}


// change coin balance
private void changeBalanceText(int balance)
{
    tmCoinsNumber.text = string.Empty + balance;
    tmScreenHomeNumCoins.text = tmCoinsNumber.text;
    tmScreenEnd_numCoins.text = tmCoinsNumber.text;
}

// PURCHASE SUCCESS
public static void PurchaseSuccess()
{
    // Static entry for the purchase flow, which locates the scene instance. Once the flag is set
    // and saved, Update measures the end limit against the full question list.
    MainLogic instance = GameObject.FindObjectOfType<MainLogic>();
    
    if (instance != null)
    {
        instance.extraQuestionsUnlockedFlag = true;
        instance.SaveData();
    }
}
}
