using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Mirror;
using Mirror.Examples.Pong;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using static AMultiplayerObjectScript;

// Unity's part for the game's scripts: the scene as the scene file would hold it, its frames,
// the gamepad from typed input lines, and the remote player's side of Mirror.
public class GameScene
{
    /// <summary>
    /// One 60 fps frame, about 0.0167 s; a ghost's 0.2 s sync timer runs out after about 12 of
    /// them.
    /// </summary>
    public const float FrameTime = 1f / 60f;
    public GameObject Player, CharacterContainer, CameraRig, GameManager, Inventory, NetworkManagerObject;
    public GameObject[] Enemies, Shrines;
    public NetworkConnection RemoteConnection;

    public PlayerScript ThePlayer => Player.GetComponent<PlayerScript>();
    public StatsDataScript PlayerStats => Stats(ThePlayer.AllHealthbarsObject);
    public GameObject LocalGhost => ThePlayer.GetTheLocalGhostObject();
    public GameObject RemoteGhost => RemoteConnection?.identity;

    public static StatsDataScript Stats(GameObject healthbars) =>
        healthbars.GetComponent<AllHealthbarsScript>().StatsDataObject.GetComponent<StatsDataScript>();

    static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool shows = false, bool active = true)
    {
        GameObject g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.SetParent(parent.transform, false);
        g.transform.localPosition = new Vector3(x, y, z);
        if (shows) g.AddComponent<Renderer>();
        g.SetActive(active);
        return g;
    }

    static TMP_Text Text(string name, GameObject parent) => Make(name, parent).AddComponent<TMP_Text>();

    // Health bars: the stats, the nine bars and the three effect icons, with SetDefaults' values.
    public static GameObject MakeHealthbars(GameObject owner)
    {
        GameObject healthbars = Make("Healthbars", owner, 0, 2.5f);
        AllHealthbarsScript bars = healthbars.AddComponent<AllHealthbarsScript>();
        bars.StatsDataObject = Make("Stats", healthbars);
        StatsDataScript stats = bars.StatsDataObject.AddComponent<StatsDataScript>();
        stats.DoTryExperimentalEquipmentTest = false;
        stats.Vigor = 5;
        stats.Strength = 5;
        // Each pool starts full: current and max get the same value.
        stats.CurrentHealth = stats.MaxHealth = 100f;
        stats.CurrentStamina = stats.MaxStamina = 60f;
        stats.CurrentMana = stats.MaxMana = 3f;
        GameObject Bar(string name) { GameObject bar = Make(name, healthbars); bar.AddComponent<HealthbarScript>(); return bar; }
        bars.HealthBar = Bar("Health");
        bars.StaminaBar = Bar("Stamina");
        bars.ManaBar = Bar("Mana");
        bars.FireBuildupHealthbar = Bar("Fire");
        bars.IceBuildupHealthbar = Bar("Ice");
        bars.LightningBuildupHealthbar = Bar("Lightning");
        bars.PoisonBuildupHealthbar = Bar("Poison");
        bars.BleedBuildupHealthbar = Bar("Bleed");
        bars.CurseBuildupHealthbar = Bar("Curse");
        // Icons exist only for fire, ice and poison, matching the three Is...Active flags; they
        // start hidden.
        bars.FireEffectIcon = Make("FireEffectIcon", healthbars, shows: true, active: false);
        bars.IceEffectIcon = Make("IceEffectIcon", healthbars, shows: true, active: false);
        bars.PoisonEffectIcon = Make("PoisonEffectIcon", healthbars, shows: true, active: false);
        return healthbars;
    }

    public GameScene()
    {
        // Reset and Shutdown come first so a scene built after another starts with no leftover
        // frames or host; Host refuses while NetworkServer is still active.
        Engine.Reset();
        NetworkServer.Shutdown();
        Gamepad.current = new Gamepad();

        GameManager = Make("GameManager", null, tag: "Gamemanager");
        GameManager.AddComponent<gamemanager>();
        GameObject hud = Make("HUD", null);
        GameObject minimap = Make("Minimap", hud, shows: true);
        GameObject maximap = Make("Maximap", hud, shows: true, active: false);

        CameraRig = Make("CameraRig", null);
        // Tagged MainCamera: every ghost's Update finds the camera by this tag to turn its health
        // bars, and throws without it.
        Make("Camera", CameraRig, 0, 3, -6, "MainCamera");
        CharacterContainer = Make("Character", null);
        // Tagged Player: each ghost's Start finds the local player by this tag.
        Player = Make("Player", CharacterContainer, tag: "Player");
        Player.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        Animator animator = Player.AddComponent<Animator>();
        animator.AddClipEvent("IsAttack", "AttackEvent");
        animator.AddClipEvent("IsBlock", "ShieldEvent");
        animator.AddClipEvent("IsDrink", "ItemDrinkEvent");
        PlayerScript player = Player.AddComponent<PlayerScript>();
        player.CamAttatchedObject = CameraRig;
        player.TheMainCharacterContainerObject = CharacterContainer;
        player.AllHealthbarsObject = MakeHealthbars(Make("PlayerStatus", hud));
        // Must follow the line above, since PlayerStats reads ThePlayer.AllHealthbarsObject.
        StatsDataScript stats = PlayerStats;
        // Only the player's stats try the equipment test; MakeHealthbars leaves it off for enemies
        // and ghosts.
        stats.DoTryExperimentalEquipmentTest = true;
        stats.StrReq = 7;
        stats.EleReq = 1;
        stats.BasePhys = 25f;
        stats.BaseFire = 15f;
        stats.StatsInfoTMPText = Text("SwordDamageText", hud);
        stats.StatsRequirementsTMPText = Text("SwordRequirementsText", hud);
        player.CurrentlyHeldXPPoints = 120;
        player.HeldXPPointsTextDisplay = Text("XPText", hud);
        player.IsPvpModeText = Text("PvpText", hud);
        player.IsTradeModeText = Text("TradeText", hud);
        player.PressTriangleToInteractUIObject = Make("PressTrianglePrompt", hud, shows: true, active: false);
        player.UIObjectMinimap = minimap;
        player.UIObjectMaximap = maximap;

        GameObject xpContainer = GameObject.CreatePrefabAsset("XPContainer");
        xpContainer.tag = "XPContainer";
        xpContainer.AddComponent<XPContainerScript>();
        player.XPContainerTemplate = xpContainer;
        GameObject floorItem = GameObject.CreatePrefabAsset("FloorItem");
        // Floor items are found by the "Interactable" tag when local state is sent and when a
        // pickup is answered. Copies of another player's items are retagged.
        floorItem.tag = "Interactable";
        floorItem.AddComponent<Renderer>();
        floorItem.AddComponent<InteractableScript>();
        player.InteractablePrefab = floorItem;

        Inventory = Make("Inventory", null);
        player.TheInventoryObject = Inventory;
        player.InventoryUIContainerObject = Make("InventoryScreen", hud, shows: true, active: false);
        InventoryMaterial Item(string name, int count, bool droppable)
        {
            var material = new InventoryMaterial();
            // Arguments: count, weight, sell value, name, description, type, texture ID,
            // droppable. Droppable items are typed "Consumable", the rest "Key".
            material.SetInventoryMaterialsValuesAndDetails(count, 1f, 10f, name, name, droppable ? "Consumable" : "Key", 0, droppable);
            material.ThisMaterialsUIObject = Text(name, player.InventoryUIContainerObject).gameObject;
            return material;
        }
        Inventory.AddComponent<InventoryScript>().AllInventoryMaterials = new[] {
            Item("Flask Of Health", 3, true), Item("Flask Of Mana", 2, true), Item("Redhorn Of Combat", 1, false),
            Item("Greenscale Of Trade", 1, false), Item("Portal Of Multiplayer", 1, false) };

        Shrines = new[] { MakeShrine(1, new Vector3(6, 0, 0), maximap), MakeShrine(2, new Vector3(-20, 0, 20), maximap) };
        Enemies = new[] { MakeEnemy(0, new Vector3(0, 0, 6), 10f, 40f), MakeEnemy(1, new Vector3(0, 0, -14), 60f, 0f) };

        NetworkManagerObject = Make("NetworkManager", null);
        // The ghost prefab's copies of other players' items are built from the same floor item
        // prefab.
        NetworkManagerObject.AddComponent<NetworkManagerSoulslike>().playerPrefab = MakePlayerGhostPrefab(floorItem);
        NetworkManagerObject.AddComponent<NetworkManagerHUD>();
        player.TheNetworkManagerObject = NetworkManagerObject;
    }

    static GameObject MakeShrine(int number, Vector3 position, GameObject maximap)
    {
        GameObject shrine = Make("Shrine" + number, null, position.x, position.y, position.z, "Shrine");
        ShrineScript script = shrine.AddComponent<ShrineScript>();
        script.ShrineNumber = number;
        script.TeleportPointObject = Make("TeleportPoint", shrine, 0, 0, -1);
        script.IfShrineIsActiveObject = Make("Shrine" + number + "ActiveMarker", shrine, shows: true, active: false);
        script.MapViewObject = Make("Shrine" + number + "MapView", maximap, shows: true, active: false);
        script.ShrineNumberText = Text("Shrine" + number + "NumberText", script.MapViewObject);
        script.IsSelectedOnMapObject = Make("Shrine" + number + "SelectedMarker", script.MapViewObject, shows: true, active: false);
        script.ShrineColliderObject = Make("ShrineCollider", shrine);
        BoxCollider box = script.ShrineColliderObject.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(3, 3, 3);
        script.ShrineColliderObject.AddComponent<BoxCollidingScript>();
        return shrine;
    }

    static GameObject MakeEnemy(int index, Vector3 position, float physicalDamage, float fireDamage)
    {
        GameObject enemy = Make("Enemy" + index, null, position.x, position.y, position.z, "Enemy", shows: true);
        enemy.AddComponent<Animator>().AddClipEvent("IsAttack", "AttackEvent");
        EnemyScript script = enemy.AddComponent<EnemyScript>();
        script.ThisEnemyIndex = index;
        // The enemy is its own model, so GetAllEnemyDataAsArray and Show both read the Animator
        // added above.
        script.EnemyModelObject = enemy;
        script.AllHealthbarsObject = MakeHealthbars(enemy);
        Stats(script.AllHealthbarsObject).PhysicalDamage = physicalDamage;
        Stats(script.AllHealthbarsObject).FireDamage = fireDamage;
        return enemy;
    }

    static GameObject MakePlayerGhostPrefab(GameObject floorItem)
    {
        GameObject enemyGhost = GameObject.CreatePrefabAsset("EnemyGhost");
        SelfDestructScript enemyGhostScript = enemyGhost.AddComponent<SelfDestructScript>();
        // UpdateEnemyInformation writes to the enemy copy's model Animator and to its health bars,
        // so both must exist.
        enemyGhostScript.TheEnemyModelObject = Make("EnemyGhostModel", enemyGhost, shows: true);
        enemyGhostScript.TheEnemyModelObject.AddComponent<Animator>();
        enemyGhostScript.TheDisplayAllHealthbarsObject = MakeHealthbars(enemyGhost);

        GameObject ghost = GameObject.CreatePrefabAsset("PlayerGhost");
        // Attacks and pickups are routed by netId among objects with this tag.
        ghost.tag = "AnotherPlayersGhostObject";
        AMultiplayerObjectScript script = ghost.AddComponent<AMultiplayerObjectScript>();
        script.PlayerGhostObject = Make("GhostModel", ghost);
        script.PlayerGhostObject.AddComponent<Animator>();
        // The model is also the material target, so Update swaps materials on the Renderer added
        // below.
        script.PlayerGhostObjectForMaterial = script.PlayerGhostObject;
        script.GhostPlayerMaterialNormal = new Material("GhostNormal");
        script.GhostPlayerMaterialPVP = new Material("GhostPvP");
        script.PlayerGhostObject.AddComponent<Renderer>().material = script.GhostPlayerMaterialNormal;
        script.TheGhostPlayerIconGameobject = Make("GhostIcon", ghost, 0, 3, shows: true);
        script.TheDisplayAllhealthbarsObject = MakeHealthbars(ghost);
        script.InteractablePrefab = floorItem;
        script.TemplateToShowAnotherPlayersEnemyPosition = enemyGhost;
        return ghost;
    }

    // One input line (see the README).
    public void Play(string line)
    {
        // A line that is only a comment does nothing, but a blank line without '#' still runs one
        // frame with nothing held.
        int comment = line.IndexOf('#');
        if (comment >= 0)
        {
            line = line.Substring(0, comment);
            if (line.Trim() == "") return;
        }
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // An empty line gives null here, which matches no case and falls through to stepping a
        // frame.
        switch (words.FirstOrDefault())
        {
            case "show": Console.Write(Show()); return;
            case "host": Host(); return;
            case "join": Join(); return;
            case "remote": if (HasRemote()) Remote(words.Skip(1)); return;
            // An attack from the remote player aimed at the local ghost's netId. words[1] is a
            // comma list of floats.
            case "remote-attack": if (HasRemote()) RemoteGhost.GetComponent<AMultiplayerObjectScript>().TellTheLocalGhostToSendTheAttackCommandToServer(Floats(words[1]), LocalGhost.GetComponent<AMultiplayerObjectScript>().netId); return;
            // The remote player asks for an item the local player dropped. The owner is the local
            // ghost and the sender is the remote one; the reply goes to the remote ghost, whose
            // handler acts only where isLocalPlayer holds.
            case "remote-pickup": if (HasRemote()) RunCommand(RemoteGhost, "CmdRequestItemPickup", LocalGhost.GetComponent<AMultiplayerObjectScript>().netId, int.Parse(words[1]), RemoteGhost.GetComponent<AMultiplayerObjectScript>().netId); return;
            // Answers a pickup the local player asked of the remote one. The reply is routed to
            // the local ghost, which hands the bool to the Player.
            case "remote-answer": if (HasRemote()) RunCommand(RemoteGhost, "CmdResponseItemPickup", LocalGhost.GetComponent<AMultiplayerObjectScript>().netId, bool.Parse(words[1])); return;
            case "leave":
                // The connection is cleared even when no remote player has joined.
                if (HasRemote()) NetworkManagerObject.GetComponent<NetworkManagerSoulslike>().OnServerDisconnect(RemoteConnection);
                RemoteConnection = null;
                return;
        }
        // A leading "N*" repeats the held controls for N frames; e.g. "30*north ls=0,1" holds
        // north and the left stick for 30 frames. Only the first '*' splits.
        int frames = 1;
        if (words.Length > 0 && words[0].Contains('*'))
        {
            string[] count = words[0].Split('*', 2);
            frames = int.Parse(count[0]);
            words[0] = count[1];
        }
        // The filter drops the empty word left by "30*" or "30* north". The pad is set once and
        // stays held for every frame of this line.
        Hold(words.Where(w => w != "").ToArray());
        for (int i = 0; i < frames; i++) Engine.RunFrame(FrameTime);
    }

    /// <summary>
    /// Invariant culture makes '.' the decimal point whatever the locale. Commas separate the
    /// values, so they cannot serve as decimal marks.
    /// </summary>
    static float[] Floats(string list) => list.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
    /// <summary>
    /// Needs at least three values; any beyond the third are ignored.
    /// </summary>
    static Vector3 Position(float[] v) => new Vector3(v[0], v[1], v[2]);

    static void Hold(string[] controls)
    {
        // A new pad on each line releases everything the previous line held.
        Gamepad pad = Gamepad.current = new Gamepad();
        var buttons = new Dictionary<string, ButtonControl> {
            ["north"] = pad.buttonNorth, ["south"] = pad.buttonSouth, ["east"] = pad.buttonEast, ["west"] = pad.buttonWest,
            ["l1"] = pad.leftShoulder, ["r1"] = pad.rightShoulder, ["l3"] = pad.leftStickButton, ["r3"] = pad.rightStickButton,
            ["select"] = pad.selectButton, ["start"] = pad.startButton, ["left"] = pad.dpad.left, ["right"] = pad.dpad.right };
        foreach (string control in controls)
        {
            // ls=x,y and rs=x,y set a stick's two axes; the prefix is three characters long.
            if (control.StartsWith("ls=") || control.StartsWith("rs="))
            {
                float[] axes = Floats(control.Substring(3));
                StickControl stick = control[0] == 'l' ? pad.leftStick : pad.rightStick;
                stick.x.value = axes[0];
                stick.y.value = axes[1];
            }
            else if (buttons.TryGetValue(control, out ButtonControl button)) button.isPressed = true;
            else Console.WriteLine("unknown control: " + control);
        }
    }

    // The network HUD's Host button; the spawned ghost starts in the frame that follows.
    void Host()
    {
        // Hosting goes through the HUD's button, so it is refused while the HUD is hidden.
        if (!NetworkManagerObject.GetComponent<NetworkManagerHUD>().showGUI) { Console.WriteLine("the network HUD is hidden"); return; }
        if (NetworkServer.active) { Console.WriteLine("already hosting"); return; }
        NetworkManagerObject.GetComponent<NetworkManagerSoulslike>().StartHost();
        Engine.RunFrame(FrameTime);
    }

    void Join()
    {
        if (!NetworkServer.active) { Console.WriteLine("not hosting"); return; }
        RemoteConnection = new NetworkConnection();
        NetworkManagerObject.GetComponent<NetworkManagerSoulslike>().OnServerAddPlayer(RemoteConnection);
        // OnServerAddPlayer must have set the connection's identity, or RemoteGhost is null here.
        Console.WriteLine("a remote player joined as netId " + RemoteGhost.GetComponent<AMultiplayerObjectScript>().netId);
        Engine.RunFrame(FrameTime);
    }

    bool HasRemote()
    {
        if (RemoteGhost == null) Console.WriteLine("no remote player has joined");
        return RemoteGhost != null;
    }

    // Mirror calls commands by name.
    static void RunCommand(GameObject ghost, string command, params object[] args) =>
        typeof(AMultiplayerObjectScript).GetMethod(command, BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(ghost.GetComponent<AMultiplayerObjectScript>(), BindingFlags.DoNotWrapExceptions, null, args, null);

    static AllHealthbarsData HealthbarsData(float health) => new AllHealthbarsData {
        CurrentHealth = health, CurrentStamina = 60f, CurrentMana = 3f,
        AllBaseStatsArray = new[] { 5, 5, 0, 0, 0, 0 }, AllBuildupLevels = new float[6] };

    // What the remote player's client sends: its state, through GeneratedNetworkCode's writers and readers.
    void Remote(IEnumerable<string> words)
    {
        AMultiplayerObjectScript remote = RemoteGhost.GetComponent<AMultiplayerObjectScript>();
        var data = new PlayerData { AllPlayerHealthbarsData = HealthbarsData(100f), ThisPlayersNetworkID = remote.netId };
        var enemies = new List<EnemyData>();
        var items = new List<FloorInteractablesData>();
        foreach (string word in words)
        {
            string[] pair = word.Split('=', 2);
            string value = pair.Length > 1 ? pair[1] : "";
            switch (pair[0])
            {
                // pos moves the ghost itself rather than going into the sent data.
                case "pos": RemoteGhost.transform.position = Position(Floats(value)); break;
                case "hp": data.AllPlayerHealthbarsData.CurrentHealth = Floats(value)[0]; break;
                // Anything but "on" turns the mode off.
                case "pvp": data.IsPVPMode = value == "on"; break;
                case "trade": data.IsTradeMode = value == "on"; break;
                case "anim":
                    object animation = data.PlayerAnimationState;
                    // AnimationData is a struct, so it is boxed once into animation and every
                    // field is set on that box. SetValue on data.PlayerAnimationState directly
                    // would change a temporary copy. Only its bool fields can be named here:
                    // RunSpeed is a float, and an unknown name gives a null field.
                    foreach (string parameter in value.Split(',')) typeof(AnimationData).GetField(parameter).SetValue(animation, true);
                    data.PlayerAnimationState = (AnimationData)animation;
                    break;
                case "enemy":
                    float[] enemy = Floats(value);
                    // Each enemy is x,y,z,health; its index is its order on the line.
                    enemies.Add(new EnemyData { TheEnemyPosition = Position(enemy), TheEnemyRotation = Quaternion.identity,
                        TheEnemyIndex = enemies.Count, AllEnemyHealthbarsData = HealthbarsData(enemy[3]) });
                    break;
                case "item":
                    string[] item = value.Split(',');
                    var material = new InventoryMaterial();
                    // An item is id,x,y,z,name, with '_' for spaces because words are split on
                    // spaces. item[1..4] holds the three coordinates.
                    material.SetInventoryMaterialsValuesAndDetails(1, 1f, 10f, item[4].Replace('_', ' '), "", "Consumable", 0, true);
                    items.Add(new FloorInteractablesData { TheInteractableID = int.Parse(item[0]), TheMaterialInfo = material,
                        ThePosition = Position(Floats(string.Join(',', item[1..4]))), TheRotation = Quaternion.identity });
                    break;
                default: Console.WriteLine("unknown key: " + pair[0]); break;
            }
        }
        // Always an array, even an empty one: the receiver removes all its copies of this player's
        // floor items on an empty array but keeps them on null.
        data.AllFloorInteractablesData = items.ToArray();
        // The state goes through the generated writers and a reader, so the command receives only
        // what survives serialization, as a real client's would.
        var writer = new NetworkWriter();
        GeneratedNetworkCode._WritePlayerData_AMultiplayerObjectScript(writer, data);
        GeneratedNetworkCode._WriteArrayEnemyData_None(writer, enemies.ToArray());
        var reader = new NetworkReader(writer.ToArray());
        // The reader is sequential, so the player data must be read before the enemy array, in the
        // order they were written. Taking sentData out here makes the read inside the call below
        // come second.
        PlayerData sentData = GeneratedNetworkCode._ReadPlayerData_AMultiplayerObjectScript(reader);
        RunCommand(RemoteGhost, "CmdDoSyncTesterFloatArray", GeneratedNetworkCode._ReadArrayEnemyData_None(reader), sentData);
    }

    /// <summary>
    /// Gives up to two decimals with no trailing zeros: 100 gives "100", 2.5 gives "2.5", and 1/3
    /// gives "0.33".
    /// </summary>
    static string Number(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);
    static string Health(GameObject healthbars) =>
        "health " + Number(Stats(healthbars).CurrentHealth) + "/" + Number(Stats(healthbars).MaxHealth);

    // The screen: what each active object shows, then where everyone stands.
    public string Show()
    {
        var screen = new StringBuilder();
        foreach (TMP_Text text in UnityEngine.Object.FindObjectsOfType<TMP_Text>())
            screen.AppendLine(text.gameObject.name + ": " + text.text?.Replace("\n", " | "));
        foreach (AllHealthbarsScript bars in UnityEngine.Object.FindObjectsOfType<AllHealthbarsScript>())
        {
            var values = new[] { bars.HealthBar, bars.StaminaBar, bars.ManaBar, bars.FireBuildupHealthbar, bars.IceBuildupHealthbar,
                bars.LightningBuildupHealthbar, bars.PoisonBuildupHealthbar, bars.BleedBuildupHealthbar, bars.CurseBuildupHealthbar }
                .Select(b => b.name + " " + Number(b.GetComponent<HealthbarScript>().CurrentHealthValue) + "/" + Number(b.GetComponent<HealthbarScript>().MaxHealthValue));
            screen.AppendLine(bars.transform.parent.gameObject.name + " bars: " + string.Join(", ", values));
        }
        screen.AppendLine("shown: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Renderer>()
            .Select(r => r.gameObject.name + (r.material != null ? " (" + r.material.name + ")" : ""))));
        screen.AppendLine("network HUD: " + (NetworkManagerObject.GetComponent<NetworkManagerHUD>().showGUI ? "shown" : "hidden"));
        screen.AppendLine("player at " + Player.transform.position + " " + Health(ThePlayer.AllHealthbarsObject) + " stamina " + Number(PlayerStats.CurrentStamina) + " mana " + Number(PlayerStats.CurrentMana));
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
            screen.AppendLine(enemy.name + " at " + enemy.transform.position + " " + Health(enemy.GetComponent<EnemyScript>().AllHealthbarsObject) + (enemy.GetComponent<Animator>().GetBool("IsDie") ? " dead" : ""));
        foreach (GameObject ghost in GameObject.FindGameObjectsWithTag("AnotherPlayersGhostObject"))
        {
            AMultiplayerObjectScript script = ghost.GetComponent<AMultiplayerObjectScript>();
            // isLocalPlayer marks the ghost spawned for this scene's own player.
            screen.AppendLine("ghost netId " + script.netId + (script.isLocalPlayer ? " (this player's)" : "") + " at " + ghost.transform.position + " " + Health(script.TheDisplayAllhealthbarsObject));
        }
        foreach (SelfDestructScript enemyGhost in UnityEngine.Object.FindObjectsOfType<SelfDestructScript>())
            screen.AppendLine("enemy ghost at " + enemyGhost.transform.position + " " + Health(enemyGhost.TheDisplayAllHealthbarsObject));
        foreach (InteractableScript item in UnityEngine.Object.FindObjectsOfType<InteractableScript>())
            screen.AppendLine("floor item " + item.ThisInteractablesID + " " + item.ThisInteractableInventoryMaterial.MaterialName + " at " + item.transform.position + (item.IsOwnedByAnotherPlayer ? " (another player's)" : ""));
        foreach (XPContainerScript container in UnityEngine.Object.FindObjectsOfType<XPContainerScript>())
            screen.AppendLine("XP container at " + container.transform.position + " XP " + container.XPContainerValue);
        return screen.ToString();
    }
}
