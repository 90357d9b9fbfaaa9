/*
 * Each frame this shows the shrine's number and mirrors its selection and activation flags onto
 * child objects. While the player overlaps its collider, the shrine reports itself to PlayerScript
 * as the latest shrine visited, and as the latest activated one once activated. It also refreshes
 * the player's rest prompt. PlayerScript sets IsActivated when the player rests here, and the
 * shrine's ShrineNumber is the value used to teleport back after death.
 */
using UnityEngine;
using TMPro;

public class ShrineScript : MonoBehaviour
{
   public GameObject TeleportPointObject;
   public int ShrineNumber;
   public GameObject MapViewObject;
   public TMP_Text ShrineNumberText;
   public bool IsActivated;
   public GameObject IfShrineIsActiveObject;
   public GameObject ShrineColliderObject;
   public GameObject Player;
   public GameObject IsSelectedOnMapObject;
   public bool IsSelectedOnMap;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
     if (IsSelectedOnMap) {
        IsSelectedOnMapObject.SetActive(true);
     }
     else {
        IsSelectedOnMapObject.SetActive(false);
     }
     ShrineNumberText.text = ShrineNumber.ToString();

     // The overlap check runs only once a Player-tagged object has been found; the frame it is
     // found skips the check.
     if (Player == null){
        Player = GameObject.FindGameObjectWithTag("Player");
     }
     
     else {
     if ((ShrineColliderObject.GetComponent<BoxCollidingScript>().TheCollidingObject != null)){
     if (ShrineColliderObject.GetComponent<BoxCollidingScript>().TheCollidingObject.gameObject.tag == "Player"){
        // Calling this every frame keeps the player's 0.1 s prompt timer positive, so the prompt
        // and resting last only while the player overlaps the shrine.
        ShrineColliderObject.GetComponent<BoxCollidingScript>().TheCollidingObject.gameObject.GetComponent<PlayerScript>().SetUIPressTriangleToInteractObjectActive(true);
        ShrineColliderObject.GetComponent<BoxCollidingScript>().TheCollidingObject.gameObject.GetComponent<PlayerScript>().MostRecentlyVisitedShrine = this.gameObject;
        if (IsActivated) {
        ShrineColliderObject.GetComponent<BoxCollidingScript>().TheCollidingObject.gameObject.GetComponent<PlayerScript>().MostRecentlyVisitedActivatedShrine = this.gameObject;
        }
     }
    }
     }
    if (IsActivated) {
        if (IfShrineIsActiveObject.activeSelf == false) {
        IfShrineIsActiveObject.SetActive(true);
        }
        if (MapViewObject.activeSelf == false) {
        MapViewObject.SetActive(true);
        }
    }
    else {
        if (IfShrineIsActiveObject.activeSelf == true) {
        IfShrineIsActiveObject.SetActive(false);
        }
        if (MapViewObject.activeSelf == true) {
        MapViewObject.SetActive(false);
        }
    }
    }
}
