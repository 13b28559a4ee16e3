/*
 * The start: plays the engine's part for the game's scripts. It loads Splash, then reads one
 * command a line from standard input until it ends (see Game.Run). PlayerPrefs are kept in
 * playerprefs.txt in the working directory, so a second start remembers the first.
 */
using System;

public static class Program {
    public static void Main() {
        Game.Start("playerprefs.txt", Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null) {
            Game.Run(line);
        }
    }
}
