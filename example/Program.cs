/*
 * Plays the scene on the stand-in for Unity, as the editor would: 1000 frames of 0.02 s, a line of texts,
 * camera and cursor a second. Arguments: startingPeople and startingWithVirus; a line of input a frame.
 */

using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // Load clears the scene first, so a second Load starts with no objects, no contacts and an
        // unlocked cursor.
        Spawner spawner = Load(args);
        for (int frame = 1; frame <= 1000; frame++)
        {
            // ReadLine gives null once input ends; SetInput takes that as no mouse movement and no
            // keys, so all 1000 frames still run.
            SetInput(Console.ReadLine());
            Scene.Step(0.02f);
            if (frame % 50 == 0)
            {
                Transform camera = Camera.main.transform;
                Console.WriteLine($"{spawner.healthyText.text}  {spawner.illText.text}  {spawner.deadText.text}  camera {camera.position} {camera.rotation.eulerAngles}  cursor {Cursor.lockState}");
            }
        }
    }

    /*
     * Builds what the Unity scene holds
     */
    public static Spawner Load(params string[] args)
    {
        Scene.Clear();
        // The prefab is never added to Scene.roots, so its own Guy never gets Start, Update or
        // collisions.
        GameObject guy = new GameObject { tag = "Guy" };
        guy.AddComponent<Rigidbody>();
        guy.AddComponent<MeshRenderer>();
        guy.AddComponent<Guy>().dead = new Material();

        Spawner spawner = new GameObject().AddComponent<Spawner>();
        spawner.guy = guy;
        spawner.virusMaterial = new Material();
        spawner.healthyText = new GameObject().AddComponent<Text>();
        spawner.illText = new GameObject().AddComponent<Text>();
        spawner.deadText = new GameObject().AddComponent<Text>();
        // Missing arguments keep the Spawner's own values; one that is not an integer makes
        // int.Parse throw.
        spawner.startingPeople = args.Length > 0 ? int.Parse(args[0]) : spawner.startingPeople;
        spawner.startingWithVirus = args.Length > 1 ? int.Parse(args[1]) : spawner.startingWithVirus;

        GameObject camera = new GameObject { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>();
        Scene.roots.AddRange(new[] { spawner.gameObject, camera });
        return spawner;
    }

    /*
     * A frame's input: mouse X, mouse Y, keys held, as in "5 0 W"; none once the input has ended
     */
    public static void SetInput(string line)
    {
        string[] words = (line ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Input.axes["Mouse X"] = float.Parse(words.ElementAtOrDefault(0) ?? "0");
        Input.axes["Mouse Y"] = float.Parse(words.ElementAtOrDefault(1) ?? "0");
        Input.keys.Clear();
        // Key names must match KeyCode exactly, case included, or Enum.Parse throws; keys last
        // only for the line that names them.
        Input.keys.UnionWith(words.Skip(2).Select(Enum.Parse<KeyCode>));
    }
}
