/*
 * Pushes a plane leftward once the shared static flag is set and drops the player prefab at its
 * position each time its x reaches the next static spawn point. The Plane sound starts on the
 * first Update and is stopped on hitting LeftWall and on destroy. spawnpoints must be assigned
 * before the flag is set, since Update reads its Length.
 */
using UnityEngine;

public class PlaneScript : MonoBehaviour
{
    Rigidbody2D rb;
    float speed = 10.0f;
    /// <summary>
    /// Write-only and static, so setting it starts every plane at once.
    /// </summary>
    private static bool _isThisTimeToSpawn = false;

    public static bool isThisTimeToSpawn{
        set{
            _isThisTimeToSpawn = value;
        }
    }
    public Transform player;

    public static Vector3[] spawnpoints;

    /// <summary>
    /// Index of the next spawn point; points are consumed in order, at most one per frame.
    /// </summary>
    int i;

    bool firstTime = true;

    // Start is called before the first frame update
    void Start()
    {
        rb = this.gameObject.GetComponent<Rigidbody2D>();
        i=0;
    }

    // Update is called once per frame
    void Update()
    {
        if(firstTime == true){
            AudioManager.Instance.PlaySound("Plane");
            firstTime = false;
        }
        if(_isThisTimeToSpawn){
            Debug.Log("the rigidbody is :: " + rb);
            // Force is scaled by frame time, e.g. 10 × 0.016 ≈ 0.16 at 60 fps.
            rb.AddForce(new Vector2(-Time.deltaTime* speed, 0.0f));
            if(i < spawnpoints.Length){
            // x is rounded to one decimal through a string, e.g. 3.04 becomes 3.0, then compared
            // with <= to the next point.
            if(float.Parse(this.gameObject.transform.position.x.ToString("0.0")) <= spawnpoints[i].x){
                Debug.Log("TIME TO SPAWN : ");
                SpawnPlayer(this.gameObject.transform.position);
                i++;
            }
            }
        }
    }

    void OnCollisionEnter2D(Collision2D hit){
        Debug.Log("THE PLANE COLLIDES WITH : " + hit.collider.name);
        if(hit.collider.name == "LeftWall"){
            AudioManager.Instance.StopSound("Plane");
            Debug.Log("LEFTWALL HIT");
            Destroy(this.gameObject);
        }
    }

    public void SpawnPlayer(Vector3 _spawnPoint){
        Debug.Log("SPAWN OF PLAYER : ");
        Instantiate(player, _spawnPoint, Quaternion.identity);
    }

    void OnDestroy(){
        Debug.Log("This is the destroy methpod of plane");
        AudioManager.Instance.StopSound("Plane");
    }
}
