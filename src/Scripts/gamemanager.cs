/*
 * Runs scene-wide actions over tagged objects: cycling a map selection through the cached shrines,
 * teleporting the player to one of them, restoring all health bars, testing attack reach by
 * distance, and removing XP containers. The shrine array is filled in Start and changes again only
 * through RefreshShrinesArray, so shrines that appear later are not seen until it is called.
 * Shrines are matched by ShrineNumber, not by their place in the array, and only activated shrines
 * take part.
 */
using UnityEngine;

public class gamemanager : MonoBehaviour
{
    public GameObject[] AllShrines;
    public int ShrineCurrentSelection;
    void Start()
    {
        RefreshShrinesArray();
    }
    public void RefreshShrinesArray(){
        AllShrines = GameObject.FindGameObjectsWithTag("Shrine");
    }
    // selects the activated shrine with the next (or previous) ShrineNumber, wrapping round
    public void SelectNextShrine(bool IsNext){
        // Multiplying by Direction turns "previous" into "next" on negated numbers, so one search
        // for the smallest value above the selection serves both directions.
        int Direction = IsNext ? 1 : -1;
        GameObject NextShrine = null;
        GameObject WrapShrine = null;
        for (int i = 0; i < AllShrines.Length; i ++){
          if (AllShrines[i].GetComponent<ShrineScript>().IsActivated) {
            int Number = AllShrines[i].GetComponent<ShrineScript>().ShrineNumber*Direction;
            // With activated shrines 1, 4 and 7 and a selection of 4, going next finds 7; going
            // previous the values are -1, -4 and -7, and the smallest above -4 is -1, so shrine 1.
            if (Number > ShrineCurrentSelection*Direction && (NextShrine == null || Number < NextShrine.GetComponent<ShrineScript>().ShrineNumber*Direction)) {
                NextShrine = AllShrines[i];
            }
            // WrapShrine is the lowest number when going next and the highest when going previous,
            // and it is used when nothing lies beyond the selection: from 7, going next wraps to
            // 1.
            if (WrapShrine == null || Number < WrapShrine.GetComponent<ShrineScript>().ShrineNumber*Direction) {
                WrapShrine = AllShrines[i];
            }
          }
        }
        if (NextShrine == null) {
            NextShrine = WrapShrine;
        }
        // With no activated shrine, both the selection and the map flags stay as they were.
        if (NextShrine == null) {
            return;
        }
        ShrineCurrentSelection = NextShrine.GetComponent<ShrineScript>().ShrineNumber;
        for (int i = 0; i < AllShrines.Length; i ++){
            // The flag is set by object identity, so if two shrines share a number, only the one
            // found first is marked.
            AllShrines[i].GetComponent<ShrineScript>().IsSelectedOnMap = AllShrines[i] == NextShrine;
        }
    }
    public void TeleportPlayerToShrine(int ShrineNumber){
        for (int i = 0; i < AllShrines.Length; i ++){
          // The player's character container, not the player object, is moved to the shrine's
          // teleport point.
          if (AllShrines[i].GetComponent<ShrineScript>().IsActivated && AllShrines[i].GetComponent<ShrineScript>().ShrineNumber == ShrineNumber) {
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerScript>().TheMainCharacterContainerObject.transform.position = AllShrines[i].GetComponent<ShrineScript>().TeleportPointObject.transform.position;
            return;
          }
        }
        print("No activated shrine with the number "+ShrineNumber.ToString()+", cannot teleport");
    }
    public void DoWorldCleanup(){
        // The player and all Enemy-tagged objects are found again on every call, then each has its
        // health refilled and its status effects removed.
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerScript>().AllHealthbarsObject.GetComponent<AllHealthbarsScript>().FullyReplenishHealthAndRemoveStatusEffects();
        GameObject[] AllEnemies = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < AllEnemies.Length; i ++){
            AllEnemies[i].GetComponent<EnemyScript>().AllHealthbarsObject.GetComponent<AllHealthbarsScript>().FullyReplenishHealthAndRemoveStatusEffects();
        }
    }
    public bool FindOutIfAValidAttack(GameObject Target, GameObject Attacker, float Range){
        if (Target == null || Attacker == null) {
            return false;
        }
        // A distance exactly equal to Range counts as in reach; a missing target or attacker never
        // does.
        return (Target.transform.position - Attacker.transform.position).magnitude <= Range;
    }
    public void DeleteAllXPContainers(){
        GameObject[] AllXPContainers = GameObject.FindGameObjectsWithTag("XPContainer");
        for (int i = 0; i < AllXPContainers.Length; i ++){
            // Unity's Destroy takes effect at the end of the frame, so these objects still exist
            // for the rest of this one.
            Destroy(AllXPContainers[i]);
        }
    }
}
