/*
 * Plays the game's jobs end to end through GameScene and Play. The tests assert on MainLogic's
 * fields, on the Describe text, on PlayerPrefs, and on Play.output, which holds what the stubs
 * print for ads, sounds and opened URLs. Most tests start from Play.Returning with a level and a
 * coin count, as the LEVEL and coin texts they check bear out. Relaunch gives a new scene, which
 * the tests use to check what was saved.
 */
using UnityEngine;
using Xunit;

// One test a job of the game, played through the player's scene.
public class JobTests
{
	[Fact]
	public void Job01_FirstLaunchGrantsCoinsAndShowsHome()
	{
		GameScene scene = Play.Launch();

		string screen = scene.Describe();
		// The order follows screenList: screenGame, then screenHome, then the popups, as the
		// constructor built them.
		Assert.StartsWith("screens: screenGame, screenHome, popupFirstLaunch\n", screen);
		// The question's line break appears as " / " because of the way Describe prints texts.
		Assert.Contains("questionNumber: LEVEL 1 | coinsNumber: 100 | category: Creation | question: Who was the / first man?", screen);
		Assert.Contains("buttonFreeCoins", screen);
		Assert.Contains("ad: interstitial InitAd", Play.output.ToString());
		// 568 is half of the stub's Screen.height of 1136.
		Assert.Equal(568f, GameObject.Find("/CameraFrontend").GetComponent<Camera>().orthographicSize);
	}

	[Fact]
	public void Job02_PlayShowsTheQuestionAndItsLetters()
	{
		GameScene scene = Play.Returning(2, 0);
		scene.Tap("buttonPlay");

		MainLogic m = scene.mainLogic;
		Assert.False(m.goScreenHome.activeSelf);
		Assert.True(m.goButtonBack.activeSelf);
		Assert.Equal("Flood", m.tmCategory.text);
		Assert.Equal("Who built the\nark?", m.tmQuestion.text);
		Assert.Equal("ark", m.goPhoto.GetComponent<Renderer>().material.mainTexture.name);
		// Fourteen tiles are shown, and the four letters of NOAH must be among them.
		Assert.Equal(14, scene.Tray().Length);
		Assert.All("NOAH", letter => Assert.Contains(letter, scene.Tray()));
		// One empty slot per letter of NOAH.
		Assert.Equal("_ _ _ _", scene.Slots());
	}

	[Fact]
	public void Job03_SpellingFlashesWrongAnswersAndRewardsRightOnes()
	{
		GameScene scene = Play.Returning(1, 0);
		scene.Tap("buttonPlay");
		scene.Spell("AD");
		scene.Tap("letterSlot(Clone) 0");
		// Tapping slot 0 empties it, so only the D in slot 1 remains.
		Assert.Equal("_ D _ _", scene.Slots());

		scene.Spell("A");
		scene.Spell("A");
		scene.TapDecoy("ADAM");
		// A single frame, after which a full but wrong answer must have played the wrong sound and
		// turned the slot labels red.
		scene.Run("wait 0.1");
		Assert.Contains("sound: SoundAnswerWrong", Play.output.ToString());
		Assert.EndsWith("(red)", scene.Slots());

		// Slot 3 is emptied so that M can complete ADAM.
		scene.Tap("letterSlot(Clone) 3");
		scene.Spell("M");
		MainLogic m = scene.mainLogic;
		Assert.Contains("sound: SoundAnswerCorrect", Play.output.ToString());
		Assert.True(m.goCorrectAnswerScreen.activeSelf);
		Assert.Equal("A D A M", m.tmCorrectAnswerScreen_answer.text);
		Assert.Equal("Genesis 2:19", m.tmCorrectAnswerScreen_hint.text);
		Assert.Equal("2", m.tmCorrectAnswerScreen_questionNumber.text);
		// Starting from 0 coins, a correct answer brings the count to 3, and the answer screen
		// shows the next level's number, 2.
		Assert.Equal("3", m.tmCoinsNumber.text);
	}

