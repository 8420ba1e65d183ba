/*
 * Scrolls a ship left each frame. When its x, rounded to three decimals, reaches the left screen
 * edge, it clones the Ship-tagged object at the right edge at its own height and destroys itself
 * ten seconds later. Beyond level 2 the tagged object is first shrunk and lowered, so clones
 * inherit that.
 */
using System;
using System.Collections;
using UnityEngine;

public class ShipScript : MonoBehaviour
{
    public float shipSpeed = 0.2f;

    /// <summary>
    /// Cleared on the first edge crossing so each ship spawns one clone.
    /// </summary>
    private bool allowSpawning = true;

    private void Update()
    {
        try
        {
            // ScreenToWorldPoint of screen (0, 0) gives the left edge's world x.
            if (float.Parse(this.gameObject.transform.position.x.ToString("0.000")) <= float.Parse(Camera.main.ScreenToWorldPoint(new Vector2(0, 0)).x.ToString("0.000"))
                && allowSpawning == true)
            {
                allowSpawning = false;
                // Returns the first Ship-tagged object found, possibly this one; null if none,
                // which throws below and is logged.
                GameObject obj = GameObject.FindGameObjectWithTag("Ship");
                if (LevelMaster.currentLevel > 2)
                {
                    obj.transform.localScale = new Vector3(0.25f, 0.4f, 0.4f);
                    obj.transform.position = new Vector3(obj.transform.position.x, -3.5f, obj.transform.position.z);
                }
                // Screen.width maps to the right edge, so the clone enters from the right.
                Instantiate(GameObject.FindGameObjectWithTag("Ship"), new Vector3(Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)).x, transform.position.y, transform.position.z), Quaternion.identity);
                StartCoroutine(DestroyShip());
            }
        }
        catch (Exception ex)
        {
            // Errors are only logged, and the Translate below still runs that frame.
            Debug.LogError("Exception is caught " + ex);
        }
        // Moves shipSpeed world units per second in local space, e.g. 0.2 units per second.
        transform.Translate(new Vector2(-Time.deltaTime * shipSpeed, 0));
    }
    IEnumerator DestroyShip()
    {
        yield return new WaitForSeconds(10f);
        Destroy(this.gameObject);
        allowSpawning = true;
    }

}
