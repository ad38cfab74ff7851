/*
 * Item type plus whether the player or an enemy holds it.
 */
using UnityEngine;

public enum ItemType { Key, Trap, Torch }

public class PlayerItem : MonoBehaviour
{
    public ItemType itemType;
    public bool playerHasIt;
    public Enemy enemyHasIt;
}
