/*
 * Holds an XP amount tied to a player and gives it to that player's PlayerScript once it is within
 * 2 units, then destroys itself. SetValues must be called first, since it sets the player and
 * moves the container onto that player's position.
 */
using UnityEngine;

public class XPContainerScript : MonoBehaviour{
    public GameObject ThisBelongsToPlayer;
    public int XPContainerValue;

    public void SetValues(GameObject belongplayer, int value){
        ThisBelongsToPlayer=belongplayer;
        transform.position=ThisBelongsToPlayer.transform.position;

        XPContainerValue=value;
    }

    // Start is called before the first frame update
    void Start(){    }

    // Update is called once per frame
    void Update(){
        if(ThisBelongsToPlayer!=null){
            if((this.transform.position-ThisBelongsToPlayer.transform.position).magnitude<2f){
                ThisBelongsToPlayer.GetComponent<PlayerScript>().AddXPPoints(XPContainerValue);
                Destroy(this.gameObject);
            }
        }

    }
}
