/*
 * Drives a door that slides its mesh between closed and an open offset, and toggles itself on a
 * randomized timer once the game has started. While closed, it opens when an enemy or a key item
 * enters its trigger. Each state change plays the matching door sound through the audio manager.
 * On entry, a player not holding a key is also shown a hint balloon, once per player.
 */
using System;
using UnityEngine;
using UnityEngine.UIElements;

public class Door : MonoBehaviour
{
    public bool isOpen;
    public Transform mesh;
    public Vector3 offset;
    public float speed;

    private float timeToToggle = 60;
    private bool activateOnce;
    private float timer;


    void Start()
    {
        // The toggle interval is 60 seconds scaled by 0.7–1.3, so 42 to 78 seconds.
        timer = timeToToggle * UnityEngine.Random.Range(0.7f, 1.3f);
    }

    // Update is called once per frame
    void Update()
    {
        if (isOpen)
        {
            // Each frame moves the mesh a fraction speed of the remaining distance, e.g. speed 0.1
            // covers 10% per frame, and this runs even before the game starts.
            mesh.transform.localPosition = Vector3.Lerp(mesh.transform.localPosition, offset, speed);
        }
        else
        {
            mesh.transform.localPosition = Vector3.Lerp(mesh.transform.localPosition, Vector3.zero, speed);
        }


        if (!GameManager.Instance.gameHasStarted)
            return;

        timer -= Time.deltaTime;

        if (timer < 0)
        {
            isOpen = !isOpen;
            timer = timeToToggle * UnityEngine.Random.Range(0.7f, 1.3f);
            if (isOpen)
                AudioManager.Instance.PlayAudio("door-open", this.transform);
            else
                AudioManager.Instance.PlayAudio("door-close", this.transform);
        }

    }

    private void OnTriggerEnter(Collider other)
    {
        var item = other.GetComponent<PlayerItem>();
        var enemy = other.GetComponent<Enemy>();
        if(!isOpen) {
            if ((item && item.itemType == ItemType.Key) || enemy)
            {
                isOpen = true;
                timer = timeToToggle;
                // Marks that this entry opened the door, so the next key or enemy exit leaves it
                // open and only clears the mark.
                activateOnce = true;
                AudioManager.Instance.PlayAudio("door-open", this.transform);
            }
        }

        var player = other.GetComponent<Player>();
        if (player)
        {
            if (!player.hasShownKeyBalloon)
            {
                if (player.itemOnHand == null || player.itemOnHand.itemType != ItemType.Key)
                {
                    player.hasShownKeyBalloon = true;
                    player.StartCoroutine(player.ShowBalloon(player.balloonKey));
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        var item = other.GetComponent<PlayerItem>();
        var enemy = other.GetComponent<Enemy>();
        if (isOpen)
        {
            if ((item && item.itemType == ItemType.Key) || enemy)
            {
                // A later exit, with no entry-opening pending, closes the door and restarts the
                // full 60-second timer.
                if (!activateOnce)
                {
                    isOpen = false;
                    timer = timeToToggle;
                    AudioManager.Instance.PlayAudio("door-close", this.transform);
                }

                activateOnce = false;
            }
        }
    }

    
}
