/*
 * Each test drives the game through the Play helpers and then checks the scene's description or
 * the active state of objects under mainLogic. A test launches on saved pairs, taps or waits
 * through scene.Run, and checks what that produced. Launch clears all saved data first, so a test
 * starts from only the pairs it passes, while Relaunch reads whatever the previous launch saved.
 * Screen is static engine state, so a value a test sets stays for the tests after it.
 */
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests
{
	[Fact]
	public void ReturningPlayersFromBefore14GetThe300CoinsOnce()
	{
		Play.Launch("firstLaunchFlag=false", "funds_coins=10");
		// Two launches on the same save: 310 rather than 610 means 10 plus a single grant of 300.
		Assert.Contains("coinsNumber: 310", Play.Relaunch().Describe());
	}

	[Fact]
	public void OnlyScreensTallerThan1p5625GetTheLargerCamera()
	{
		Screen.height = 960;
		Play.Returning(1, 0);
		// The height is restored before the check so later tests launch at 1136; the camera keeps
		// the size it was given at launch.
		Screen.height = 1136;
		Assert.Equal(5f, GameObject.Find("/Main Camera").GetComponent<Camera>().orthographicSize);
	}

	[Fact]
	public void DataFieldsKeepTheirCommasWithoutQuotes()
	{
		// Returning(4) saves index 3, so these are the fourth and fifth questions, commas intact.
		Assert.Equal("Who were the\nsons of Adam?\nCain, Abel and\n...?", Play.Returning(4, 0).mainLogic.tmQuestion.text);
		Assert.Equal("Swallowed by a\ngreat fish, who\nprayed inside\nit?", Play.Returning(5, 0).mainLogic.tmQuestion.text);
	}

	[Fact]
	public void TextWrapBreaksLinesAndShrinksPastEightLines()
	{
		GameScene scene = Play.Returning(1, 0);
		TextMesh question = scene.mainLogic.tmQuestion;
		question.text = "one two three four five six seven eight nine ten eleven twelve thirteen fourteen fifteen sixteen seventeen eighteen";
		// The wait lets the wrap run: eighteen words become nine lines, and past eight lines the
		// scale is eight over the line count, so 8/9 here and 8/10 below.
		scene.Run("wait 0.1");
		Assert.Equal("one two three\nfour five six\nseven eight\nnine ten eleven\ntwelve thirteen\nfourteen\nfifteen sixteen\nseventeen\neighteen", question.text);
		Assert.Equal(8f / 9f, question.transform.localScale.x, 4);

		question.text = "short";
		scene.Run("wait 0.1");
		// Shrinking does not stick once the text fits again.
		Assert.Equal(1f, question.transform.localScale.x);

		question.text = "one\ntwo\nthree\nfour\nfive\nsix\nseven\neight\nnine\nten";
		scene.Run("wait 0.1");
		Assert.Equal(10, question.text.Split('\n').Length);
		Assert.Equal(0.8f, question.transform.localScale.x, 4);
	}

	[Fact]
	public void HintLettersEvictWrongLettersButNeverFixedOnes()
	{
		GameScene scene = Play.Returning(1, 240);
		scene.Tap("buttonPlay");
		// Four decoys fill ADAM's four slots with wrong letters before any hint is used.
		for (int i = 0; i < 4; i++) {scene.TapDecoy("ADAM");}
		for (int i = 0; i < 4; i++) {scene.Tap("buttonPowerup_1", "buttonPowerupOK_1");}

		Assert.StartsWith("A D A M", scene.Slots());
		Assert.True(scene.mainLogic.goCorrectAnswerScreen.activeSelf);
		Assert.Equal(10, scene.Tray().Length);
	}

	[Fact]
	public void HintPlacesARightLetterThatWasTappedBackOut()
	{
		GameScene scene = Play.Returning(2, 120);
		scene.Tap("buttonPlay");
		scene.Spell("NOA");
		// Tapping slot 0 twice leaves N out of the slots, so the two hints must supply N and H.
		scene.Tap("letterSlot(Clone) 0", "letterSlot(Clone) 0");
		scene.Tap("buttonPowerup_1", "buttonPowerupOK_1", "buttonPowerup_1", "buttonPowerupOK_1");

		Assert.Equal("N O A H", scene.Slots());
		Assert.True(scene.mainLogic.goCorrectAnswerScreen.activeSelf);
	}

	[Fact]
	public void DecoysAreRemovedUntilNoneAreLeftEvenFromSlots()
	{
		GameScene scene = Play.Returning(1, 360);
		scene.Tap("buttonPlay");
		scene.TapDecoy("ADAM");
		scene.TapDecoy("ADAM");
		scene.Tap("letterSlot(Clone) 0");
		// The slots end empty, the tray holds only ADAM's four tiles, and the button is gone.
		for (int i = 0; i < 4; i++) {scene.Tap("buttonPowerup_2", "buttonPowerupOK_2");}

		Assert.Equal("_ _ _ _", scene.Slots());
		Assert.Equal(4, scene.Tray().Length);
		Assert.Null(scene.Find("buttonPowerup_2"));
	}

	[Fact]
	public void TheEndScreenComesAfter110QuestionsOrTheWholeListOnceUnlocked()
	{
		Assert.False(Play.Returning(110, 0).mainLogic.goScreenEnd.activeSelf);
		// Returning(111) saves index 110, one past the base list; unlocked, the end comes after
		// 116.
		Assert.True(Play.Returning(111, 0).mainLogic.goScreenEnd.activeSelf);
		Assert.False(Play.Returning(116, 0, "extraQuestionsUnlockedFlag=true").mainLogic.goScreenEnd.activeSelf);
		GameScene scene = Play.Returning(117, 0, "extraQuestionsUnlockedFlag=true");
		Assert.True(scene.mainLogic.goScreenEnd.activeSelf);
		Assert.False(scene.mainLogic.goPopupUnlock.activeSelf);
	}

	[Fact]
	public void TheSpinnerHidesByItsOwnTimeout()
	{
		GameScene scene = Play.Returning(1, 0);
		Spinner.Show("Loading..", 2f);
		scene.Run("wait 1");
		Assert.True(scene.mainLogic.goSpinner.activeSelf);
		// 2.5 seconds in all passes the 2-second timeout with no call to hide.
		scene.Run("wait 1.5");
		Assert.False(scene.mainLogic.goSpinner.activeSelf);
	}
}
