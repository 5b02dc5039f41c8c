// The host's part: builds the scenes, reads the player's words, steps frames and prints the screen.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Start();
        Console.WriteLine(Engine.Screen());
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
        {
            Play(line);
            Console.WriteLine(Engine.quit ? "Bye." : "\n" + Engine.Screen());
        }
    }

    // Each word clicks the shown button of that label or presses that key, one frame each; then the game runs one second more.
    public static void Play(string line)
    {
        foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            Button button = Array.Find(UnityEngine.Object.FindObjectsOfType<Button>(), b => string.Equals(b.gameObject.name, word, StringComparison.OrdinalIgnoreCase));
            if (button != null) button.onClick();
            else if (Enum.TryParse(word, true, out KeyCode key) && Enum.IsDefined(key)) Input.Press(key);
            else Console.WriteLine("No button or key: " + word);
            Engine.Step();
        }
        // Fifty frames at 0.02 seconds each make the one second; a quit stops the frames early.
        for (int frame = 0; frame < 50 && !Engine.quit; frame++) Engine.Step();
    }
}
