using UnityEngine;

public class LevelMaster : MonoBehaviour
{
    public static int lives = 3;
    public static int score = 0;
    public static int currentLevel = 1;

    // The level's drop points, from right to left, set in the scene.
    public Vector3[] spawnpoints;

    // Starts the plane's drops.
    void Start()
    {
        PlaneScript.spawnpoints = spawnpoints;
        PlaneScript.isThisTimeToSpawn = true;
    }
}
