// The game's start: builds the scene, then plays the commands typed or piped in, one a line.
using System;

Scene scene = new Scene ();
Console.WriteLine ("Commands: tap PATH (e.g. tap MainMenu/Play), show");
string line;
while ((line = Console.ReadLine ()) != null)
{
	Console.WriteLine ("> " + line);
	scene.Run (line.Trim ());
}
