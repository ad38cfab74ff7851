/*
 * Handles the player's held item: touching an item takes it and carries it at the player's origin,
 * but only with empty hands; Stun drops it where it stands.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class Player : MonoBehaviour
{
    public NavMeshAgent charAgent;
    public PlayerItem itemOnHand;
    public bool hasShownKeyBalloon;
    public GameObject balloonKey;

    private void Awake()
    {
        this.charAgent = this.GetComponent<NavMeshAgent>();
    }

    public IEnumerator ShowBalloon(GameObject balloon)
    {
        balloon.SetActive(true);
        yield return new WaitForSeconds(3);
        balloon.SetActive(false);
    }

    public void Stun()
    {
        if (itemOnHand)
        {
            itemOnHand.transform.parent = null;
            itemOnHand.playerHasIt = false;
            itemOnHand = null;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        var item = other.GetComponent<PlayerItem>();
        // An item an enemy holds means a capture: that enemy is destroyed and the item freed, and
        // the player's hand is unchanged.
        if (item && item.enemyHasIt)
        {
            Destroy(item.enemyHasIt.gameObject);
            item.enemyHasIt = null;
        }
        else if (item && !itemOnHand)
        {
            itemOnHand = item;
            item.playerHasIt = true;
            item.transform.parent = transform;
            item.transform.localPosition = Vector3.zero;
        }
    }
}