	[Fact]
	public void Job04_ContinueStartsAndSavesTheNextQuestion()
	{
		GameScene scene = Play.Returning(1, 0);
		scene.Tap("buttonPlay");
		scene.Spell("ADAM");
		// ExplainWhy is expected to open the reference from the hint, with the space written as
		// '+'.
		scene.Tap("buttonExplainWhy", "buttonContinue");

		Assert.Contains("open URL: http://bible.example/Genesis+2:19", Play.output.ToString());
		Assert.False(scene.mainLogic.goCorrectAnswerScreen.activeSelf);
		Assert.Equal("Flood", scene.mainLogic.tmCategory.text);
		Assert.Equal("_ _ _ _", scene.Slots());
		// Index 1 is saved for level 2, so the saved index counts from 0.
		Assert.Equal(1, PlayerPrefs.GetInt("currentQuestionIndex"));
	}

	[Fact]
	public void Job05_PowerupsCostCoinsOrOpenTheShop()
	{
		// The 170 coins pay exactly for the three powerups: 170 - 60 = 110, then 110 - 90 = 20,
		// then 20 - 20 = 0.
		GameScene scene = Play.Returning(1, 170);
		MainLogic m = scene.mainLogic;
		scene.Tap("buttonPlay", "buttonPowerup_1", "buttonPowerupCancel");
		Assert.False(m.goPowerupPopup_1.activeSelf);

		scene.Tap("buttonPowerup_1", "buttonPowerupOK_1");
		Assert.Equal("110", m.tmCoinsNumber.text);
		// Counts the underscores: one letter awarded leaves 3 of the 4 slots empty.
		Assert.Equal(3, scene.Slots().Split('_').Length - 1);
		scene.Tap("buttonPowerup_2", "buttonPowerupOK_2");
		Assert.Equal("20", m.tmCoinsNumber.text);
		// Removing letters takes the tray from 14 tiles to 10.
		Assert.Equal(10, scene.Tray().Length);
		scene.Tap("buttonPowerup_3", "buttonPowerupOK_3");
		Assert.Equal("0", m.tmCoinsNumber.text);
		Assert.True(m.goHint.activeSelf);
		Assert.False(m.goPowerupHint.activeSelf);

		scene.Tap("buttonPowerup_1", "buttonPowerupOK_1");
		Assert.True(m.simpleIAPWindow.activeSelf);
		// With 0 coins, the powerup opens the shop instead, and no letter is awarded.
		Assert.Equal(3, scene.Slots().Split('_').Length - 1);
	}

	[Fact]
	public void Job06_PhotoEnlargesAndAudioPlaysUntilItEnds()
	{
		GameScene scene = Play.Returning(2, 0);
		MainLogic m = scene.mainLogic;
		scene.Tap("buttonPlay", "photo");
		// The large photo shows the same texture as the question's photo.
		Assert.Equal("ark", m.goScreenLargePhoto.transform.Find("background").GetComponent<Renderer>().material.mainTexture.name);
		Assert.True(m.goScreenLargePhoto.activeSelf);
		scene.Tap("dimmerLargePhoto");
		Assert.False(m.goScreenLargePhoto.activeSelf);

		scene.Spell("NOAH");
		scene.Tap("buttonContinue", "photo");
		Assert.False(m.goScreenLargePhoto.activeSelf);
		// The next question is an audio question: tapping its photo does not enlarge it, and the
		// photo shows the audioImage texture.
		Assert.Equal("audioImage", m.goPhoto.GetComponent<Renderer>().material.mainTexture.name);
		scene.Tap("buttonPlayAudio");
		Assert.Contains("sound: trumpet", Play.output.ToString());
		Assert.False(m.goButtonPlayAudio.activeSelf);
		// "wait 1" runs 10 frames of 0.1 seconds. In the stub, isPlaying turns false once a clip's
		// length in game time has passed, and the play button is then expected to be back.
		scene.Run("wait 1");
		Assert.True(m.goButtonPlayAudio.activeSelf);
	}

	[Fact]
	public void Job07_ResetGoesBackToTheFirstQuestion()
	{
		GameScene scene = Play.Returning(5, 0);
		scene.Tap("buttonReset", "buttonPopupResetCancel");
		Assert.False(scene.mainLogic.goPopupReset.activeSelf);
		// Cancelling the reset leaves the level unchanged.
		Assert.Equal("LEVEL 5", scene.mainLogic.tmQuestionNumber.text);

		scene.Tap("buttonReset", "buttonPopupResetOk");
		Assert.False(scene.mainLogic.goPopupReset.activeSelf);
		Assert.Equal("LEVEL 1", scene.mainLogic.tmQuestionNumber.text);
		Assert.Equal("Creation", scene.mainLogic.tmCategory.text);
		// After the reset, index 0 is saved.
		Assert.Equal(0, PlayerPrefs.GetInt("currentQuestionIndex"));
	}

