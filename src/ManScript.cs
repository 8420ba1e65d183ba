/*
 * Handles the 2D collisions of a falling jumper, settling each outcome by substrings of the other
 * collider's name and updating the static LevelMaster lives and score. A Bird contact grants a
 * life and the jumper stays in play. Any other collider not named Man or Plane starts the animator
 * and the removePlayer coroutine. That coroutine checks whether child 0, opened by a tap, is
 * active: a Ship with it open scores, a Ship without it, a Helicopter or the BottomWall costs a
 * life. Each of these outcomes removes physics, waits, then destroys the jumper.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ManScript : MonoBehaviour {
    GameObject parachute;
    Rigidbody2D rb;

    void OnCollisionEnter2D (Collision2D hit) {
        // Contains matches substrings, so names such as "Bird (Clone)" also count.
        if(hit.collider.name.Contains("Bird")){
            AudioManager.Instance.StopSound("Birds");
            AudioManager.Instance.PlaySound("Bonus");
            Debug.Log("Condition Three :: ");
            LevelMaster.lives++;
        }
        else if (!hit.collider.name.Contains("Man") && !hit.collider.name.Contains("Plane")){
            // removePlayer acts only on names containing Ship, Helicopter or BottomWall; any other
            // name gets the animator turned on and nothing more.
            gameObject.GetComponent<Animator>().enabled = true;
            StartCoroutine(removePlayer(hit));
        }
    }

    // A tap on the jumper opens its parachute, child 0.
    void OnMouseDown () {
        // Each tap reactivates the same child, so repeated taps have no further effect;
        // removePlayer reads child 0 itself rather than this field.
        parachute = transform.GetChild(0).gameObject;
        parachute.SetActive(true);
    }

    IEnumerator removePlayer (Collision2D hit) {
        // Removing the Rigidbody2D and disabling the collider before the wait stops the jumper
        // from moving or colliding again while the coroutine runs.
        if(hit.collider.name.Contains("Ship") && transform.GetChild(0).gameObject.activeSelf == true){
            Debug.Log("COndition ONE :: ");
            LevelMaster.score++;
            AudioManager.Instance.PlaySound("Bonus");
            rb = gameObject.GetComponent<Rigidbody2D>();
            Destroy(rb);
            gameObject.GetComponent<PolygonCollider2D>().enabled = false;
            yield return new WaitForSeconds(1);
            Destroy(this.gameObject);
        }
        else if(hit.collider.name.Contains("Helicopter")){
            // The helicopter is destroyed too, and its sounds change only after the one-second
            // wait.
            Debug.Log("Condition TWO :: ");
            LevelMaster.lives--;
            rb = gameObject.GetComponent<Rigidbody2D>();
            Destroy(rb);
            gameObject.GetComponent<PolygonCollider2D>().enabled = false;
            yield return new WaitForSeconds(1);
            AudioManager.Instance.PlaySound("Hit");
            AudioManager.Instance.StopSound("Helicopter");
            Destroy(hit.collider.gameObject);
            Destroy(this.gameObject);
        }
        else if (hit.collider.name.Contains("Ship") && transform.GetChild(0).gameObject.activeSelf == false){
            // Unlike the helicopter case, the Hit sound plays at once, before the wait.
            Debug.Log("Condition four :: ");
            LevelMaster.lives--;
            AudioManager.Instance.PlaySound("Hit");
            rb = gameObject.GetComponent<Rigidbody2D>();
            Destroy(rb);
            gameObject.GetComponent<PolygonCollider2D>().enabled = false;
            yield return new WaitForSeconds(1);
            Destroy(this.gameObject);
        }
        else if (hit.collider.name.Contains("BottomWall")){
            // Child 1 is shown for the half-second wait before the jumper is removed.
            Debug.Log("Condition five :: ");
            LevelMaster.lives--;
            rb = gameObject.GetComponent<Rigidbody2D>();
            Destroy(rb);
            gameObject.GetComponent<PolygonCollider2D>().enabled = false;
            transform.GetChild(1).gameObject.SetActive(true);
            AudioManager.Instance.PlaySound("Shark");
            yield return new WaitForSeconds(0.5f);
            Destroy(this.gameObject);
        }
    }
}
