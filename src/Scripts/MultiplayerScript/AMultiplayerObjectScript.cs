/*
 * Keeps each player's networked ghost object in step with that player's game over Mirror, and
 * shows other players their health bars, enemies and dropped items. Every 0.2 seconds the local
 * player's copy gathers its animator, health bar, PVP and trade flags, floor interactables and
 * every "Enemy"-tagged object into PlayerData and EnemyData. A client sends this with a Command,
 * and the host sends it with a ClientRpc. On the server, non-local copies pass on whatever they
 * last received. DOSyncGeneral stores incoming data in TheLocalPlayerData and TheLocalEnemyData,
 * and Update applies that data each frame. PVP attacks and item pickups go through the server,
 * which finds the target ghost by netId among "AnotherPlayersGhostObject" objects; on that ghost,
 * only the copy where isLocalPlayer is true acts.
 */
using Mirror;
using UnityEngine;

public class AMultiplayerObjectScript : NetworkBehaviour
{
    /// <summary>
    /// Filled in Start by tag, so on every machine each copy points at that machine's own player,
    /// not at the player this ghost stands for.
    /// </summary>
    public GameObject Player;
    /// <summary>
    /// World-space health bar for this ghost: DOSyncGeneral fills it from received data, Update
    /// turns it toward the camera, and it is hidden on the local player's own copy.
    /// </summary>
    public GameObject TheDisplayAllhealthbarsObject;
    /// <summary>
    /// Instantiated once for each enemy another player reports; see CreateAllEnemyGhosts.
    /// </summary>
    public GameObject TemplateToShowAnotherPlayersEnemyPosition; 

    /// <summary>
    /// Ghost at index i shows entry i of the last received EnemyData array; matching is by array
    /// position only.
    /// </summary>
    public GameObject[] AnotherPlayerEnemyGhosts;
    public bool DOTheSyncForTesterFloatArray;

    /// <summary>
    /// Looked up by tag in Update while it is still null.
    /// </summary>
    public GameObject MainCamera = null;
    /// <summary>
    /// Model whose Animator is driven each frame from TheLocalPlayerData's animation state; it is
    /// deactivated on the local player's own copy.
    /// </summary>
    public GameObject PlayerGhostObject;
    public GameObject TheGhostPlayerIconGameobject;
    /// <summary>
    /// Used while PVP is off on either side; GhostPlayerMaterialPVP is used only when both this
    /// machine's player and the received data have PVP on.
    /// </summary>
    public Material GhostPlayerMaterialNormal;
    public Material GhostPlayerMaterialPVP;
    /// <summary>
    /// Object whose Renderer gets the normal or PVP material in Update.
    /// </summary>
    public GameObject PlayerGhostObjectForMaterial; 

