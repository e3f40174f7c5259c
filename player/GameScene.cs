/*
 * Assembles a scene of named GameObjects in the static Host, wires MainLogic's fields to them, and
 * then drives the game from text commands. The constructor starts with Host.Clear, so building a
 * new GameScene drops whatever scene was built before it. Screens and popups are made through
 * Screen, which records them in screenList; Describe later reads that list and Host.AllActive to
 * print what is shown. Launch runs one frame, in which the active behaviours' Start methods run.
 * Run turns a tap, key or wait command into queued Host input and then runs frames. Find and Tiles
 * both follow AllActive's order, so the indexes Describe prints are the ones tap accepts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// GameScene

// Builds the objects that the game's scripts find, bind and tap, under the names they use, and runs
// the player's commands on them: the engine's part. The player and the tests join the game through it.

public class GameScene
{
	/// <summary>
	/// The game's script. The constructor assigns every object field it is given here, and does so
	/// before Launch runs the frame that calls its Start.
	/// </summary>
	public MainLogic mainLogic;
	/// <summary>
	/// Set by the Application.quitting handler. Once it is set, Run stops running frames, and the
	/// player's input loop ends.
	/// </summary>
	public bool quitFlag;
	
	/// <summary>
	/// Every object made through Screen, popups included, whether active or not, in the order the
	/// constructor built them. Describe lists the active ones in this order, which is why the first
	/// launch prints "screenGame, screenHome, popupFirstLaunch".
	/// </summary>
	private List<GameObject> screenList = new List<GameObject>();


// BUILD
	public GameScene(bool debugModeFlag = false)
	{
		// Empties the static roots, queued taps, held keys and game time, so objects from a scene
		// built earlier, such as by a previous test, are no longer found or run.
		Host.Clear();
		Application.quitting += () => quitFlag = true;
		
		// A root object. MainLogic's Start runs in the first frame, after every field below has
		// been set.
		mainLogic = Make("MainLogic").AddComponent<MainLogic>();
		mainLogic.debugModeFlag = debugModeFlag;
		// The stub's Resources.Load gives null when no questions file exists, and the cast keeps
		// that null.
		mainLogic.questionData = (TextAsset)Resources.Load("questions");
		
		GameObject goAudioLogic = Make("AudioLogic");
		goAudioLogic.AddComponent<AudioLogic>();
		// Each sound is a child of AudioLogic named "Sound" plus the name, such as
		// SoundAnswerWrong. An AudioSource with no clip prints its object's name when played,
		// giving "sound: SoundAnswerWrong".
		foreach (string soundName in new[] {"ButtonClick", "AnswerWrong", "AnswerCorrect", "Powerup"})
		{
			Make("Sound" + soundName, goAudioLogic).AddComponent<AudioSource>();
		}
		Make("CameraFrontend").AddComponent<Camera>();
		Make("Main Camera").AddComponent<Camera>();
		
		// templates, kept inactive so that only their copies play
		GameObject goTemplates = Make("templates");
		// Host.AllActive skips inactive subtrees, so the templates run no Start or Update and are
		// never found. A copy keeps the template's own activeSelf, which is true, so it is active
		// once it is placed under an active parent.
		goTemplates.SetActive(false);
		GameObject goLetterTile = Make("letterTile", goTemplates);
		goLetterTile.AddComponent<LetterTile>();
		// Label and Describe both read the child named "label" on a tile or a slot.
		Text("label", goLetterTile);
		GameObject goLetterSlot = Make("letterSlot", goTemplates);
		goLetterSlot.AddComponent<LetterSlot>();
		// The slot's background gets a Renderer of its own; the label's Renderer, made by Text, is
		// the one Describe checks for red.
		Make("background", goLetterSlot).AddComponent<Renderer>();
		Text("label", goLetterSlot);
		
		// game screen
		GameObject goScreenGame = Screen("screenGame", true);
		// Text returns the TextMesh; where MainLogic also needs the object, it is taken from
		// .gameObject on the following line.
		mainLogic.tmQuestionNumber = Text("questionNumber", goScreenGame);
		mainLogic.tmCoinsNumber = Text("coinsNumber", goScreenGame);
		mainLogic.tmCategory = Text("category", goScreenGame);
		mainLogic.goCategory = mainLogic.tmCategory.gameObject;
		mainLogic.goCategory.AddComponent<TextColor>();
		mainLogic.tmQuestion = Text("question", goScreenGame);
		mainLogic.goQuestion = mainLogic.tmQuestion.gameObject;
		mainLogic.goQuestion.AddComponent<TextWrap>();
		mainLogic.tmHint = Text("hint", goScreenGame);
		mainLogic.goHint = mainLogic.tmHint.gameObject;
		// A Tappable gets a Renderer and a Button. Describe lists it as tappable only while that
		// Renderer is enabled.
		mainLogic.goPhoto = Tappable("photo", goScreenGame);
		mainLogic.goButtonPlayAudio = Tappable("buttonPlayAudio", goScreenGame);
		mainLogic.goAudio = Make("questionAudio", goScreenGame);
		mainLogic.goAudio.AddComponent<AudioSource>();
		mainLogic.goPowerupAwardLetter = Tappable("buttonPowerup_1", goScreenGame);
		mainLogic.goPowerupRemoveLetters = Tappable("buttonPowerup_2", goScreenGame);
		mainLogic.goPowerupHint = Tappable("buttonPowerup_3", goScreenGame);
		// The buy-coins button is stored nowhere and is reached only by its name.
		Tappable("buttonBuyCoins", goScreenGame);
		
		mainLogic.goLetterSlots = Make("letterSlots", goScreenGame);
		LetterSlots letterSlots = mainLogic.goLetterSlots.AddComponent<LetterSlots>();
		// The slot and tile copies are made from these templates.
		letterSlots.goLetterSlot = goLetterSlot;
		mainLogic.goLetterTray = Make("letterTray", goScreenGame);
		LetterTray letterTray = mainLogic.goLetterTray.AddComponent<LetterTray>();
		letterTray.goLetterTile = goLetterTile;
		letterTray.letterSlots = letterSlots;
		
		mainLogic.tmDebugText = Text("debugText", goScreenGame);
		mainLogic.tmDebugText.text = "DEBUG";
		// The skip button is a child of debugText, so it can be found and tapped only while
		// debugText is active.
		Tappable("buttonSkipLevel", mainLogic.tmDebugText.gameObject);
		
		// screenEnd is a child of screenGame, so it counts as shown only while screenGame is
		// active too.
		mainLogic.goScreenEnd = Screen("screenEnd", false, goScreenGame);
		mainLogic.tmScreenEnd_numCoins = Text("numCoins", mainLogic.goScreenEnd);
		mainLogic.tmScreenEnd_questionNumber = Text("questionNumber", mainLogic.goScreenEnd);
		
		mainLogic.goCorrectAnswerScreen = Screen("screenCorrectAnswer", false);
		mainLogic.tmCorrectAnswerScreen_answer = Text("answer", mainLogic.goCorrectAnswerScreen);
		mainLogic.tmCorrectAnswerScreen_hint = Text("hint", mainLogic.goCorrectAnswerScreen);
		mainLogic.tmCorrectAnswerScreen_questionNumber = Text("questionNumber", mainLogic.goCorrectAnswerScreen);
		Tappable("buttonContinue", mainLogic.goCorrectAnswerScreen);
		Tappable("buttonExplainWhy", mainLogic.goCorrectAnswerScreen);
		
		// home screen
		mainLogic.goScreenHome = Screen("screenHome", true);
		Tappable("buttonPlay", mainLogic.goScreenHome).AddComponent<DeviceKey>();
		foreach (string buttonName in new[] {"buttonReset", "buttonHowToPlay", "buttonTellAFriend", "buttonFacebook", "buttonMore", "buttonRate"})
		{
			Tappable(buttonName, mainLogic.goScreenHome);
		}
		mainLogic.goButtonFreeCoins = Tappable("buttonFreeCoins", mainLogic.goScreenHome);
		mainLogic.tmScreenHomeNumCoins = Text("numCoins", mainLogic.goScreenHome);
		
		// A null parent leaves the back button at the root, outside every screen.
		mainLogic.goButtonBack = Tappable("buttonBack", null);
		mainLogic.goButtonBack.AddComponent<DeviceKey>();
		
		// overlays and popups
		mainLogic.goScreenLargePhoto = Screen("screenLargePhoto", false);
		Make("background", mainLogic.goScreenLargePhoto).AddComponent<Renderer>();
		Tappable("dimmerLargePhoto", mainLogic.goScreenLargePhoto);
		mainLogic.goScreenHowToPlay = Screen("screenHowToPlay", false);
		Tappable("dimmerHowToPlay", mainLogic.goScreenHowToPlay);
		mainLogic.simpleIAPWindow = Screen("shopWindow", false);
		// The three powerup popups share the name buttonPowerupCancel. Find returns the first
		// active match in scene order, so a tap by name reaches the cancel button of whichever
		// popup is shown.
		mainLogic.goPowerupPopup_1 = Popup("popupPowerup_1", "buttonPowerupOK_1", "buttonPowerupCancel");
		mainLogic.goPowerupPopup_2 = Popup("popupPowerup_2", "buttonPowerupOK_2", "buttonPowerupCancel");
		mainLogic.goPowerupPopup_3 = Popup("popupPowerup_3", "buttonPowerupOK_3", "buttonPowerupCancel");
		mainLogic.goPopupUnlock = Popup("popupUnlock", "buttonPopupUnlockOK", "buttonPopupUnlockCancel");
		mainLogic.goPopupFirstLaunch = Popup("popupFirstLaunch", "buttonPopupUnlockCancel");
		// Both screenHome and this popup have a buttonRate. screenHome was built earlier, so when
		// both are shown, "tap buttonRate" reaches the home button and "tap buttonRate 1" reaches
		// the popup's.
		mainLogic.goPopupRateMe = Popup("popupRateMe", "buttonRate", "buttonPopupUnlockCancel");
		mainLogic.goPopupReset = Popup("popupReset", "buttonPopupResetOk", "buttonPopupResetCancel");
		mainLogic.goPopupFreeCoins = Popup("popupFreeCoins", "buttonPopupFreeCoinsOK", "buttonPopupFreeCoinsCancel");
		
		// An inactive screen holding a Spinner behaviour, a child named spinner and a text label.
		mainLogic.goSpinner = Screen("Spinner", false);
		mainLogic.goSpinner.AddComponent<Spinner>();
		Make("spinner", mainLogic.goSpinner);
		Text("label", mainLogic.goSpinner);
	}
	
	/// <summary>
	/// The stub GameObject constructor adds the new object to Host.roots. Setting a parent moves it
	/// from the roots into that parent's children.
	/// </summary>
	private GameObject Make(string name, GameObject goParent = null)
	{
		GameObject go = new GameObject(name);
		if (goParent != null) {go.transform.parent = goParent.transform;}
		return go;
	}
	
	/// <summary>
	/// A text object gets a Renderer as well as a TextMesh, because Describe reads the label
	/// Renderer's material colour.
	/// </summary>
	private TextMesh Text(string name, GameObject goParent)
	{
		GameObject go = Make(name, goParent);
		go.AddComponent<Renderer>();
		return go.AddComponent<TextMesh>();
	}
	
	/// <summary>
	/// Host.Frame delivers a tap to the tapped object's own MonoBehaviours and not to its parent's,
	/// so the component that answers a tap must sit on this object.
	/// </summary>
	private GameObject Tappable(string name, GameObject goParent)
	{
		GameObject go = Make(name, goParent);
		go.AddComponent<Renderer>();
		go.AddComponent<Button>();
		return go;
	}
	
	/// <summary>
	/// The object is recorded whether it starts active or not; Describe filters the list by
	/// activeInHierarchy.
	/// </summary>
	private GameObject Screen(string name, bool activeFlag, GameObject goParent = null)
	{
		GameObject go = Make(name, goParent);
		go.SetActive(activeFlag);
		screenList.Add(go);
		return go;
	}
	
	/// <summary>
	/// A popup is an inactive root screen with one tappable child per button name given.
	/// </summary>
	private GameObject Popup(string name, params string[] buttonNames)
	{
		GameObject go = Screen(name, false);
		foreach (string buttonName in buttonNames) {Tappable(buttonName, go);}
		return go;
	}


// COMMANDS
	// The launch frame: every script starts and the first question is built.
	public void Launch()
	{
		// Runs one Host frame and advances game time to 0.1 seconds.
		Host.Frame();
	}
	
	// The N-th active object of that name, from 0, or null.
	public GameObject Find(string name, int n = 0)
	{
		// Only objects active in the hierarchy are searched, in scene order with parents before
		// children. For example, with four slot copies shown, Find("letterSlot(Clone)", 2) gives
		// the third one.
		return Host.AllActive().Where(go => go.name == name).Skip(n).FirstOrDefault();
	}
	
	// tap NAME [N], key NAME or wait SECONDS, each running at least one frame.
	public void Run(string line)
	{
		// An empty or blank line leaves no words, so it falls through to the usage message and
		// runs no frame.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		if (words.Length >= 2 && words[0] == "tap")
		{
			// The optional N picks the N-th match from 0; an N that is not a number makes
			// int.Parse throw.
			GameObject go = Find(words[1], words.Length > 2 ? int.Parse(words[2]) : 0);
			// The tap is only queued. The frame below delivers it, and only if the object is still
			// active at that point.
			if (go != null) {Host.Tap(go);} else {Console.WriteLine("no " + words[1] + " is shown");}
		}
		else if (words.Length == 2 && words[0] == "key")
		{
			// Host stores the key in lowercase and clears held keys at the end of each frame, so
			// GetKeyDown reports it during exactly the one frame run below.
			Host.PressKey(words[1]);
		}
		else if (words.Length == 2 && words[0] == "wait")
		{
			// Seconds are converted to frames of Host.FrameStep: "wait 1" gives 10 frames, while
			// "wait 0.04" rounds to 0 and is raised to 1.
			frames = Math.Max(1, (int)Math.Round(float.Parse(words[1]) / Host.FrameStep));
		}
		else
		{
			Console.WriteLine("commands: tap NAME [N], key NAME, wait SECONDS");
			// An unknown command runs no frame at all.
			return;
		}
		// The loop stops as soon as a frame quits the game, even partway through a wait.
		for (int i = 0; i < frames && !quitFlag; i++) {Host.Frame();}
	}


// DESCRIBE
	// What a person would see: screens, tappable objects, texts, and the letters in tray and slots.
	public string Describe()
	{
		// A single snapshot of the active objects, shared by the tappable, text and slot lines.
		List<GameObject> goShownList = Host.AllActive().ToList();
		// Texts that are empty are skipped, and so are labels whose parent is a tile or a slot,
		// because those appear on the tray and slots lines instead. Line breaks are printed as " /
		// ", so "Who was the\nfirst man?" becomes "Who was the / first man?".
		List<string> textList = goShownList.Where(go => go.GetComponent<TextMesh>() != null && go.GetComponent<TextMesh>().text != string.Empty && go.transform.parent.gameObject.GetComponent<LetterTile>() == null && go.transform.parent.gameObject.GetComponent<LetterSlot>() == null)
			.Select(go => go.name + ": " + go.GetComponent<TextMesh>().text.Replace("\n", " / ")).ToList();
		// Tiles are numbered from 0 in the same order tap counts them, for example "0:N 1:O".
		List<string> tileList = Tiles().Select((go, i) => i + ":" + Label(go)).ToList();
		List<GameObject> goSlotList = goShownList.Where(go => go.GetComponent<LetterSlot>() != null).ToList();
		// Reports "(red)" when any slot's label is coloured exactly red.
		bool redFlag = goSlotList.Any(go => go.transform.Find("label").GetComponent<Renderer>().material.color.Equals(Color.red));
		// An empty slot is shown as "_", so four empty slots print as "_ _ _ _".
		return "screens: " + string.Join(", ", screenList.Where(go => go.activeInHierarchy).Select(go => go.name)) + "\n"
			+ "tap: " + string.Join(", ", goShownList.Where(go => go.GetComponent<Button>() != null && go.GetComponent<Renderer>().enabled).Select(go => go.name)) + "\n"
			+ "texts: " + string.Join(" | ", textList) + "\n"
			+ "tray (tap letterTile(Clone) N): " + string.Join(" ", tileList) + "\n"
			+ "slots (tap letterSlot(Clone) N): " + string.Join(" ", goSlotList.Select(go => Label(go) == string.Empty ? "_" : Label(go))) + (redFlag ? "  (red)" : string.Empty) + "\n";
	}
	
	// The tray's shown tiles, in the order that tap counts them.
	public List<GameObject> Tiles()
	{
		// Selected by component, while tap matches by name, so the two orders agree only as long
		// as every shown tile keeps the name letterTile(Clone).
		return Host.AllActive().Where(go => go.GetComponent<LetterTile>() != null).ToList();
	}
	
	// The letter on a tile or a slot.
	public static string Label(GameObject go)
	{
		// The object needs a child named "label" with a TextMesh; both templates are given one in
		// the constructor.
		return go.transform.Find("label").GetComponent<TextMesh>().text;
	}
}
