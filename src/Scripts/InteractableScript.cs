/*
 * Each frame, when the player is within 2 units, this object becomes the player's latest
 * interactable and the press-triangle prompt is shown.
 */
using UnityEngine;

public class InteractableScript : MonoBehaviour
{
    public InventoryMaterial ThisInteractableInventoryMaterial;
    public int ThisInteractablesID;
    public bool IsOwnedByAnotherPlayer;
    public uint TheOtherPlayersNetworkID;
    public bool IsPlayerInRange;
    GameObject Player;
    public void DoDestroyThis(){
        Destroy(gameObject);
    }
    void Update()
    {
        // The player is looked up lazily, and again whenever the reference reads as null, which in
        // Unity includes a destroyed object.
        if (Player == null) {
            Player = GameObject.FindGameObjectWithTag("Player");
        }
        IsPlayerInRange = (transform.position - Player.transform.position).magnitude < 2f;
        if (IsPlayerInRange) {
            Player.GetComponent<PlayerScript>().TheLatestInteractable = gameObject;
            Player.GetComponent<PlayerScript>().SetUIPressTriangleToInteractObjectActive(true);
        }
    }
}
