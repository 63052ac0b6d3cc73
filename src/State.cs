using System;

// Stores all the states the game can be in
public static class State
{
    /// <summary>
    /// Plain int constants rather than an enum; Globals.gameState holds one of these values, so
    /// each must stay distinct.
    /// </summary>
    [NonSerialized] public static int menu = 0;
    [NonSerialized] public static int game = 1;
    [NonSerialized] public static int paused = 2;
    [NonSerialized] public static int gameOver = 3;
    [NonSerialized] public static int startAnim = 4;
}
