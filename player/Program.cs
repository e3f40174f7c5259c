using System;
using System.Linq;

// Program

// The start: builds the scene, runs the launch frame, then reads one command a line and shows the
// screen after each. End of input or a quit ends it.

public static class Program
{
	public static void Main(string[] args)
	{
		GameScene scene = new GameScene(args.Contains("--debug"));
		scene.Launch();
		Console.WriteLine(scene.Describe());
		string line;
		while (!scene.quitFlag && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			scene.Run(line);
			if (!scene.quitFlag) {Console.WriteLine(scene.Describe());}
		}
	}
}
