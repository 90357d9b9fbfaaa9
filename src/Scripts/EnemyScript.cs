/*
 * Sets the enemy model's die and attack animator flags from its health and the player's distance
 * each frame, and hits the player when the attack animation raises its event. Start must run
 * before Update or AttackEvent, because both use the Gamemanager-tagged and Player-tagged objects
 * it looks up. Reach is a distance of at most 3 units, inclusive.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour
{
    public int ThisEnemyIndex;
    public GameObject EnemyModelObject;
    public GameObject AllHealthbarsObject;
    GameObject GameManager;
    GameObject Player;
    void Start()
    {
        GameManager = GameObject.FindGameObjectWithTag("Gamemanager");
        Player = GameObject.FindGameObjectWithTag("Player");
    }
    bool IsAlive(){
        return AllHealthbarsObject.GetComponent<AllHealthbarsScript>().StatsDataObject.GetComponent<StatsDataScript>().CurrentHealth > 0;
    }
    bool IsPlayerInReach(){
        return GameManager.GetComponent<gamemanager>().FindOutIfAValidAttack(Player,gameObject,3f);
    }
    void Update()
    {
        EnemyModelObject.GetComponent<Animator>().SetBool("IsDie",!IsAlive());
        EnemyModelObject.GetComponent<Animator>().SetBool("IsAttack",IsAlive() && IsPlayerInReach());
    }
    // the attack animation's event
    public void AttackEvent(){
        // Both checks are repeated here because the enemy may have died, or the player may have
        // moved away, between the start of the animation and its event.
        if (IsAlive() && IsPlayerInReach()) {
            Player.GetComponent<PlayerScript>().AttackPlayer(AllHealthbarsObject.GetComponent<AllHealthbarsScript>().GetAllAttackTypesAsFloatArray());
        }
    }
}
