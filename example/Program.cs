// Plays one level on the engine's stand-in: the engine's contacts and the player's tap are handed on as Unity would.
using System;
using System.Linq;
using UnityEngine;

Level level = new Level();

// Each jumper lands a second after its drop: on the ship twice, then on the helicopter, in the sea and on a bird.
GameObject[] landings = { level.Ship, level.Ship, level.Helicopter, level.BottomWall, level.Bird };
for (int i = 0; i < landings.Length; i++)
{
    GameObject man = level.NextJumper();
    level.Run(0.5f);
    // The player taps the first jumper only.
    if (i == 0) man.SendMessage("OnMouseDown");
    level.Run(0.5f);
    Level.Hit(man, landings[i]);
}

level.RunUntil(() => level.Plane.transform.position.x <= level.LeftWall.transform.position.x);
Level.Hit(level.Plane, level.LeftWall);
// Long enough for the first ship to reach the left edge and make way for its copy.
level.RunUntil(() => !Engine.Objects.Contains(level.Ship));

Console.WriteLine("Score: " + LevelMaster.score + ", lives: " + LevelMaster.lives);
Console.WriteLine("In the scene: " + string.Join(", ", Engine.Objects.Select(o => o.name)));
Console.WriteLine("Playing: " + string.Join(", ", Level.Sounds.Where(Level.IsPlaying)));