    /// <summary>
    /// Last PlayerData passed to DOSyncGeneral. Update reads it every frame, and on the server a
    /// non-local copy sends it on to the clients. Until data arrives it holds default values:
    /// zeros, false flags and null arrays.
    /// </summary>
    public PlayerData TheLocalPlayerData;
    /// <summary>
    /// Last EnemyData array received; on the server, non-local copies pass it on again in Update.
    /// </summary>
    public EnemyData[] TheLocalEnemyData;

    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
    }
     
    /// <summary>
    /// Snapshot of one health bar display. The two arrays come from GetAllBaseStatsAsIntArray and
    /// GetAllCurrentBuildupLevelsAsFloatArray, and are applied through the matching Set methods.
    /// </summary>
    public struct AllHealthbarsData
    {
        public int[] AllBaseStatsArray;

        public float CurrentHealth;
        public float CurrentStamina;
        public float CurrentMana;
        public float[] AllBuildupLevels;
        public bool IsFireActive;
        public bool IsIceActive;
        public bool IsPoisonActive;
    }

    /// <summary>
    /// Values of the animator parameters with the same names, read with GetFloat/GetBool and
    /// written back with SetFloat/SetBool on the receiving side.
    /// </summary>
    public struct AnimationData
    {
        public float RunSpeed;
        public bool IsJump;
        public bool IsAttack;
        public bool IsBlock;
        public bool IsRoll;
        public bool IsDie;
        public bool IsDrink;
        public bool IsRest;
    }

    /// <summary>
    /// One enemy's pose, animation and health bar. TheEnemyIndex is filled from
    /// EnemyScript.ThisEnemyIndex, but receivers place data on ghosts by array position.
    /// </summary>
    public struct EnemyData 
    {
        public Vector3 TheEnemyPosition;
        public Quaternion TheEnemyRotation;
        public int TheEnemyIndex;
        public AnimationData EnemyAnimationState;
        public AllHealthbarsData AllEnemyHealthbarsData;
    }

    //================INTERACTABLES================
    public GameObject[] AllOtherPlayersInteractables = new GameObject[0];

    /// <summary>
    /// Enough to recreate one dropped item on another machine: its pose, ID and inventory material
    /// details.
    /// </summary>
    public struct FloorInteractablesData
    {
        public Vector3 ThePosition;
        public Quaternion TheRotation;
        public int TheInteractableID;
        public InventoryMaterial TheMaterialInfo;
    }
    /// <summary>
    /// Prefab instantiated for each of another player's floor items.
    /// </summary>
    public GameObject InteractablePrefab;
    //================INTERACTABLES================

    public struct PlayerData
    {
        public AnimationData PlayerAnimationState; 
        public AllHealthbarsData AllPlayerHealthbarsData;
        public bool IsPVPMode;
        public bool IsTradeMode;
        //================INTERACTABLES================
        public FloorInteractablesData[] AllFloorInteractablesData;
        /// <summary>
        /// Sender's netId; spawned item copies store it as TheOtherPlayersNetworkID, so a pickup
        /// request can name the owner.
        /// </summary>
        public uint ThisPlayersNetworkID;
        //================INTERACTABLES================
    }

    /// <summary>
    /// Refilled from the "Enemy" tag on each call to GetAllEnemyDataAsArray.
    /// </summary>
    GameObject[] AllEnemiesArray;
    /// <summary>
    /// Counts down in Update; when it reaches zero it is reset to 0.2, so data goes out about five
    /// times a second.
    /// </summary>
    float SynchroniseTimer = 0.2f;

    /// <summary>
    /// Runs on the server's copy of the client's object. Storing the data there lets the host see
    /// that player, and lets Update on that copy send it on to every client.
    /// </summary>
    [Command]
    void CmdDoSyncTesterFloatArray(EnemyData[] TheEnemyData, PlayerData ThePlayerData)
    { 
        DOSyncGeneral(TheEnemyData, ThePlayerData);
    }

    /// <summary>
    /// Runs on every client's copy of this object, the host's included.
    /// </summary>
    [ClientRpc]
    void RpcDOSyncToClients(EnemyData[] TheEnemyData, PlayerData ThePlayerData)
    {
        DOSyncGeneral(TheEnemyData, ThePlayerData);
    }

	/// <summary>
	/// Stores the data before anything else, because Update reads the stored fields each frame.
	/// Only non-local copies build enemy ghosts and item copies, since the owner already has the
	/// real objects. The health bar is written on every copy, but the local copy keeps it hidden.
	/// </summary>
	void DOSyncGeneral(EnemyData[] TheEnemyData, PlayerData ThePlayerData)
	{
        TheLocalPlayerData = ThePlayerData;
        TheLocalEnemyData = TheEnemyData;
        if (isLocalPlayer == false)
		{
            SetAllOtherPlayersEnemyData(TheEnemyData);
            SetAllOtherPlayersInteractables(ThePlayerData);
        }

        // Health, stamina, mana, buildup levels, element flags and base stats all come from the
        // player part of the data; EnemyData does not affect this bar.
        TheDisplayAllhealthbarsObject.GetComponent<AllHealthbarsScript>().StatsDataObject.GetComponent<StatsDataScript>().CurrentHealth = ThePlayerData.AllPlayerHealthbarsData.CurrentHealth;
        TheDisplayAllhealthbarsObject.GetComponent<AllHealthbarsScript>().StatsDataObject.GetComponent<StatsDataScript>().CurrentStamina = ThePlayerData.AllPlayerHealthbarsData.CurrentStamina;
        TheDisplayAllhealthbarsObject.GetComponent<AllHealthbarsScript>().StatsDataObject.GetComponent<StatsDataScript>().CurrentMana = ThePlayerData.AllPlayerHealthbarsData.CurrentMana;
        TheDisplayAllhealthbarsObject.GetComponent<AllHealthbarsScript>().SetAllCurrentBuildupLevelsAsFloatArray(ThePlayerData.AllPlayerHealthbarsData.AllBuildupLevels);
        TheDisplayAllhealthbarsObject.GetComponent<AllHealthbarsScript>().IsFireActive = ThePlayerData.AllPlayerHealthbarsData.IsFireActive;
        TheDisplayAllhealthbarsObject.GetComponent<AllHealthbarsScript>().IsIceActive = ThePlayerData.AllPlayerHealthbarsData.IsIceActive;
        TheDisplayAllhealthbarsObject.GetComponent<AllHealthbarsScript>().IsPoisonActive = ThePlayerData.AllPlayerHealthbarsData.IsPoisonActive;
        TheDisplayAllhealthbarsObject.GetComponent<AllHealthbarsScript>().SetAllBaseStatsAsIntArray(ThePlayerData.AllPlayerHealthbarsData.AllBaseStatsArray);
    }

    //=======================PVP PART=======================
    [Command]
    void CmdSendAttackToServer(float[] AllAttackTypes, uint TheNetID)
    {
        // Runs on the server. It scans every ghost object for the one whose netId equals TheNetID;
        // if several match, the last one found wins.
        GameObject TheChosenGhost = null;
        GameObject[] AllSceneGhostObjects = GameObject.FindGameObjectsWithTag("AnotherPlayersGhostObject");

        for (int i = 0; i < AllSceneGhostObjects.Length; i++)
        {
            if (AllSceneGhostObjects[i].GetComponent<AMultiplayerObjectScript>().netId == TheNetID)
            {
                TheChosenGhost = AllSceneGhostObjects[i];
            }
        }

        if (TheChosenGhost != null)
        {
            // The Rpc goes to every client's copy of the target ghost, and only the target
            // player's own machine applies the attack.
            TheChosenGhost.GetComponent<AMultiplayerObjectScript>().RpcSendAttackToClient(AllAttackTypes);
        }
        else
        {
            // With no matching ghost, the attack is dropped and only logged.
            print("Cant find which player ghost to send the attack to");
        }
    }

    /// <summary>
    /// Lets other scripts have the Command sent from the local player's own ghost. Mirror by
    /// default accepts a client's Commands only from objects that client owns.
    /// </summary>
    public void TellTheLocalGhostToSendTheAttackCommandToServer(float[] AllAttackTypes, uint TheNetID)
    {
        CmdSendAttackToServer(AllAttackTypes, TheNetID); 
    }

    [ClientRpc]
    void RpcSendAttackToClient(float[] AllAttackTypes)
    {
        // Only the copy owned by the attacked player applies the attack, to that machine's Player
        // health bars; all other copies just log.
        if (isLocalPlayer == true)
        {
            Player.GetComponent<PlayerScript>().AllHealthbarsObject.GetComponent<AllHealthbarsScript>().AttackThis(AllAttackTypes);
        }
        else
        {
            print("For some reason the rpc attack didnt attack the local player?");
        }
    }
    //=======================PVP PART=======================

    void CreateAllEnemyGhosts(int size)
    {
        // Every old ghost is destroyed before the array is replaced. With size 0 this simply
        // clears them all, for example when the other player has no enemies left.
        for (int i = 0; i < AnotherPlayerEnemyGhosts.Length; i++)
        {
            Destroy(AnotherPlayerEnemyGhosts[i]);
        }
        AnotherPlayerEnemyGhosts = new GameObject[size];
        for (int i = 0; i < size; i++)
        {
            AnotherPlayerEnemyGhosts[i] = Instantiate(TemplateToShowAnotherPlayersEnemyPosition);
        }
    }

    /// <summary>
    /// Copies entry i's health bar and animator values onto a ghost. It reaches them through the
    /// template's SelfDestructScript references, so the template must carry that script with both
    /// fields set.
    /// </summary>
    void UpdateEnemyInformation(int i, GameObject EnemyGhostObject, EnemyData[] AnotherPlayersEnemyData)
	{
        // Each line fetches the components again; the order of these writes does not matter, since
        // each sets a separate value.
        EnemyGhostObject.GetComponent<SelfDestructScript>().TheDisplayAllHealthbarsObject.GetComponent<AllHealthbarsScript>().StatsDataObject.GetComponent<StatsDataScript>().CurrentHealth = AnotherPlayersEnemyData[i].AllEnemyHealthbarsData.CurrentHealth;
        EnemyGhostObject.GetComponent<SelfDestructScript>().TheDisplayAllHealthbarsObject.GetComponent<AllHealthbarsScript>().StatsDataObject.GetComponent<StatsDataScript>().CurrentStamina = AnotherPlayersEnemyData[i].AllEnemyHealthbarsData.CurrentStamina;
        EnemyGhostObject.GetComponent<SelfDestructScript>().TheDisplayAllHealthbarsObject.GetComponent<AllHealthbarsScript>().StatsDataObject.GetComponent<StatsDataScript>().CurrentMana = AnotherPlayersEnemyData[i].AllEnemyHealthbarsData.CurrentMana;
        EnemyGhostObject.GetComponent<SelfDestructScript>().TheDisplayAllHealthbarsObject.GetComponent<AllHealthbarsScript>().SetAllCurrentBuildupLevelsAsFloatArray(AnotherPlayersEnemyData[i].AllEnemyHealthbarsData.AllBuildupLevels);
        EnemyGhostObject.GetComponent<SelfDestructScript>().TheDisplayAllHealthbarsObject.GetComponent<AllHealthbarsScript>().IsFireActive = AnotherPlayersEnemyData[i].AllEnemyHealthbarsData.IsFireActive;
        EnemyGhostObject.GetComponent<SelfDestructScript>().TheDisplayAllHealthbarsObject.GetComponent<AllHealthbarsScript>().IsIceActive = AnotherPlayersEnemyData[i].AllEnemyHealthbarsData.IsIceActive;
        EnemyGhostObject.GetComponent<SelfDestructScript>().TheDisplayAllHealthbarsObject.GetComponent<AllHealthbarsScript>().IsPoisonActive = AnotherPlayersEnemyData[i].AllEnemyHealthbarsData.IsPoisonActive;
        EnemyGhostObject.GetComponent<SelfDestructScript>().TheDisplayAllHealthbarsObject.GetComponent<AllHealthbarsScript>().SetAllBaseStatsAsIntArray(AnotherPlayersEnemyData[i].AllEnemyHealthbarsData.AllBaseStatsArray);

        // Animator parameter names must match those read in GetAllEnemyDataAsArray, or the ghost
        // will not follow the enemy's animation.
        EnemyGhostObject.GetComponent<SelfDestructScript>().TheEnemyModelObject.GetComponent<Animator>().SetFloat("RunSpeed", AnotherPlayersEnemyData[i].EnemyAnimationState.RunSpeed);
        EnemyGhostObject.GetComponent<SelfDestructScript>().TheEnemyModelObject.GetComponent<Animator>().SetBool("IsJump", AnotherPlayersEnemyData[i].EnemyAnimationState.IsJump);
        EnemyGhostObject.GetComponent<SelfDestructScript>().TheEnemyModelObject.GetComponent<Animator>().SetBool("IsAttack", AnotherPlayersEnemyData[i].EnemyAnimationState.IsAttack);
        EnemyGhostObject.GetComponent<SelfDestructScript>().TheEnemyModelObject.GetComponent<Animator>().SetBool("IsBlock", AnotherPlayersEnemyData[i].EnemyAnimationState.IsBlock);
        EnemyGhostObject.GetComponent<SelfDestructScript>().TheEnemyModelObject.GetComponent<Animator>().SetBool("IsRoll", AnotherPlayersEnemyData[i].EnemyAnimationState.IsRoll);
        EnemyGhostObject.GetComponent<SelfDestructScript>().TheEnemyModelObject.GetComponent<Animator>().SetBool("IsDie", AnotherPlayersEnemyData[i].EnemyAnimationState.IsDie);
        EnemyGhostObject.GetComponent<SelfDestructScript>().TheEnemyModelObject.GetComponent<Animator>().SetBool("IsDrink", AnotherPlayersEnemyData[i].EnemyAnimationState.IsDrink);
        EnemyGhostObject.GetComponent<SelfDestructScript>().TheEnemyModelObject.GetComponent<Animator>().SetBool("IsRest", AnotherPlayersEnemyData[i].EnemyAnimationState.IsRest);
    }

	//============================LOOT Fixing Interactables================================

	[Command]
	void CmdResponseItemPickup(uint SenderNetworkID, bool theresponse)
	{
		// Server side of the reply: it looks up the requester's ghost and sends the result there;
		// if no ghost has that netId, the null-conditional skips the call and nothing is sent.
		GetGhostObjectOfID(SenderNetworkID)?.GetComponent<AMultiplayerObjectScript>().RpcResponseItemPickup(theresponse);  
	}

	[ClientRpc]
	void RpcResponseItemPickup(bool theresponse)
	{ 
        // Only the requester's own machine acts, passing the result to
        // PlayerScript.DoAddAndDestroyLatestInteractable. The result is false when the owner found
        // no item with that ID.
        if (isLocalPlayer == true)
        {
            print("Got Response Item Pickup");
            Player.GetComponent<PlayerScript>().DoAddAndDestroyLatestInteractable(theresponse);
        }
	}

    [ClientRpc]
    void RpcRequestItemPickup(uint NetworkID, int ItemID, uint SenderNetworkID)
    { 
        // Stays false unless the owner's machine finds and destroys a matching item, so a stale or
        // unknown ID yields a negative reply.
        bool RespondOk = false;

        print("netId:" + netId.ToString() + " NetworkID: " + NetworkID.ToString() + " - ItemID: " + ItemID.ToString() + " - SenderNetworkID: " + SenderNetworkID.ToString() + " isLocalPlayer: " + isLocalPlayer.ToString());
        if (isLocalPlayer == true)
        {
            // Only the machine that owns this ghost and dropped the item looks for it; every other
            // copy skips straight to the reply step with RespondOk still false.
            if (netId == NetworkID) //this acts also like a convenient filter
            {
                // Only "Interactable" items are searched, which are the owner's own real drops;
                // copies of other players' drops carry a different tag.
                GameObject[] AllInteractables = GameObject.FindGameObjectsWithTag("Interactable");
                print("it is the net id of the one that placed the item, sent from: " + SenderNetworkID.ToString());
                if (AllInteractables != null)
                {
                    print("AllInteractables Length: " + AllInteractables.Length.ToString());
                    if (AllInteractables.Length != 0)
                    {
                        print("Got past the AllInteractables.Length Check");
                        for (int i = 0; i < AllInteractables.Length; i++)
                        {
                            print("AllInteractables[" + i.ToString() + "].ThisInteractablesID: " + AllInteractables[i].GetComponent<InteractableScript>().ThisInteractablesID + " ItemID: " + ItemID.ToString());
                            // The loop does not stop at the first match, so every item with this
                            // ID is destroyed.
                            if (AllInteractables[i].GetComponent<InteractableScript>().ThisInteractablesID == ItemID)
                            {
                                print("Destroyed Interactable (another player picked it up?): " + AllInteractables[i].GetComponent<InteractableScript>().ThisInteractablesID.ToString());
                                AllInteractables[i].GetComponent<InteractableScript>().DoDestroyThis(); 
                                RespondOk = true; 
                            }
                        }
                    }
                }
            }
        }

        // On a client-only machine, the result goes back through CmdResponseItemPickup. On the
        // host, only the local player's copy answers, and does so directly, since it is already
        // the server.
        if (isClientOnly == true) //this means im on the client not his server
        {
            CmdResponseItemPickup(SenderNetworkID, RespondOk);
        }
        else if (isLocalPlayer == true) //this means that this is the server, and since were using localhost testing, the server code is run
        {
            GetGhostObjectOfID(SenderNetworkID)?.GetComponent<AMultiplayerObjectScript>().RpcResponseItemPickup(RespondOk);
        }
    }

    /// <summary>
    /// Server relay: it passes the request on to the item owner's ghost so the owner's machine can
    /// remove the item. If that ghost is missing, nothing happens and no reply is sent.
    /// </summary>
    [Command]
    void CmdRequestItemPickup(uint NetworkID, int ItemID, uint SenderNetworkID)
    {
        GetGhostObjectOfID(NetworkID)?.GetComponent<AMultiplayerObjectScript>().RpcRequestItemPickup(NetworkID, ItemID, SenderNetworkID);
    }

    /// <summary>
    /// Linear search by netId over every "AnotherPlayersGhostObject"-tagged object. It returns null
    /// if none match, and the last match if several do.
    /// </summary>
    public GameObject GetGhostObjectOfID(uint id)
    {
        GameObject TargetGhost = null;

        GameObject[] AllGhostObjects = GameObject.FindGameObjectsWithTag("AnotherPlayersGhostObject");

        for (int i = 0; i < AllGhostObjects.Length; i++)
        {
            if (AllGhostObjects[i].GetComponent<AMultiplayerObjectScript>().netId == id)
            {
                TargetGhost = AllGhostObjects[i];
            }
        }

        return TargetGhost;
    }

    /// <summary>
    /// NetworkID names the item's owner, and this object's netId is sent as the requester, so the
    /// reply can find its way back. A client goes through the server with a Command; the host is
    /// the server, so it calls the owner's Rpc directly.
    /// </summary>
    public void RequestPickupOfAnotherPlayersItem(uint NetworkID, int ItemID)
	{
        //convenient abstraction

        if (isLocalPlayer == true)
        {
            if (isClientOnly == true) //this means im on the client not his server
            {
                CmdRequestItemPickup(NetworkID, ItemID, netId);
            }
            else //this means that this is the server, and since were using localhost testing, the server code is run
            {
                GameObject TargetGhost = GetGhostObjectOfID(NetworkID);
                TargetGhost?.GetComponent<AMultiplayerObjectScript>().RpcRequestItemPickup(NetworkID, ItemID, netId);
            }
        }
        else
        {
            // A request from another player's ghost is ignored apart from this log line.
            print("For some reason, a request pickup item happened on a non local player ghost object?");
		}
	}

    
    //================INTERACTABLES================
    void SetAllOtherPlayersInteractables(PlayerData p)
    {
        // A null item array leaves the current copies as they are; an empty array removes them
        // all.
        if (p.AllFloorInteractablesData != null)
        {
            // Copies are rebuilt only when the count changes. For example, going from 3 items to 4
            // destroys 3 copies and spawns 4. A change that keeps the count the same leaves the
            // old copies in place.
            if (p.AllFloorInteractablesData.Length != AllOtherPlayersInteractables.Length)
            {
                for (int t = 0; t < AllOtherPlayersInteractables.Length; t++)
                {
                    Destroy(AllOtherPlayersInteractables[t]);
                }
                AllOtherPlayersInteractables = new GameObject[p.AllFloorInteractablesData.Length];

                for (int t = 0; t < p.AllFloorInteractablesData.Length; t++)
                {
                    // On a freshly made array every slot is null, so each entry is instantiated.
                    if (AllOtherPlayersInteractables[t] == null)
                    {
                        AllOtherPlayersInteractables[t] = Instantiate(InteractablePrefab, p.AllFloorInteractablesData[t].ThePosition, p.AllFloorInteractablesData[t].TheRotation);
                        // Retagging keeps these copies out of this machine's "Interactable"
                        // searches. They are then not sent on as this player's own drops, and are
                        // not matched by incoming pickup requests.
                        AllOtherPlayersInteractables[t].tag = "InteractableOtherPlayer";
                        AllOtherPlayersInteractables[t].GetComponent<InteractableScript>().IsOwnedByAnotherPlayer = true;
                        AllOtherPlayersInteractables[t].GetComponent<InteractableScript>().TheOtherPlayersNetworkID = p.ThisPlayersNetworkID;
                        AllOtherPlayersInteractables[t].GetComponent<InteractableScript>().ThisInteractablesID = p.AllFloorInteractablesData[t].TheInteractableID;
                        AllOtherPlayersInteractables[t].GetComponent<InteractableScript>().ThisInteractableInventoryMaterial.SetInventoryMaterialsValuesAndDetails
                        (
                            p.AllFloorInteractablesData[t].TheMaterialInfo.MaterialCount,
                            p.AllFloorInteractablesData[t].TheMaterialInfo.MaterialWeight,
                            p.AllFloorInteractablesData[t].TheMaterialInfo.MaterialSellValue,
                            p.AllFloorInteractablesData[t].TheMaterialInfo.MaterialName,
                            p.AllFloorInteractablesData[t].TheMaterialInfo.MaterialDescription,
                            p.AllFloorInteractablesData[t].TheMaterialInfo.MaterialType,
                            p.AllFloorInteractablesData[t].TheMaterialInfo.MaterialTextureID,
                            p.AllFloorInteractablesData[t].TheMaterialInfo.IsDroppable
                        );
                    }
                }
            }

        }
    }
    //================INTERACTABLES================

    void SetAllOtherPlayersEnemyData(EnemyData[] AnotherPlayersEnemyData)
    {
        // A null array leaves the current ghosts unchanged.
        if (AnotherPlayersEnemyData != null) //check to see if no one with another ghost
        {
            // Ghosts are recreated only when the enemy count changes; otherwise the existing
            // ghosts are moved and updated in place.
            if (AnotherPlayersEnemyData.Length != AnotherPlayerEnemyGhosts.Length)
            {
                CreateAllEnemyGhosts(AnotherPlayersEnemyData.Length);
            }

            // After the possible rebuild the two lengths are equal. This clamp keeps the loop
            // within both arrays in any case.
            int LesserSize = AnotherPlayersEnemyData.Length;
            if (LesserSize > AnotherPlayerEnemyGhosts.Length)
            {
                LesserSize = AnotherPlayerEnemyGhosts.Length;
            }

            for (int i = 0; i < LesserSize; i++)
            {
                AnotherPlayerEnemyGhosts[i].transform.position = AnotherPlayersEnemyData[i].TheEnemyPosition;
                AnotherPlayerEnemyGhosts[i].transform.rotation = AnotherPlayersEnemyData[i].TheEnemyRotation;

                UpdateEnemyInformation(i, AnotherPlayerEnemyGhosts[i], AnotherPlayersEnemyData);
            }
        }
    }

    EnemyData[] GetAllEnemyDataAsArray()
    {
        // Snapshots every "Enemy"-tagged object on this machine. The array order from the tag
        // search is what receivers use to match ghosts.
        AllEnemiesArray = GameObject.FindGameObjectsWithTag("Enemy");
        EnemyData[] Arr = new EnemyData[AllEnemiesArray.Length];

        // With no enemies an empty array is returned, not null. A receiver with ghosts then sees a
        // length mismatch and destroys them.
        if (Arr.Length != 0)
        {
            for (int i = 0; i < AllEnemiesArray.Length; i++)
            {
                Arr[i].TheEnemyPosition = AllEnemiesArray[i].transform.position;
                Arr[i].TheEnemyRotation = AllEnemiesArray[i].transform.rotation;
                Arr[i].TheEnemyIndex = AllEnemiesArray[i].GetComponent<EnemyScript>().ThisEnemyIndex;
                // Parameter names must match those set in UpdateEnemyInformation on the receiving
                // side.
                Arr[i].EnemyAnimationState.RunSpeed = AllEnemiesArray[i].GetComponent<EnemyScript>().EnemyModelObject.GetComponent<Animator>().GetFloat("RunSpeed");
                Arr[i].EnemyAnimationState.IsJump = AllEnemiesArray[i].GetComponent<EnemyScript>().EnemyModelObject.GetComponent<Animator>().GetBool("IsJump");
                Arr[i].EnemyAnimationState.IsAttack = AllEnemiesArray[i].GetComponent<EnemyScript>().EnemyModelObject.GetComponent<Animator>().GetBool("IsAttack");
                Arr[i].EnemyAnimationState.IsBlock = AllEnemiesArray[i].GetComponent<EnemyScript>().EnemyModelObject.GetComponent<Animator>().GetBool("IsBlock");
                Arr[i].EnemyAnimationState.IsRoll = AllEnemiesArray[i].GetComponent<EnemyScript>().EnemyModelObject.GetComponent<Animator>().GetBool("IsRoll");
                Arr[i].EnemyAnimationState.IsDie = AllEnemiesArray[i].GetComponent<EnemyScript>().EnemyModelObject.GetComponent<Animator>().GetBool("IsDie");
                Arr[i].EnemyAnimationState.IsDrink = AllEnemiesArray[i].GetComponent<EnemyScript>().EnemyModelObject.GetComponent<Animator>().GetBool("IsDrink");
                Arr[i].EnemyAnimationState.IsRest = AllEnemiesArray[i].GetComponent<EnemyScript>().EnemyModelObject.GetComponent<Animator>().GetBool("IsRest");
                Arr[i].AllEnemyHealthbarsData.CurrentHealth = AllEnemiesArray[i].GetComponent<EnemyScript>().AllHealthbarsObject.GetComponent<AllHealthbarsScript>().StatsDataObject.GetComponent<StatsDataScript>().CurrentHealth;
                Arr[i].AllEnemyHealthbarsData.CurrentStamina = AllEnemiesArray[i].GetComponent<EnemyScript>().AllHealthbarsObject.GetComponent<AllHealthbarsScript>().StatsDataObject.GetComponent<StatsDataScript>().CurrentStamina;
                Arr[i].AllEnemyHealthbarsData.CurrentMana = AllEnemiesArray[i].GetComponent<EnemyScript>().AllHealthbarsObject.GetComponent<AllHealthbarsScript>().StatsDataObject.GetComponent<StatsDataScript>().CurrentMana;
                Arr[i].AllEnemyHealthbarsData.AllBuildupLevels = AllEnemiesArray[i].GetComponent<EnemyScript>().AllHealthbarsObject.GetComponent<AllHealthbarsScript>().GetAllCurrentBuildupLevelsAsFloatArray();
                Arr[i].AllEnemyHealthbarsData.IsFireActive = AllEnemiesArray[i].GetComponent<EnemyScript>().AllHealthbarsObject.GetComponent<AllHealthbarsScript>().IsFireActive;
                Arr[i].AllEnemyHealthbarsData.IsIceActive = AllEnemiesArray[i].GetComponent<EnemyScript>().AllHealthbarsObject.GetComponent<AllHealthbarsScript>().IsIceActive;
                Arr[i].AllEnemyHealthbarsData.IsPoisonActive = AllEnemiesArray[i].GetComponent<EnemyScript>().AllHealthbarsObject.GetComponent<AllHealthbarsScript>().IsPoisonActive;
                Arr[i].AllEnemyHealthbarsData.AllBaseStatsArray = AllEnemiesArray[i].GetComponent<EnemyScript>().AllHealthbarsObject.GetComponent<AllHealthbarsScript>().GetAllBaseStatsAsIntArray();
            }
        }

        return Arr;
    }

    PlayerData GetTheLocalPlayerData()
    {
        // Built from this machine's Player, not from the ghost, so only the local player's copy
        // should call it; Update does exactly that.
        PlayerData TheData = new PlayerData();

        TheData.PlayerAnimationState.RunSpeed = Player.GetComponent<Animator>().GetFloat("RunSpeed");
        TheData.PlayerAnimationState.IsJump = Player.GetComponent<Animator>().GetBool("IsJump");
        TheData.PlayerAnimationState.IsAttack = Player.GetComponent<Animator>().GetBool("IsAttack");
        TheData.PlayerAnimationState.IsBlock = Player.GetComponent<Animator>().GetBool("IsBlock");
        TheData.PlayerAnimationState.IsRoll = Player.GetComponent<Animator>().GetBool("IsRoll");
        TheData.PlayerAnimationState.IsDie = Player.GetComponent<Animator>().GetBool("IsDie");
        TheData.PlayerAnimationState.IsDrink = Player.GetComponent<Animator>().GetBool("IsDrink");
        TheData.PlayerAnimationState.IsRest = Player.GetComponent<Animator>().GetBool("IsRest");
         
        // Base stats and buildup levels are fetched as arrays through AllHealthbarsScript, and the
        // receiver applies them with the matching Set methods.
        TheData.AllPlayerHealthbarsData.AllBaseStatsArray = Player.GetComponent<PlayerScript>().AllHealthbarsObject.GetComponent<AllHealthbarsScript>().GetAllBaseStatsAsIntArray();
        TheData.AllPlayerHealthbarsData.CurrentHealth = Player.GetComponent<PlayerScript>().AllHealthbarsObject.GetComponent<AllHealthbarsScript>().StatsDataObject.GetComponent<StatsDataScript>().CurrentHealth;
        TheData.AllPlayerHealthbarsData.CurrentStamina = Player.GetComponent<PlayerScript>().AllHealthbarsObject.GetComponent<AllHealthbarsScript>().StatsDataObject.GetComponent<StatsDataScript>().CurrentStamina;
        TheData.AllPlayerHealthbarsData.CurrentMana = Player.GetComponent<PlayerScript>().AllHealthbarsObject.GetComponent<AllHealthbarsScript>().StatsDataObject.GetComponent<StatsDataScript>().CurrentMana;
        TheData.AllPlayerHealthbarsData.AllBuildupLevels = Player.GetComponent<PlayerScript>().AllHealthbarsObject.GetComponent<AllHealthbarsScript>().GetAllCurrentBuildupLevelsAsFloatArray();
        TheData.AllPlayerHealthbarsData.IsFireActive = Player.GetComponent<PlayerScript>().AllHealthbarsObject.GetComponent<AllHealthbarsScript>().IsFireActive;
        TheData.AllPlayerHealthbarsData.IsIceActive = Player.GetComponent<PlayerScript>().AllHealthbarsObject.GetComponent<AllHealthbarsScript>().IsIceActive;
        TheData.AllPlayerHealthbarsData.IsPoisonActive = Player.GetComponent<PlayerScript>().AllHealthbarsObject.GetComponent<AllHealthbarsScript>().IsPoisonActive;

        TheData.IsPVPMode = Player.GetComponent<PlayerScript>().IsPvpMode;
        TheData.IsTradeMode = Player.GetComponent<PlayerScript>().IsTradeMode;

        // This object's netId, so receivers can tag their item copies with the owner's ID.
        TheData.ThisPlayersNetworkID = netId;

        //================INTERACTABLES================
        GameObject[] AllInteractables = GameObject.FindGameObjectsWithTag("Interactable");
        TheData.AllFloorInteractablesData = new FloorInteractablesData[0]; //none on the floor is sent too, so the others remove their copies
        if (AllInteractables != null && AllInteractables.Length > 0)
        {
            // Each entry gets a new InventoryMaterial filled through
            // SetInventoryMaterialsValuesAndDetails; receivers apply the details with the same
            // call.
            TheData.AllFloorInteractablesData = new FloorInteractablesData[AllInteractables.Length];
            for (int i = 0; i < AllInteractables.Length; i++)
            {
                TheData.AllFloorInteractablesData[i].ThePosition = AllInteractables[i].transform.position;
                TheData.AllFloorInteractablesData[i].TheRotation = AllInteractables[i].transform.rotation;
                TheData.AllFloorInteractablesData[i].TheInteractableID = AllInteractables[i].GetComponent<InteractableScript>().ThisInteractablesID;
                TheData.AllFloorInteractablesData[i].TheMaterialInfo = new InventoryMaterial();
                TheData.AllFloorInteractablesData[i].TheMaterialInfo.SetInventoryMaterialsValuesAndDetails
                (
                    AllInteractables[i].GetComponent<InteractableScript>().ThisInteractableInventoryMaterial.MaterialCount,
                    AllInteractables[i].GetComponent<InteractableScript>().ThisInteractableInventoryMaterial.MaterialWeight,
                    AllInteractables[i].GetComponent<InteractableScript>().ThisInteractableInventoryMaterial.MaterialSellValue,
                    AllInteractables[i].GetComponent<InteractableScript>().ThisInteractableInventoryMaterial.MaterialName,
                    AllInteractables[i].GetComponent<InteractableScript>().ThisInteractableInventoryMaterial.MaterialDescription,
                    AllInteractables[i].GetComponent<InteractableScript>().ThisInteractableInventoryMaterial.MaterialType,
                    AllInteractables[i].GetComponent<InteractableScript>().ThisInteractableInventoryMaterial.MaterialTextureID,
                    AllInteractables[i].GetComponent<InteractableScript>().ThisInteractableInventoryMaterial.IsDroppable
                );
            }
        } 
        //================INTERACTABLES================
        return TheData;
    }

    /// <summary>
    /// Called on another player's ghost. The attack goes ahead only if both this machine's player
    /// and that ghost's last received state have PVP on.
    /// </summary>
    public void RequestAttackThePlayerThisGhostBelongsTo(float[] AllAttackTypes)
    {
        if ( isLocalPlayer == false && Player.GetComponent<PlayerScript>().IsPvpMode == true && TheLocalPlayerData.IsPVPMode == true)
        {
            // A client cannot send Commands from a ghost it does not own, so it sends through its
            // own ghost and passes this ghost's netId. The host is the server and calls the Rpc
            // directly.
            if (isClientOnly == true)
            {
                Player.GetComponent<PlayerScript>().GetTheLocalGhostObject().GetComponent<AMultiplayerObjectScript>().TellTheLocalGhostToSendTheAttackCommandToServer(AllAttackTypes, netId);
            }
            else
            {
                RpcSendAttackToClient(AllAttackTypes);
            }
        }
    }
     
    void Update()
    {
        // The PVP material shows only when both sides have PVP on, the same condition
        // RequestAttackThePlayerThisGhostBelongsTo checks before an attack.
        if (Player.GetComponent<PlayerScript>().IsPvpMode == true && TheLocalPlayerData.IsPVPMode == true)
        {
            PlayerGhostObjectForMaterial.GetComponent<Renderer>().material = GhostPlayerMaterialPVP;
        }
        else
        {
            PlayerGhostObjectForMaterial.GetComponent<Renderer>().material = GhostPlayerMaterialNormal;
        } 

        // Applied every frame from stored data, so between syncs the ghost holds its last received
        // animation state.
        PlayerGhostObject.GetComponent<Animator>().SetFloat("RunSpeed", TheLocalPlayerData.PlayerAnimationState.RunSpeed);
        PlayerGhostObject.GetComponent<Animator>().SetBool("IsJump", TheLocalPlayerData.PlayerAnimationState.IsJump);
        PlayerGhostObject.GetComponent<Animator>().SetBool("IsAttack", TheLocalPlayerData.PlayerAnimationState.IsAttack);
        PlayerGhostObject.GetComponent<Animator>().SetBool("IsBlock", TheLocalPlayerData.PlayerAnimationState.IsBlock);
        PlayerGhostObject.GetComponent<Animator>().SetBool("IsRoll", TheLocalPlayerData.PlayerAnimationState.IsRoll);
        PlayerGhostObject.GetComponent<Animator>().SetBool("IsDie", TheLocalPlayerData.PlayerAnimationState.IsDie);
        PlayerGhostObject.GetComponent<Animator>().SetBool("IsDrink", TheLocalPlayerData.PlayerAnimationState.IsDrink);
        PlayerGhostObject.GetComponent<Animator>().SetBool("IsRest", TheLocalPlayerData.PlayerAnimationState.IsRest);
        if (MainCamera == null)
        {
            MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        }
        // Dropping the height difference keeps the bar upright. For example, ghost at (0,0,0) and
        // camera at (0,5,-10) give direction (0,-5,10), flattened to (0,0,10), so the bar faces
        // along +Z.
        Vector3 DirectionTowardsCam = transform.position - MainCamera.transform.position;
        Vector3 DirectionTowardsCamFlat = new Vector3(DirectionTowardsCam.x, 0, DirectionTowardsCam.z);
        TheDisplayAllhealthbarsObject.transform.forward = DirectionTowardsCamFlat;

        SynchroniseTimer -= Time.deltaTime;
        // Counts down frame time; reaching zero triggers the sync steps below.
        if (SynchroniseTimer <= 0) //sync every fifth of a second
        {
            SynchroniseTimer = 0.2f;

            // Client, own copy: send fresh data to the server. Host, own copy: send fresh data to
            // all clients. Host, another player's copy: pass on that player's last received data.
            // A client's copies of other players send nothing.
            if (isClientOnly == true && isLocalPlayer == true)
            {
                //command
                CmdDoSyncTesterFloatArray(GetAllEnemyDataAsArray(), GetTheLocalPlayerData());
            }
            if (isClientOnly == false)
            {
                if (isLocalPlayer == true)
                {
                    RpcDOSyncToClients(GetAllEnemyDataAsArray(), GetTheLocalPlayerData());
                }
                else
                {
                    RpcDOSyncToClients(TheLocalEnemyData, TheLocalPlayerData);
                }
            }
        }

        // The local copy hides its model, icon and health bar. It is also placed on the Player's
        // position and rotation every frame, so it stays where the real player is.
        if (isLocalPlayer == true) //your ghost object shouldnt be visible to yourself
        {
            if (PlayerGhostObject.activeSelf == true)
            {
                PlayerGhostObject.SetActive(false);
            }
            if (TheGhostPlayerIconGameobject.activeSelf == true)
            {
                TheGhostPlayerIconGameobject.SetActive(false);
            }

            GetComponent<Transform>().position = Player.GetComponent<Transform>().position;
            GetComponent<Transform>().rotation = Player.GetComponent<Transform>().rotation;

            TheDisplayAllhealthbarsObject.SetActive(false);
        }
        else
        {
            // Ghosts of other players always show their health bar, turned toward the camera
            // above.
            TheDisplayAllhealthbarsObject.SetActive(true);
        }
    }
} 
