// The start: builds "Main" and reads typed commands, one a line, until quit or the game quits.
public static class Program
{
	public static void Main()
	{
		Host.Start();
		string line;
		while (!UnityEngine.Engine.Quitted && (line = System.Console.ReadLine()) != null && Host.Run(line)) { }
	}
}
