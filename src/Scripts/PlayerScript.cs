/*
 * Drives the local player each frame from gamepad input. The right stick turns the camera rig, the
 * left stick moves the character relative to that camera, and single-press toggles open the map,
 * inventory, lock-on, horse mode and shrine rest, pick up or drop items, and switch PVP or trade
 * mode. ButtonInputClass turns held button states into one-frame presses. Flags set in earlier
 * frames (IsMapOpen, IsInventoryOpen, IsRestToggle) decide whether movement is allowed.
 * AttackEvent, ShieldEvent, ItemDrinkEvent, AttackPlayer and the shrine prompt setter are public
 * entry points that nothing in this file calls; they apply stamina costs, damage and item use.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using TMPro;
using UnityEngine.SceneManagement;
using Mirror;
/// <summary>
/// Returns true only on the first call where the input is true after a call where it was false;
/// call it once per frame with the current state. Example: inputs false, true, true, false, true
/// return false, true, false, false, true.
/// </summary>
public class ButtonInputClass {
    bool Toggle;
    public bool UpdateGetWhenPressed(bool TheButtonInputBool) {
         if (TheButtonInputBool) {
            if (!Toggle) {
                Toggle = true;
                return true;
            }
        } else if (Toggle) {
                   // Clearing the flag on release is what re-arms the next press.
                   Toggle = false;
             }
        return false;
    }
}
public class PlayerScript : MonoBehaviour
{
    InputDevice d = new InputDevice();
    /// <summary>
    /// Starts as world forward and keeps its last value when the stick is released, so the facing
    /// set from it never becomes zero.
    /// </summary>
    Vector3 combinedvector = new Vector3(0f,0f,1f);
    GameObject GameManager;
    public GameObject Camera;
    public GameObject CamAttatchedObject;
    public GameObject TheMainCharacterContainerObject;
    public GameObject TheInventoryObject;
    public GameObject AllHealthbarsObject;
    public GameObject ExampleAllHealthbarsObject;
    ButtonInputClass R3Button = new ButtonInputClass();
    ButtonInputClass L3Button = new ButtonInputClass();
    /// <summary>
    /// All three triangle trackers read buttonNorth for different actions, each keeping its own
    /// edge state. One press therefore fires every triangle check reached in that frame, and the
    /// same holds for the paired d-pad and X trackers.
    /// </summary>
    ButtonInputClass TriangleButton = new ButtonInputClass();
    ButtonInputClass TriangleButton2 = new ButtonInputClass();
    ButtonInputClass TriangleButton3 = new ButtonInputClass();
    ButtonInputClass SquareButton = new ButtonInputClass();
    ButtonInputClass SelectButton = new ButtonInputClass();
    ButtonInputClass StartButton = new ButtonInputClass();
    ButtonInputClass DpadLeft = new ButtonInputClass();
    ButtonInputClass DpadRight = new ButtonInputClass();
    ButtonInputClass XButton = new ButtonInputClass();
    ButtonInputClass DpadLeft2 = new ButtonInputClass();
    ButtonInputClass DpadRight2 = new ButtonInputClass();
    ButtonInputClass XButton2 = new ButtonInputClass();
    ButtonInputClass L1 = new ButtonInputClass();
    ButtonInputClass R1 = new ButtonInputClass();
    /// <summary>
    /// Set to 0 when the stick is idle, 1 when walking and 10 in horse mode; it scales translation
    /// and feeds the RunSpeed animator parameter.
    /// </summary>
    float runspeed;
    bool CanPlayerMove = true;
    /// <summary>
    /// Countdown in seconds. Shrines refresh it to 0.1 every frame the player overlaps them, so it
    /// stays positive only while the player stands there; the prompt and resting both depend on it.
    /// </summary>
    float PressTriangleQuickTimerToSetOff = 0.1f;
    bool IsRestToggle;
    Vector3 TheCameraForwardDirection;
    public bool DoLockon;
    bool IsBlocking;
    public GameObject[] AllEnemies;
    public bool DebugRefreshEnemiesList;
    public GameObject AttackCollidingBoxObject;
    bool IsMapOpen;
    bool IsInventoryOpen;
    public GameObject InventoryUIContainerObject;
    public bool IsHorseMovementMode;
    public GameObject PressTriangleToInteractUIObject;
    public void SetUIPressTriangleToInteractObjectActive(bool val){
        PressTriangleQuickTimerToSetOff = 0.1f;
        PressTriangleToInteractUIObject.SetActive(val);
    }
    public GameObject MostRecentlyVisitedShrine;
    public GameObject MostRecentlyVisitedActivatedShrine;
    public int CurrentlyHeldXPPoints;
    public TMP_Text HeldXPPointsTextDisplay;
    public GameObject XPContainerTemplate;
    public GameObject UIObjectMinimap;
    public GameObject UIObjectMaximap;
    public TMP_Text IsPvpModeText;
    public bool IsPvpMode;
    public TMP_Text IsTradeModeText;
    public bool IsTradeMode;
    public GameObject TheOverridingPlayerObject;
    public GameObject TheNetworkManagerObject;
    /// <summary>
    /// Linear scan that keeps the smallest Euclidean distance, skipping destroyed entries. Returns
    /// null when the array is empty or every entry is gone. It needs AllEnemies assigned, which
    /// Start and Update ensure.
    /// </summary>
    GameObject FindNearestEnemy(){
        GameObject TheNearestEnemyObj = null;
        int i = 0;
        float SmallestDistance = 1000000000f;
        for (i = 0   ; i < AllEnemies.Length; i ++){
          if (AllEnemies[i] != null){
           if ((AllEnemies[i].transform.position - transform.position).magnitude < SmallestDistance) {
            TheNearestEnemyObj = AllEnemies[i];
            SmallestDistance = (AllEnemies[i].transform.position - transform.position).magnitude;
           }
          }
        }
        return TheNearestEnemyObj;
    }
    /// <summary>
    /// Starts from the nearest ordinary enemy. With no enemy it uses a placeholder distance of
    /// 1,000,000, so any qualifying player wins. A ghost counts only if it is not the local player
    /// and both it and this player have PVP on. Example: an enemy 12 units away and a PVP ghost 8
    /// units away return the ghost.
    /// </summary>
    GameObject FindNearestEnemyIncludingPVP(){
        GameObject TheNearestEnemyObj = FindNearestEnemy();
        float SmallestDistance = 1000000000f;
        Vector3 TheVectorDistanceBetween = new Vector3(1000000f,0f,0f);
        if (TheNearestEnemyObj != null){
         TheVectorDistanceBetween = (TheNearestEnemyObj.transform.position - transform.position);
        }
        SmallestDistance = TheVectorDistanceBetween.magnitude;
        GameObject[] AllAnotherPlayerGhostObjects = GameObject.FindGameObjectsWithTag("AnotherPlayersGhostObject");
        int i = 0;
        for (i = 0   ; i < AllAnotherPlayerGhostObjects.Length; i ++){
          // Every object with this tag is expected to carry AMultiplayerObjectScript.
          if (AllAnotherPlayerGhostObjects[i].GetComponent<AMultiplayerObjectScript>().isLocalPlayer == false){
        if (AllAnotherPlayerGhostObjects[i].GetComponent<AMultiplayerObjectScript>().TheLocalPlayerData.IsPVPMode) {
            if (IsPvpMode == true){
           TheVectorDistanceBetween = (AllAnotherPlayerGhostObjects[i].transform.position - transform.position);
            if (TheVectorDistanceBetween.magnitude < SmallestDistance) {
                SmallestDistance = TheVectorDistanceBetween.magnitude;
           TheNearestEnemyObj = AllAnotherPlayerGhostObjects[i];
            }
            }
           }
          }
        }
        return TheNearestEnemyObj;
    }
    /// <summary>
    /// Rescans by tag; attacks and lock-on toggles call it first so that enemies spawned or
    /// destroyed since are seen.
    /// </summary>
    public void RefreshEnemyList(){
        AllEnemies = GameObject.FindGameObjectsWithTag("Enemy");
    }
    void Start()
    {
        // If the manager is missing here, Update retries the lookup each frame.
        GameManager = GameObject.FindGameObjectWithTag("Gamemanager");
        RefreshEnemyList();
    }
    void LevelUpStatsMenuLogic(){
        if (IsRestToggle == true) {
            ExampleAllHealthbarsObject = AllHealthbarsObject;
        }
    }
    /// <summary>
    /// Movement is allowed only while the map, inventory and rest are all off. Update calls this
    /// near its end, so movement reads the value from the previous frame and a toggle affects it
    /// one frame later.
    /// </summary>
    void SetCanPlayerMoveUpdate(){
        CanPlayerMove = true;
        if (IsMapOpen == true) {
            CanPlayerMove = false;
        }
        if (IsInventoryOpen == true) {
            CanPlayerMove = false;
        }
        if (IsRestToggle == true) {
            CanPlayerMove = false;
        }
    }
    /// <summary>
    /// A swing costs 20 stamina. When TryAndDamageStamina refuses, no damage is dealt and only the
    /// IsAttack animator bool is cleared. On success, the nearest enemy and every ghost object that
    /// gamemanager accepts with the 3f argument receive this player's attack types.
    /// </summary>
    public void AttackEvent(){
    if (AllHealthbarsObject.GetComponent<AllHealthbarsScript>().TryAndDamageStamina(20f,false)) {
        RefreshEnemyList();
        GameObject ClosestEnemyObj = FindNearestEnemy();
        if (ClosestEnemyObj != null) {
            if (GameManager.GetComponent<gamemanager>().FindOutIfAValidAttack(ClosestEnemyObj,gameObject,3f)){
                ClosestEnemyObj.GetComponent<EnemyScript>().AllHealthbarsObject.GetComponent<AllHealthbarsScript>().AttackThis(AllHealthbarsObject.GetComponent<AllHealthbarsScript>().GetAllAttackTypesAsFloatArray());
            }
        }
        // find other players
        GameObject[] AllAnotherPlayerGhostObjects = GameObject.FindGameObjectsWithTag("AnotherPlayersGhostObject");
        int i = 0;
        for (i = 0   ; i < AllAnotherPlayerGhostObjects.Length; i ++){
            if (GameManager.GetComponent<gamemanager>().FindOutIfAValidAttack(AllAnotherPlayerGhostObjects[i],gameObject,3f)){
                AllAnotherPlayerGhostObjects[i].GetComponent<AMultiplayerObjectScript>().RequestAttackThePlayerThisGhostBelongsTo(AllHealthbarsObject.GetComponent<AllHealthbarsScript>().GetAllAttackTypesAsFloatArray());
            }
        }
        // Returning here leaves IsAttack untouched after a paid swing; only the refused path
        // resets it.
        return;
    }
    GetComponent<Animator>().SetBool("IsAttack",false);
    }
    /// <summary>
    /// Returns the tagged object flagged as the local player, or null if there is none; if several
    /// match, the last one found wins.
    /// </summary>
    public GameObject GetTheLocalGhostObject(){
        GameObject TheLocalGhostObject = null;
         GameObject[] AllAnotherPlayerGhostObjects = GameObject.FindGameObjectsWithTag("AnotherPlayersGhostObject");
        int i = 0;
        for (i = 0   ; i < AllAnotherPlayerGhostObjects.Length; i ++){
         if (AllAnotherPlayerGhostObjects[i].GetComponent<AMultiplayerObjectScript>().isLocalPlayer) {
            TheLocalGhostObject = AllAnotherPlayerGhostObjects[i];
         }
        }
        return TheLocalGhostObject;
    }
    /// <summary>
    /// Replaces any existing XP containers with one new container holding all held XP, zeroes the
    /// held XP, then teleports to the last activated shrine by its ShrineNumber. Update calls this
    /// every frame in which health is at or below zero.
    /// </summary>
    public void PlayerDie(){
        GameManager.GetComponent<gamemanager>().DeleteAllXPContainers();
        GameObject TempXPContainerObject = Instantiate(XPContainerTemplate);
        TempXPContainerObject.GetComponent<XPContainerScript>().SetValues(gameObject,CurrentlyHeldXPPoints);
        CurrentlyHeldXPPoints = 0;
        GameManager.GetComponent<gamemanager>().RefreshShrinesArray();
        if (MostRecentlyVisitedActivatedShrine != null){
        GameManager.GetComponent<gamemanager>().TeleportPlayerToShrine(MostRecentlyVisitedActivatedShrine.GetComponent<ShrineScript>().ShrineNumber);
        }
        else {
            print("No Starting Shrine has been set!, cannot teleport back");
        }
        GameManager.GetComponent<gamemanager>().DoWorldCleanup();
    }
    public void AddXPPoints(int points){
        CurrentlyHeldXPPoints += points;
    }
    public void ShieldEvent(){
        print("Player Shield Event");
        IsBlocking = true;
    }
    /// <summary>
    /// Checks only the currently selected material. It must match the name exactly (ordinal) and
    /// have a count above zero; on success it removes one and returns true.
    /// </summary>
    bool TryToUseItemOfType(string ItemName){
        
        bool Success = false;
        if (TheInventoryObject.GetComponent<InventoryScript>().CurrentlySelectedInventoryMaterial != null) {
            if (string.Equals(TheInventoryObject.GetComponent<InventoryScript>().CurrentlySelectedInventoryMaterial.MaterialName,ItemName)) {
                if (TheInventoryObject.GetComponent<InventoryScript>().CurrentlySelectedInventoryMaterial.MaterialCount > 0) {
                    Success = true;
                    TheInventoryObject.GetComponent<InventoryScript>().CurrentlySelectedInventoryMaterial.Add(-1);
                }
            }
        }
        return Success;
    }
    /// <summary>
    /// Both checks run, but the selection has only one name, so at most one flask is used per call.
    /// This adds 50 health or mana with no cap applied here.
    /// </summary>
    void UseSelectedItem(){
        if (TryToUseItemOfType("Flask Of Health")) {
            AllHealthbarsObject.GetComponent<AllHealthbarsScript>().StatsDataObject.GetComponent<StatsDataScript>().CurrentHealth += 50f;
        }
        if (TryToUseItemOfType("Flask Of Mana")) {
            AllHealthbarsObject.GetComponent<AllHealthbarsScript>().StatsDataObject.GetComponent<StatsDataScript>().CurrentMana += 50f;
        }
    }
    public void ItemDrinkEvent(){
        UseSelectedItem();

    }
    /// <summary>
    /// While blocking, an incoming hit costs 20 stamina and is fully absorbed if paid. Otherwise,
    /// or when stamina is short, the block animation is cleared and the whole attack is applied.
    /// </summary>
    public void AttackPlayer(float[] AllAttackTypes){
        // apply shield logic here

        if (IsBlocking) {
            if (AllHealthbarsObject.GetComponent<AllHealthbarsScript>().TryAndDamageStamina(20f,true)) {
                print("Player Is Blocking, Temporary until something else might be added here?");
                return;
            }
        }
        GetComponent<Animator>().SetBool("IsBlock",false);
        AllHealthbarsObject.GetComponent<AllHealthbarsScript>().AttackThis(AllAttackTypes);
    }
    public GameObject TheLatestInteractable;
    public int InteractableAssignmentID;
    public GameObject InteractablePrefab;
    /// <summary>
    /// A true response adds the interactable's stored count to the inventory. Either way the
    /// interactable is destroyed if it still exists.
    /// </summary>
    public void DoAddAndDestroyLatestInteractable(bool theresponse){
        if (theresponse) {
            if (TheLatestInteractable != null) {
            TheInventoryObject.GetComponent<InventoryScript>().ChangeCountItemOfType(TheLatestInteractable.GetComponent<InteractableScript>().ThisInteractableInventoryMaterial.MaterialCount,TheLatestInteractable.GetComponent<InteractableScript>().ThisInteractableInventoryMaterial.MaterialName);
            }
        }
        else {
            print("the response was false, will not give the inventory item");
        }
        if (TheLatestInteractable != null) {
            TheLatestInteractable.GetComponent<InteractableScript>().DoDestroyThis();
        }
        else {
            print("The Latest Interactable Does not exist - cannot delete it (nor add its item to the inventory)");
        }
    }
    public void DoAddInventoryItem(int change,string name){
        TheInventoryObject.GetComponent<InventoryScript>().ChangeCountItemOfType(change,name);
    }
    /// <summary>
    /// Runs only while the application has focus. The labels, death check and prompt timer run
    /// before the gamepad check, so they work without a pad; everything after that check needs
    /// Gamepad.current.
    /// </summary>
    void Update()
    {
      if (Application.isFocused == false) {
        return;
      }
    HeldXPPointsTextDisplay.text = "XP: "+CurrentlyHeldXPPoints.ToString();
    IsPvpModeText.text = "Is PVP Enabled: "+IsPvpMode.ToString();
    IsTradeModeText.text = "Is Trade Enabled: "+IsTradeMode.ToString();
    if (AllHealthbarsObject.GetComponent<AllHealthbarsScript>().StatsDataObject.GetComponent<StatsDataScript>().CurrentHealth <= 0){
        PlayerDie();
    }
    if (GameManager == null) {
        GameManager = GameObject.FindGameObjectWithTag("Gamemanager");
        
    }
    // The prompt hides once 0.1 s pass without a shrine refreshing the timer.
    PressTriangleQuickTimerToSetOff -= Time.deltaTime;
    if (PressTriangleQuickTimerToSetOff <= 0){
        PressTriangleToInteractUIObject.SetActive(false);
    }
    if (Gamepad.current == null) {
        return;
    }
    Vector2 TheLeftStickPosition = new Vector2(0,0);
    Vector2 TheRightStickPosition = new Vector2(0,0);
    TheLeftStickPosition.x = Gamepad.current.leftStick.x.ReadValue();
    TheLeftStickPosition.y = Gamepad.current.leftStick.y.ReadValue();
    TheRightStickPosition.x = Gamepad.current.rightStick.x.ReadValue();
    TheRightStickPosition.y = Gamepad.current.rightStick.y.ReadValue();
    

    
    if (CamAttatchedObject != null){
     // Full stick deflection turns the rig 90 degrees per second about world up.
     CamAttatchedObject.transform.Rotate(Vector3.up,TheRightStickPosition.x*Time.deltaTime*90f);
    }
    if (CamAttatchedObject != null){
        // Flattening and normalising keeps movement horizontal when the camera pitches. Example:
        // forward (0.6, -0.8, 0) becomes (1, 0, 0).
        TheCameraForwardDirection = new Vector3(CamAttatchedObject.transform.forward.x,0f,CamAttatchedObject.transform.forward.z);
        TheCameraForwardDirection.Normalize();
    }


    Vector2 movementVector;
    Vector3 TheForwardMovement = new Vector3(0f,0f,0f);
    Vector3 TheSidewaysMovement = new Vector3(0f,0f,0f);

    if (CanPlayerMove == true) {
      // Facing the container along the camera makes its forward and right the axes for the left
      // stick.
      TheMainCharacterContainerObject.transform.forward = TheCameraForwardDirection;
    }
    

    movementVector = new Vector2(TheLeftStickPosition.x,TheLeftStickPosition.y);
    // Normalising gives any deflection full speed, so (0.1, 0) becomes (1, 0); a zero reading
    // stays zero and counts as idle.
    movementVector.Normalize();
    if (Mathf.Abs(movementVector.x) > 0 || Mathf.Abs(movementVector.y) > 0){
     TheForwardMovement = TheMainCharacterContainerObject.transform.forward*movementVector.y;
     TheSidewaysMovement = TheMainCharacterContainerObject.transform.right*movementVector.x;
     combinedvector = TheForwardMovement+TheSidewaysMovement;
     if (IsHorseMovementMode) {
      runspeed = 10;
     }
     else {
        runspeed = 1;
     }
    }
    else {
        runspeed = 0;
    }
    if (CanPlayerMove == true) {
     // The player object turns to face the direction of travel.
     gameObject.transform.forward = combinedvector;
    // World-space speed is runspeed × 4 per second: 4 when walking, 40 on horseback.
    TheMainCharacterContainerObject.transform.Translate(combinedvector*runspeed*4f*Time.deltaTime,Space.World);
    }
    // Near a shrine, while the timer is positive, triangle activates it, runs world cleanup and
    // toggles resting. Anywhere else it always ends rest. The same press also reaches the pickup
    // check below.
    if (TriangleButton.UpdateGetWhenPressed(Gamepad.current.buttonNorth.isPressed)) {
     if (MostRecentlyVisitedShrine != null && PressTriangleQuickTimerToSetOff > 0.0f) {
      MostRecentlyVisitedShrine.GetComponent<ShrineScript>().IsActivated = true;
      if (GameManager != null) {
        GameManager.GetComponent<gamemanager>().DoWorldCleanup();
      }
      IsRestToggle = !IsRestToggle;
     }
     else {
        IsRestToggle = false;
     }
    }
    
    LevelUpStatsMenuLogic();
    // While the map is open, the d-pad cycles the selected shrine and X teleports to it. The
    // activeSelf checks avoid calling SetActive on every frame.
    if (IsMapOpen == true) {
     if (DpadLeft.UpdateGetWhenPressed(Gamepad.current.dpad.left.isPressed)) {
      GameManager.GetComponent<gamemanager>().SelectNextShrine(false);
     }
     if (DpadRight.UpdateGetWhenPressed(Gamepad.current.dpad.right.isPressed)) {
      GameManager.GetComponent<gamemanager>().SelectNextShrine(true);
     }
     // teleport to the selected shrine
     if (XButton.UpdateGetWhenPressed(Gamepad.current.buttonSouth.isPressed)) {
        GameManager.GetComponent<gamemanager>().TeleportPlayerToShrine(GameManager.GetComponent<gamemanager>().ShrineCurrentSelection);
     }
     if (UIObjectMinimap.activeSelf == true) {
        UIObjectMinimap.SetActive(false);
     }
     if (UIObjectMaximap.activeSelf == false) {
        UIObjectMaximap.SetActive(true);
     }
    }
    else {
        if (UIObjectMinimap.activeSelf == false) {
        UIObjectMinimap.SetActive(true);
     }
     if (UIObjectMaximap.activeSelf == true) {
        UIObjectMaximap.SetActive(false);
     }
    }
    // The list is refreshed before the toggle so that lock-on targets current enemies.
    if (R3Button.UpdateGetWhenPressed(Gamepad.current.rightStickButton.isPressed)) {
     RefreshEnemyList();
       DoLockon = !DoLockon;
    }
    if (L3Button.UpdateGetWhenPressed(Gamepad.current.leftStickButton.isPressed)) {
        IsHorseMovementMode = !IsHorseMovementMode;
    }
    // Lock-on runs after camera rotation and movement, so it overrides both each frame. It faces
    // the rig and the player toward the target on the horizontal plane.
    if (DoLockon) {
     GameObject TempNearestEnemy = FindNearestEnemyIncludingPVP();
     if (TempNearestEnemy != null) {
        Vector3 TempLookVector = TempNearestEnemy.transform.position - transform.position;
        TempLookVector.Normalize();
        CamAttatchedObject.transform.forward = new Vector3(TempLookVector.x,0,TempLookVector.z);
        transform.forward = new Vector3(TempLookVector.x,0,TempLookVector.z);
     }
    }
    // Pickup works only when the item is in range and the inventory is closed. This player's own
    // items are added and destroyed locally. Another player's item is requested through the local
    // ghost by that player's network id and the item id, which relies on a local ghost object
    // existing.
    if (TriangleButton2.UpdateGetWhenPressed(Gamepad.current.buttonNorth.isPressed)) {
     if (TheLatestInteractable != null){
     if ((TheLatestInteractable.GetComponent<InteractableScript>().IsPlayerInRange) && (IsInventoryOpen == false)){
     if (!TheLatestInteractable.GetComponent<InteractableScript>().IsOwnedByAnotherPlayer) {
     TheInventoryObject.GetComponent<InventoryScript>().ChangeCountItemOfType(TheLatestInteractable.GetComponent<InteractableScript>().ThisInteractableInventoryMaterial.MaterialCount,TheLatestInteractable.GetComponent<InteractableScript>().ThisInteractableInventoryMaterial.MaterialName);
      Destroy(TheLatestInteractable);
     }
     else {
            GetTheLocalGhostObject().GetComponent<AMultiplayerObjectScript>().RequestPickupOfAnotherPlayersItem(TheLatestInteractable.GetComponent<InteractableScript>().TheOtherPlayersNetworkID,TheLatestInteractable.GetComponent<InteractableScript>().ThisInteractablesID);
     }
     }
     }
    }
    if (DebugRefreshEnemiesList){
        DebugRefreshEnemiesList = false;
        RefreshEnemyList();
    }
    // Covers the case where the list was never filled.
    if (AllEnemies == null ){
        RefreshEnemyList();
    }
    // The map and inventory toggle independently and can both be open; each then reads the d-pad
    // through its own tracker, so one press affects both.
    if (SelectButton.UpdateGetWhenPressed(Gamepad.current.selectButton.isPressed)) {
        IsMapOpen = !IsMapOpen;
    }
    if (StartButton.UpdateGetWhenPressed(Gamepad.current.startButton.isPressed)) {
        IsInventoryOpen = !IsInventoryOpen;
    }
    // inventory logic
    if (IsInventoryOpen == true) {
      if (InventoryUIContainerObject.activeSelf == false) {
        InventoryUIContainerObject.SetActive(true);
      }
      // The selection index moves by one per press; no bounds are applied here.
      if (DpadLeft2.UpdateGetWhenPressed(Gamepad.current.dpad.left.isPressed)) {
      TheInventoryObject.GetComponent<InventoryScript>().CurrentInventoryItemSelection -= 1;
      }
      if (DpadRight2.UpdateGetWhenPressed(Gamepad.current.dpad.right.isPressed)) {
      TheInventoryObject.GetComponent<InventoryScript>().CurrentInventoryItemSelection += 1;
      }
      if (TheInventoryObject.GetComponent<InventoryScript>().CurrentlySelectedInventoryMaterial != null) {
        // X toggles PVP when "Redhorn Of Combat" is selected and trade when "Greenscale Of Trade"
        // is selected; other materials are only printed.
        if (XButton2.UpdateGetWhenPressed(Gamepad.current.buttonSouth.isPressed)) {
            if (string.Equals(TheInventoryObject.GetComponent<InventoryScript>().CurrentlySelectedInventoryMaterial.MaterialName,"Redhorn Of Combat")) {
                 IsPvpMode = !IsPvpMode;
            }
            // change trade mode here
            if (string.Equals(TheInventoryObject.GetComponent<InventoryScript>().CurrentlySelectedInventoryMaterial.MaterialName,"Greenscale Of Trade")) {
                IsTradeMode = !IsTradeMode;
            }
            print("Selected material name: "+TheInventoryObject.GetComponent<InventoryScript>().CurrentlySelectedInventoryMaterial.MaterialName);
        }
      // Drops one of a droppable material. It spawns the prefab at the player's position and
      // rotation, gives it the next id (the first drop gets 1), copies the material details with a
      // count of 1, then removes one from the inventory.
      if (TriangleButton3.UpdateGetWhenPressed(Gamepad.current.buttonNorth.isPressed)) {
       if ((TheInventoryObject.GetComponent<InventoryScript>().CurrentlySelectedInventoryMaterial.IsDroppable) && (TheInventoryObject.GetComponent<InventoryScript>().CurrentlySelectedInventoryMaterial.MaterialCount > 0)){
        GameObject TempInteractableObj = Instantiate(InteractablePrefab);
        TempInteractableObj.transform.position = gameObject.transform.position;
        TempInteractableObj.transform.rotation = gameObject.transform.rotation;
        // apply a general id to the interactable instance
        // init its values off of the current material
        // remove 1 from the material player
        InteractableAssignmentID += 1;
        TempInteractableObj.GetComponent<InteractableScript>().ThisInteractablesID = InteractableAssignmentID;
        TempInteractableObj.GetComponent<InteractableScript>().ThisInteractableInventoryMaterial.SetInventoryMaterialsValuesAndDetails(1,TheInventoryObject.GetComponent<InventoryScript>().CurrentlySelectedInventoryMaterial.MaterialWeight,TheInventoryObject.GetComponent<InventoryScript>().CurrentlySelectedInventoryMaterial.MaterialSellValue,TheInventoryObject.GetComponent<InventoryScript>().CurrentlySelectedInventoryMaterial.MaterialName,TheInventoryObject.GetComponent<InventoryScript>().CurrentlySelectedInventoryMaterial.MaterialDescription,TheInventoryObject.GetComponent<InventoryScript>().CurrentlySelectedInventoryMaterial.MaterialType,TheInventoryObject.GetComponent<InventoryScript>().CurrentlySelectedInventoryMaterial.MaterialTextureID,TheInventoryObject.GetComponent<InventoryScript>().CurrentlySelectedInventoryMaterial.IsDroppable);
        TheInventoryObject.GetComponent<InventoryScript>().CurrentlySelectedInventoryMaterial.Add(-1);
       }
      }
      // Square uses the selected item in the same way as ItemDrinkEvent.
      if (SquareButton.UpdateGetWhenPressed(Gamepad.current.buttonWest.isPressed)) {
        UseSelectedItem();
      }
      
      } // end if current material isnt null
    } // end if isinventoryopen
    else {
     if (InventoryUIContainerObject.activeSelf == true) {
        InventoryUIContainerObject.SetActive(false);
      }
    }
    // The trade label is visible only while the inventory is open and the trade item is selected;
    // the PVP label below follows the same rule.
    if (TheInventoryObject.GetComponent<InventoryScript>().CurrentlySelectedInventoryMaterial != null && string.Equals(TheInventoryObject.GetComponent<InventoryScript>().CurrentlySelectedInventoryMaterial.MaterialName,"Greenscale Of Trade") && IsInventoryOpen){
        if (IsTradeModeText.gameObject.activeSelf == false) {
            IsTradeModeText.gameObject.SetActive(true);
        }
    }
    else {
        if (IsTradeModeText.gameObject.activeSelf == true) {
            IsTradeModeText.gameObject.SetActive(false);
        }
    }
    if (TheInventoryObject.GetComponent<InventoryScript>().CurrentlySelectedInventoryMaterial != null && string.Equals(TheInventoryObject.GetComponent<InventoryScript>().CurrentlySelectedInventoryMaterial.MaterialName,"Redhorn Of Combat") && IsInventoryOpen){
        if (IsPvpModeText.gameObject.activeSelf == false) {
            IsPvpModeText.gameObject.SetActive(true);
        }
    }
    else {
        if (IsPvpModeText.gameObject.activeSelf == true) {
            IsPvpModeText.gameObject.SetActive(false);
        }
    }
    // multiplayer inventory stuff
    if (TheInventoryObject.GetComponent<InventoryScript>().CurrentlySelectedInventoryMaterial != null && string.Equals(TheInventoryObject.GetComponent<InventoryScript>().CurrentlySelectedInventoryMaterial.MaterialName,"Portal Of Multiplayer") && IsInventoryOpen){
        // Mirror's NetworkManagerHUD draws its connection controls only while showGUI is true, so
        // they appear only while the multiplayer item is selected in the open inventory.
        if (TheNetworkManagerObject.GetComponent<NetworkManagerHUD>().showGUI == false) {
            TheNetworkManagerObject.GetComponent<NetworkManagerHUD>().showGUI = true;
        }
    }
    else {
        if (TheNetworkManagerObject.GetComponent<NetworkManagerHUD>().showGUI){
            TheNetworkManagerObject.GetComponent<NetworkManagerHUD>().showGUI = false;
        }
    }
    // Recomputed after this frame's toggles; movement reads it in the next frame.
    SetCanPlayerMoveUpdate();
    // stat logic here
    if ( AllHealthbarsObject.GetComponent<AllHealthbarsScript>().StatsDataObject.GetComponent<StatsDataScript>().CurrentStamina > 20f) {
     if (Gamepad.current.leftShoulder.isPressed) {
      AllHealthbarsObject.GetComponent<AllHealthbarsScript>().StatsDataObject.GetComponent<StatsDataScript>().CurrentStamina -= Time.deltaTime*5f;
     }
     GetComponent<Animator>().SetBool("IsAttack",Gamepad.current.rightShoulder.isPressed);
     GetComponent<Animator>().SetBool("IsBlock",Gamepad.current.leftShoulder.isPressed);
    }
    else {
     GetComponent<Animator>().SetBool("IsAttack",false);
     GetComponent<Animator>().SetBool("IsBlock",false);
    }
    // ShieldEvent sets blocking, and releasing L1 ends it straight away.
    if (Gamepad.current.leftShoulder.isPressed == false){
      IsBlocking = false;
    }
    
    // These parameters are written only while movement is allowed; otherwise they keep their
    // previous values.
    if (CanPlayerMove == true) {
    GetComponent<Animator>().SetFloat("RunSpeed",runspeed);
     GetComponent<Animator>().SetBool("IsRoll",Gamepad.current.buttonEast.isPressed);
     GetComponent<Animator>().SetBool("IsJump",Gamepad.current.buttonSouth.isPressed);
     GetComponent<Animator>().SetBool("IsDrink",Gamepad.current.buttonWest.isPressed);
     GetComponent<Animator>().SetBool("IsRest",IsRestToggle);
    }
    }
}
