using UnityEngine;

/// <summary>
/// Holds inspector references only; Start and Update are empty.
/// </summary>
public class SelfDestructScript : MonoBehaviour
{
    public GameObject TheEnemyModelObject;
    public GameObject TheDisplayAllHealthbarsObject;
    public int ThisEnemiesIndex;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
