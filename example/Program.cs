/*
 * Loads the example scene, then runs one command per input line. Pointer, key and wait commands
 * set input and step frames, while send, color and eraser act on objects or AppController flags at
 * once. The scene is printed again when input ends.
 */
using System;
using UnityEngine;

// Plays the example scene from the player's input on standard input, a line at a time; see README.md.
ExampleScene.Load();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (word.Length == 0) continue;
    switch (word[0])
    {
        case "down":
        case "move":
            // Both down and move press at the given screen point, so word[1] and word[2] must
            // parse as integers.
            Engine.SetPointer(int.Parse(word[1]), int.Parse(word[2]), true);
            Engine.Frame();
            break;
        case "up":
            // Releases the button at the current pointer, because Input.mousePosition reads the
            // engine's pointer.
            Engine.SetPointer(Input.mousePosition.x, Input.mousePosition.y, false);
            Engine.Frame();
            break;
        case "key":
            Engine.PressKey(Enum.Parse<KeyCode>(word[1]));
            Engine.Frame();
            break;
        case "wait":
            // A wait of 0 runs no frame.
            for (int frame = 0; frame < int.Parse(word[1]); frame++) Engine.Frame();
            break;
        case "send":
            GameObject.Find(word[1]).SendMessage(word[2]);
            break;
        case "color":
            AppController.paintColorSelected = int.Parse(word[1]);
            break;
        case "eraser":
            AppController.isRemover = word[1] == "on";
            break;
        case "load":
            Engine.Clear();
            ExampleScene.Load();
            break;
        case "print":
            ExampleScene.Print();
            break;
        default:
            Console.Error.WriteLine("unknown input: " + line);
            break;
    }
}
ExampleScene.Print();