	[Fact]
	public void Job08_HowToPlayOpensAndCloses()
	{
		GameScene scene = Play.Returning(1, 0);
		scene.Tap("buttonHowToPlay");
		Assert.True(scene.mainLogic.goScreenHowToPlay.activeSelf);
		scene.Tap("dimmerHowToPlay");
		Assert.False(scene.mainLogic.goScreenHowToPlay.activeSelf);
	}

	[Fact]
	public void Job09_LinksOpenTheirPages()
	{
		GameScene scene = Play.Returning(1, 0);
		// Each of the three taps is expected to print its own opened URL.
		scene.Tap("buttonTellAFriend", "buttonFacebook", "buttonRate");

		string printed = Play.output.ToString();
		Assert.Contains("open URL: mailto:%20?subject=Hey%2C%20Check%20Out", printed);
		Assert.Contains("open URL: https://www.facebook.com/pages/Bible-Trivia/", printed);
		Assert.Contains("open URL: https://play.google.com/store/apps/details?id=com.example.bibletrivia", printed);
	}

	[Fact]
	public void Job10_FreeCoinsAreGrantedOnce()
	{
		GameScene scene = Play.Returning(1, 5);
		scene.Tap("buttonFreeCoins", "buttonPopupFreeCoinsCancel");
		Assert.False(scene.mainLogic.goPopupFreeCoins.activeSelf);
		Assert.Equal("5", scene.mainLogic.tmCoinsNumber.text);

		scene.Tap("buttonFreeCoins", "buttonPopupFreeCoinsOK");
		// 5 + 100 = 105.
		Assert.Equal("105", scene.mainLogic.tmCoinsNumber.text);
		Assert.Contains("open URL: https://www.facebook.com/", Play.output.ToString());
		// Once the free coins have been granted, a relaunched home screen no longer offers the
		// button.
		Assert.DoesNotContain("buttonFreeCoins", Play.Relaunch().Describe());
	}

	[Fact]
	public void Job11_BackAndEscapeReturnHomeAndEscapeAtHomeQuits()
	{
		GameScene scene = Play.Returning(1, 0);
		MainLogic m = scene.mainLogic;
		// The back button is expected to close the shop and the powerup popup as well as return to
		// the home screen.
		scene.Tap("buttonPlay", "buttonBuyCoins", "buttonPowerup_2", "buttonBack");
		Assert.True(m.goScreenHome.activeSelf);
		Assert.False(m.goButtonBack.activeSelf);
		Assert.False(m.simpleIAPWindow.activeSelf);
		Assert.False(m.goPowerupPopup_2.activeSelf);

		scene.Tap("buttonPlay");
		scene.Run("key Escape");
		Assert.True(m.goScreenHome.activeSelf);
		Assert.False(scene.quitFlag);
		// Escape on the home screen is expected to quit. The stub's Application.Quit raises
		// quitting, which sets quitFlag.
		scene.Run("key Escape");
		Assert.True(scene.quitFlag);
	}

	[Fact]
	public void Job12_BuyCoinsOpensTheShopWindow()
	{
		GameScene scene = Play.Returning(1, 0);
		scene.Tap("buttonPlay", "buttonBuyCoins");
		Assert.True(scene.mainLogic.simpleIAPWindow.activeSelf);
	}

	[Fact]
	public void Job13_TheEndOfTheRegularQuestionsOffersTheUnlockOncePerArrival()
	{
		GameScene scene = Play.Returning(111, 0);
		MainLogic m = scene.mainLogic;
		// activeInHierarchy is required here, because screenEnd shows only while its parent,
		// screenGame, is active too.
		Assert.True(m.goScreenEnd.activeInHierarchy);
		Assert.True(m.goPopupUnlock.activeSelf);
		scene.Tap("buttonPopupUnlockCancel");
		// Five frames pass without the unlock popup reopening.
		scene.Run("wait 0.5");
		Assert.False(m.goPopupUnlock.activeSelf);

		scene.Tap("buttonPlay", "buttonPopupUnlockOK");
		Assert.False(m.goPopupUnlock.activeSelf);
		Assert.True(m.simpleIAPWindow.activeSelf);
		Assert.True(m.goButtonBack.activeSelf);
	}

