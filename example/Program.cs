// The start: plays the Unity engine's part for one level scene. It builds the scene from the
// game's scripts (LevelScene), plays the player, who rides the bike round the course, and the
// engine's physics, which tells a missile or fire that it hit the bike, and runs the engine
// stand-in's frames until the level ends or 120 s of game time pass.
// Usage: dotnet run --project example -- [level 1 to 10]
using System;
using UnityEngine;

int level = args.Length > 0 ? int.Parse(args[0]) : 1;
int scene = level % 2 == 1 ? 2 : 3;
Menu.count = level;
LevelScene built = null;
Engine.Scenes[scene] = () => built = new LevelScene(scene);
Application.LoadLevel(scene);
Console.WriteLine("Level " + level + ", scene " + scene);

float time = 0, angle = 0;
int crossings = 0;
Engine.Frame();
while (time < 120 && !built.menu.LevelComplete.activeSelf && !built.menu.LevelFailed.activeSelf)
{
    GameObject bike = Riding();
    angle += 20 / LevelScene.Radius * Time.deltaTime;
    bike.transform.position = new Vector3((float)Math.Sin(angle), 0, (float)Math.Cos(angle)) * LevelScene.Radius;
    bike.transform.rotation = Quaternion.LookRotation(new Vector3((float)Math.Cos(angle), 0, -(float)Math.Sin(angle)));
    foreach (GameObject missile in GameObject.FindGameObjectsWithTag("missile"))
        if ((missile.transform.position - bike.transform.position).magnitude < 2)
        {
            Console.WriteLine($"{time,6:F1} s  a missile hits the bike");
            missile.SendMessage("OnCollisionEnter", new Collision { gameObject = bike });
        }
    foreach (GameObject fire in GameObject.FindGameObjectsWithTag("fire"))
        if ((fire.transform.position - bike.transform.position).magnitude < 3)
        {
            Console.WriteLine($"{time,6:F1} s  fire reaches the bike");
            bike.SendMessage("OnParticleCollision", fire);
        }
    Engine.Frame();
    time += Time.deltaTime;
    if (RaycastColliders.count != crossings)
        Console.WriteLine($"{time,6:F1} s  finish line crossed, count {crossings = RaycastColliders.count}");
}
string outcome = built.menu.LevelComplete.activeSelf ? "LevelComplete" : built.menu.LevelFailed.activeSelf ? "LevelFailed" : "no end";
Console.WriteLine($"{time,6:F1} s  {outcome}, {crossings} crossings counted, bike at {Riding().transform.position}");

// The bike of the layout that Gameplay_Menu2 turned on.
GameObject Riding() => built.bikeA.activeSelf ? built.bikeA : built.bikeB;
