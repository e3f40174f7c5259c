using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game shares the engine's static state, so its tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Launches the game through the player's scene and plays it as a person would.
public static class Play
{
	public static StringWriter output;

	// A launch on saved data ("key=value"); with none, a first launch.
	public static GameScene Launch(params string[] saved)
	{
		PlayerPrefs.DeleteAll();
		foreach (string pair in saved) {PlayerPrefs.SetString(pair.Split('=')[0], pair.Split('=')[1]);}
		return Relaunch();
	}

	// A returning player at that level with those coins.
	public static GameScene Returning(int level, int coins, params string[] saved)
	{
		return Launch(new[] {"firstLaunchFlag=false", "newVersionFlag_1_4=false", "currentQuestionIndex=" + (level - 1), "funds_coins=" + coins}.Concat(saved).ToArray());
	}

	// The next launch, on what is saved now.
	public static GameScene Relaunch(bool debugModeFlag = false)
	{
		output = new StringWriter();
		Console.SetOut(output);
		GameScene scene = new GameScene(debugModeFlag);
		scene.Launch();
		return scene;
	}

	public static void Tap(this GameScene scene, params string[] names)
	{
		foreach (string name in names) {scene.Run("tap " + name);}
	}

	// The letters of the tray's shown tiles, in order.
	public static string Tray(this GameScene scene)
	{
		return string.Concat(scene.Tiles().Select(GameScene.Label));
	}

	// Taps the answer's own tiles, never a decoy of the same letter.
	public static void Spell(this GameScene scene, string word)
	{
		foreach (char letter in word)
		{
			scene.Run("tap letterTile(Clone) " + scene.Tiles().FindIndex(go => go.GetComponent<LetterTile>().letterIndex != -1 && GameScene.Label(go) == letter.ToString()));
		}
	}

	// Taps a decoy tile whose letter is not in the answer, and gives its letter.
	public static string TapDecoy(this GameScene scene, string answer)
	{
		List<GameObject> goTileList = scene.Tiles();
		int n = goTileList.FindIndex(go => go.GetComponent<LetterTile>().letterIndex == -1 && !answer.Contains(GameScene.Label(go)));
		string letter = GameScene.Label(goTileList[n]);
		scene.Run("tap letterTile(Clone) " + n);
		return letter;
	}

	public static string Slots(this GameScene scene)
	{
		return scene.Describe().Split('\n')[4].Split(": ")[1];
	}
}