	[Fact]
	public void Job14_PurchaseSuccessUnlocksAndSaves()
	{
		GameScene scene = Play.Returning(111, 0);
		// PurchaseSuccess is static and is called directly, as a store would call it.
		MainLogic.PurchaseSuccess();
		scene.Tap("buttonPopupUnlockCancel");

		Assert.False(scene.mainLogic.goScreenEnd.activeSelf);
		Assert.Equal("true", PlayerPrefs.GetString("extraQuestionsUnlockedFlag"));
		// The saved flag keeps the end screen hidden in a relaunched scene.
		Assert.False(Play.Relaunch().mainLogic.goScreenEnd.activeSelf);
	}

	[Fact]
	public void Job15_AdsAtLaunchAndEveryFourthLevelAndTheRatePopupOnLevel20()
	{
		Play.Returning(6, 0);
		// The exact output: the launch interstitial and then the 5QuestionAd, and nothing else.
		Assert.Equal("ad: interstitial InitAd\nad: interstitial 5QuestionAd\n", Play.output.ToString());

		GameScene scene = Play.Returning(3, 0);
		scene.Tap("buttonPlay");
		scene.Spell("JERICHO");
		scene.Tap("buttonContinue");
		// Continuing from level 3 shows the Every8QuestionAd interstitial.
		Assert.EndsWith("ad: interstitial Every8QuestionAd\n", Play.output.ToString());

		scene = Play.Returning(20, 0);
		Assert.True(scene.mainLogic.goPopupRateMe.activeSelf);
		// At level 20 the rate popup appears instead, and no Every8QuestionAd is printed.
		Assert.DoesNotContain("Every8QuestionAd", Play.output.ToString());
		scene.Tap("buttonRate");
		Assert.False(scene.mainLogic.goPopupRateMe.activeSelf);
	}

	[Fact]
	public void Job16_MoreAppsShowsThePageAndHidesTheSpinnerWhenItCloses()
	{
		GameScene scene = Play.Returning(1, 0);
		scene.Tap("buttonMore");

		Assert.Contains("ad: more apps page MoreApps", Play.output.ToString());
		// The stub's showMoreApps raises didCloseMoreApps at once, so the spinner is already
		// hidden again.
		Assert.False(scene.mainLogic.goSpinner.activeSelf);
	}

	[Fact]
	public void Job17_ProgressCoinsAndFlagsResume()
	{
		GameScene scene = Play.Launch();
		// buttonPopupUnlockCancel is the only button of the first-launch popup; the unlock popup's
		// button with the same name is inactive at this point.
		scene.Tap("buttonPopupUnlockCancel", "buttonPlay");
		scene.Spell("ADAM");
		scene.Tap("buttonContinue", "buttonBack", "buttonFreeCoins", "buttonPopupFreeCoinsOK");

		string screen = Play.Relaunch().Describe();
		Assert.StartsWith("screens: screenGame, screenHome\n", screen);
		// 203 = 100 granted at first launch + 3 for the correct answer + 100 free coins.
		Assert.Contains("questionNumber: LEVEL 2 | coinsNumber: 203 | category: Flood", screen);
		Assert.DoesNotContain("buttonFreeCoins", screen);
	}

	[Fact]
	public void Job18_DebugModeSkipsLevelsAndMovesWithKeys()
	{
		Play.Returning(1, 0);
		GameScene scene = Play.Relaunch(true);
		scene.Tap("buttonPlay", "buttonSkipLevel", "buttonContinue");
		Assert.Equal("LEVEL 2", scene.mainLogic.tmQuestionNumber.text);
		scene.Run("key j");
		// Key j moves from LEVEL 2 to LEVEL 12, ten levels on.
		Assert.Equal("LEVEL 12", scene.mainLogic.tmQuestionNumber.text);
		scene.Run("key p");
		scene.Run("key n");
		scene.Run("key n");
		// After p and then n twice, the level ends one past 12.
		Assert.Equal("LEVEL 13", scene.mainLogic.tmQuestionNumber.text);

		scene = Play.Relaunch();
		// Outside debug mode the skip button is not shown, and key n leaves the level where it
		// was.
		Assert.Null(scene.Find("buttonSkipLevel"));
		scene.Run("key n");
		Assert.Equal("LEVEL 13", scene.mainLogic.tmQuestionNumber.text);
	}
}
