/*
 * Turns one typed line into an action on the running game and prints the result. The first word
 * picks the command. The second word is either a scene object found by name or, for drive and
 * turn, an index into the GameController's selectedCars. The down, up and click commands run one
 * Engine frame afterwards, and wait runs as many frames as its seconds cover.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The host's commands: button clicks, finger presses, time passing, the driving and a look at objects.</summary>
public static class Host
{
    public static void Command(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line, or one of spaces only, does nothing.
        if (w.Length == 0) return;
        var go = w.Length > 1 ? GameObject.Find(w[1]) : null;
        // The car is looked up only for drive and turn, so no other command parses its second word
        // as a number. Outside a race there is no GameController, and car stays null.
        var car = w[0] == "drive" || w[0] == "turn" ? UnityEngine.Object.FindObjectOfType<GameController>()?.selectedCars[int.Parse(w[1])] : null;
        if (w[0] == "wait")
        {
            Engine.Run(float.Parse(w[1]));
            Console.WriteLine("time " + Time.time.ToString("F1"));
        }
        else if (w[0] == "prefs")
            Console.WriteLine(string.Join(" ", w.Skip(1).Select(k => k + "=" + PlayerPrefs.GetInt(k))));
        else if ((w[0] == "drive" || w[0] == "turn") && car == null)
            Console.WriteLine("no race is on");
        else if (w[0] == "drive" && !car.GetComponent<RCC_CarControllerV3>().canControl)
            Console.WriteLine(car.name + " waits for GO");
        else if (w[0] == "drive")
        {
            // The whole velocity is replaced along the car's facing: "drive 0 12" moves the first
            // car forward at 12 units a second and drops any sideways speed.
            car.GetComponent<Rigidbody>().velocity = car.transform.forward * float.Parse(w[2]);
            Console.WriteLine(car.name + " drives at " + w[2] + " from " + car.transform.position);
        }
        else if (w[0] == "turn")
        {
            var turn = Quaternion.Euler(0, float.Parse(w[2]), 0);
            // Rotating both the car and its velocity about world y keeps it moving where it now
            // faces: a car going +z at 10 goes +x at 10 after "turn 0 90".
            car.transform.rotation = turn * car.transform.rotation;
            car.GetComponent<Rigidbody>().velocity = turn * car.GetComponent<Rigidbody>().velocity;
            Console.WriteLine(car.name + " turns to " + car.transform.forward);
        }
        else if (go == null)
            Console.WriteLine("no active object " + (w.Length > 1 ? w[1] : ""));
        else if (w[0] == "show")
            Show(go, "");
        else if (w[0] == "down" || w[0] == "up")
        {
            if (w[0] == "down") Engine.PointerDown(go);
            else Engine.PointerUp(go);
            Console.WriteLine("finger " + w[0] + " on " + go.name);
            // The frame lets Start, Update, coroutines, destroys and scene loads react to the
            // press.
            Engine.Frame();
        }
        else if (w[0] == "click")
        {
            // The first MonoBehaviour with a public method of that name gets the call, so
            // component order decides between two matches.
            var target = go.GetComponents<MonoBehaviour>().FirstOrDefault(c => c.GetType().GetMethod(w[2]) != null);
            if (target == null)
            {
                Console.WriteLine("no " + w[2] + " on " + go.name);
                return;
            }
            Console.WriteLine(target.GetType().Name + "." + w[2] + "(" + (w.Length > 3 ? w[3] : "") + ") on " + go.name);
            // The words after the method name go as strings, and Send drops them for a method with
            // no parameters.
            Engine.Send(target, w[2], w.Skip(3).ToArray());
            Engine.Frame();
        }
        else Console.WriteLine("commands: click OBJECT METHOD [ARG], down OBJECT, up OBJECT, wait SECONDS, drive CAR SPEED, turn CAR DEGREES, show OBJECT, prefs KEY...");
    }

    static void Show(GameObject go, string indent)
    {
        var text = go.GetComponent<Text>();
        Console.WriteLine(indent + go.name + " [" + go.tag + "] " + go.transform.position + (text ? " \"" + text.text + "\"" : ""));
        for (int i = 0; i < go.transform.childCount; i++)
            if (go.transform.GetChild(i).gameObject.activeSelf) Show(go.transform.GetChild(i).gameObject, indent + "  ");
    }
}
