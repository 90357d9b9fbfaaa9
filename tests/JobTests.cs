/*
 * Runs whole-game scenarios: each test builds a GameScene, feeds it input lines, then checks the
 * player, enemies, shrines, inventory, network ghosts or serialized data. Scene creates a fresh
 * scene and plays a starting sequence of lines, often one of the shared arrays, so the test begins
 * from a known position or menu state. Play sends every line through Printed, which swaps
 * Console.Out for a StringWriter so a test can check what the game printed. Console.Out and tag
 * searches are process-wide, so parallel tests would mix each other's printed text and tagged
 * objects; the assembly attribute runs them one at a time.
 */
using System;
using System.IO;
using System.Linq;
using Mirror;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of ../shared/JOBS.md, played on the start's scene with its input lines.
public class JobTests
{
    /// <summary>
    /// Shared starting sequences, also used by RuleTests through its static import. Each one is
    /// played on a fresh scene, so changing a line changes where every test that uses it begins.
    /// </summary>
    internal static readonly string[] SelectPortalInOpenInventory = { "start", "left", "" };
    internal static readonly string[] ToEnemy0 = { "50*ls=0,1" };
    internal static readonly string[] RestAtShrine1 = { "75*ls=1,0", "north" };
    /// <summary>
    /// Extends RestAtShrine1. Its last line repeats the first with x negated, and the death tests
    /// expect the dropped XP at the origin afterwards.
    /// </summary>
    internal static readonly string[] RestAtShrine1AndWalkBack = { "75*ls=1,0", "north", "", "north", "", "75*ls=-1,0" };
    internal static readonly string[] HostAndJoin = { "start", "left", "", "host", "join", "start" };
    /// <summary>
    /// Ends like HostAndJoin but with extra menu lines before it. The PvP tests in both files start
    /// here.
    /// </summary>
    internal static readonly string[] PvPHostAndJoin = { "start", "right", "", "right", "", "south", "left", "", "left", "", "left", "", "host", "join", "start" };

    /// <summary>
    /// With no lines this returns the scene as constructed. Anything printed while the lines play
    /// is discarded, because Scene ignores Play's result.
    /// </summary>
    internal static GameScene Scene(params string[] lines)
    {
        var scene = new GameScene();
        Play(scene, lines);
        return scene;
    }

    // Plays the lines and returns what the game printed.
    internal static string Play(GameScene scene, params string[] lines) => Printed(() => { foreach (string line in lines) scene.Play(line); });

    /// <summary>
    /// The previous writer is restored in finally, so later tests still print to the real console
    /// even when action throws or an assertion fails inside it. A nested call restores the outer
    /// capture, but its own text is not copied into that capture.
    /// </summary>
    internal static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try { action(); }
        finally { Console.SetOut(console); }
        // Read after the restore, so the returned text holds exactly what action printed.
        return printed.ToString();
    }

    /// <summary>
    /// Goes through the healthbars object that EnemyScript points to, which is the same route
    /// GameScene.Stats takes for a ghost's display bars.
    /// </summary>
    internal static StatsDataScript Stats(GameObject enemy) => GameScene.Stats(enemy.GetComponent<EnemyScript>().AllHealthbarsObject);
    /// <summary>
    /// Indexes follow the order of AllInventoryMaterials, so the tests that use items 0 and 1
    /// depend on that order.
    /// </summary>
    static InventoryMaterial Item(GameScene g, int index) => g.Inventory.GetComponent<InventoryScript>().AllInventoryMaterials[index];
    /// <summary>
    /// Uses a tolerance of 0.01 on the length of the difference, since positions reached by
    /// stepping frames are floats that rarely match exactly. The failure message shows both
    /// vectors.
    /// </summary>
    internal static void AssertNear(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.01f, expected + " is not " + actual);
    /// <summary>
    /// Searches every active object in the loaded scenes, not just the scene a test built.
    /// </summary>
    internal static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    [Fact]
    public void EquipmentStatsShowTheSwordAndGiveTheAttackDamage()
    {
        // After ToEnemy0, the stats text shows the sword's base values next to their adjustments.
        // One r1 then leaves Enemy0 at 75 health. The fire buildup is checked as a range because
        // it is a float that lands just under 10.
        GameScene g = Scene(ToEnemy0);
        Assert.Contains("PhysicalDamage: 25 + -10", g.PlayerStats.StatsInfoTMPText.text);
        Assert.Contains("Strength: 7 + -2", g.PlayerStats.StatsRequirementsTMPText.text);
        Play(g, "r1");
        Assert.Equal(75f, Stats(g.Enemies[0]).CurrentHealth);
        Assert.InRange(g.Enemies[0].GetComponent<EnemyScript>().AllHealthbarsObject.GetComponent<AllHealthbarsScript>().CurrentFireBuildup, 9.9f, 10f);
    }

    [Fact]
    public void DerivedStatsFollowTheGeneralStatsAndDefaultsAreSetOnce()
    {
        GameScene g = Scene();
        StatsDataScript s = g.PlayerStats;
        (s.Vigor, s.Strength, s.Elemental, s.Intelligence, s.Cunning, s.Mystical) = (10, 8, 2, 3, 1, 1);
        Play(g, "");
        Assert.Equal(new[] { 200f, 100f, 26f, 12f, 8f, 7.6f, 6.4f, 21f, 8f, 3f, 6.1f, 7.9f },
            new[] { s.MaxHealth, s.MaxStamina, s.MaxMana, s.PhysicalDefence, s.FireDefence, s.IceDefence, s.LightningDefence,
                s.MagicDefence, s.PoisonDefence, s.BleedDefence, s.CurseDefence, s.HolyDefence }.Select(v => MathF.Round(v, 2)));
        // Defaults reset the general stats on the next line. The MaxHealth values across this test
        // fit 20 per Vigor point: 10 gives 200, 5 gives 100 and 7 gives 140.
        s.DoSetDefaults = true;
        Play(g, "");
        Assert.Equal((5, 5, 0, 100f), (s.Vigor, s.Strength, s.Intelligence, s.MaxHealth));
        // A hand-set Vigor of 7 must survive another line and give MaxHealth 140, which shows the
        // defaults are not applied again.
        s.Vigor = 7;
        Play(g, "");
        Assert.Equal(140f, s.MaxHealth);
    }

    [Fact]
    public void TheLeftStickMovesRelativeToTheTurnedRigAndHorseModeIsFaster()
    {
        // After the rs line turns the rig, forward left stick must carry the player along x, not
        // z, ending at x 2.
        GameScene g = Scene("60*rs=1,0", "30*ls=0,1");
        AssertNear(new Vector3(2, 0, 0), g.CharacterContainer.transform.position);
        Assert.Equal(1f, g.Player.GetComponent<Animator>().GetFloat("RunSpeed"));
        // In horse mode, the single 3*ls line covers the same 2 units that the 30*ls line covered
        // before it, and RunSpeed reads 10 instead of 1.
        Play(g, "l3", "3*ls=0,1");
        AssertNear(new Vector3(4, 0, 0), g.CharacterContainer.transform.position);
        Assert.Equal(10f, g.Player.GetComponent<Animator>().GetFloat("RunSpeed"));
        // With no gamepad at all, a frame run straight through Engine must not move the player.
        Gamepad.current = null;
        Engine.RunFrame(GameScene.FrameTime);
        AssertNear(new Vector3(4, 0, 0), g.CharacterContainer.transform.position);
    }

    [Fact]
    public void LockOnTurnsTheRigTowardsTheNearestEnemy()
    {
        GameScene g = Scene("60*ls=1,0", "r3");
        // Worked out after the sideways move, so the rig must face Enemy0 from wherever the player
        // stopped.
        Vector3 towardsEnemy0 = (g.Enemies[0].transform.position - g.Player.transform.position).normalized;
        AssertNear(towardsEnemy0, g.CameraRig.transform.forward);
        // As elsewhere in these tests, an empty line separates two presses of the same button. The
        // second r3 must turn lock-on off.
        Play(g, "", "r3");
        Assert.False(g.ThePlayer.DoLockon);
    }

    [Fact]
    public void AttackingCostsStaminaAndNeedsEnough()
    {
        GameScene g = Scene(ToEnemy0);
        // One attack leaves about 40 stamina, within 0.5.
        Play(g, "r1");
        Assert.Equal(40f, g.PlayerStats.CurrentStamina, 0.5f);
        // With only 15 stamina the second r1 must do nothing, so Enemy0 keeps the 75 health left
        // by the first hit.
        g.PlayerStats.CurrentStamina = 15f;
        Play(g, "", "r1");
        Assert.Equal(75f, Stats(g.Enemies[0]).CurrentHealth);
    }

    [Fact]
    public void BuildupsSetEffectsGoingAndBarsShowTheirValues()
    {
        GameScene g = Scene();
        AllHealthbarsScript bars = g.Enemies[0].GetComponent<EnemyScript>().AllHealthbarsObject.GetComponent<AllHealthbarsScript>();
        // Two of the nine attack values are 150, past the 100 maximum used in the rule tests.
        bars.AttackThis(0, 150, 0, 150, 0, 0, 0, 0, 0);
        g.PlayerStats.CurrentStamina = 30f;
        // Over the 60* line, fire must become active with its icon shown. The stored health, the
        // bar's value and the bar's x scale must all agree on 49 of 100. Stamina set to 30
        // recovers to 50 over the same lines.
        Play(g, "60*");
        Assert.True(bars.IsFireActive);
        Assert.True(bars.FireEffectIcon.activeSelf);
        Assert.Equal(49f, Stats(g.Enemies[0]).CurrentHealth, 0.1f);
        Assert.Equal(49f, bars.HealthBar.GetComponent<HealthbarScript>().CurrentHealthValue, 0.1f);
        Assert.Equal(0.49f, bars.HealthBar.transform.localScale.x, 0.01f);
        Assert.Equal(50f, g.PlayerStats.CurrentStamina, 0.5f);
    }

    [Fact]
    public void ABlockedHitCostsStaminaInsteadOfHealth()
    {
        // Holding l1 before and during the approach keeps health at 100 and leaves stamina at 41.
        // Unblocked, the same approach leaves 90 health, as the next test shows. Holding l1 longer
        // recovers stamina to 56.
        GameScene g = Scene("l1", "50*ls=0,1 l1");
        Assert.Equal(100f, g.PlayerStats.CurrentHealth);
        Assert.Equal(41f, g.PlayerStats.CurrentStamina, 0.5f);
        Play(g, "60*l1");
        Assert.Equal(56f, g.PlayerStats.CurrentStamina, 0.5f);
    }

    [Fact]
    public void AnEnemyInReachHitsThePlayerAndADeadOneShowsIsDie()
    {
        GameScene g = Scene(ToEnemy0);
        // ToEnemy0 ends within Enemy0's reach and costs 10 health.
        Assert.Equal(90f, g.PlayerStats.CurrentHealth);
        // With Enemy0's health forced to 0, walking away and back must set IsDie. Health stays at
        // 90, so a dead enemy no longer hits.
        Stats(g.Enemies[0]).CurrentHealth = 0f;
        Play(g, "10*ls=0,-1", "10*ls=0,1");
        Assert.True(g.Enemies[0].GetComponent<Animator>().GetBool("IsDie"));
        Assert.Equal(90f, g.PlayerStats.CurrentHealth);
    }

    [Fact]
    public void RestingAtAShrineActivatesItAndCleansUpTheWorld()
    {
        GameScene g = Scene(ToEnemy0);
        // Enemy0 is left damaged so the rest can be seen restoring it to 100.
        Stats(g.Enemies[0]).CurrentHealth = 10f;
        Play(g, "50*ls=0,-1", "75*ls=1,0");
        Assert.True(g.ThePlayer.PressTriangleToInteractUIObject.activeSelf);
        // north interacts with the shrine; the 10*ls line afterwards must leave the player at (5,
        // 0, 0). Resting must activate the shrine, show its active and map objects, refill both
        // healths and clear the player's fire buildup.
        Play(g, "north", "10*ls=1,0");
        ShrineScript shrine = g.Shrines[0].GetComponent<ShrineScript>();
        Assert.True(shrine.IsActivated && shrine.IfShrineIsActiveObject.activeSelf && shrine.MapViewObject.activeSelf);
        AssertNear(new Vector3(5, 0, 0), g.Player.transform.position);
        Assert.Equal((100f, 100f), (g.PlayerStats.CurrentHealth, Stats(g.Enemies[0]).CurrentHealth));
        Assert.Equal(0f, g.ThePlayer.AllHealthbarsObject.GetComponent<AllHealthbarsScript>().CurrentFireBuildup);
    }

    [Fact]
    public void TheMapSelectsActivatedShrinesAndTeleports()
    {
        GameScene g = Scene(RestAtShrine1);
        // After resting, these lines open the map with select; right must select shrine 0, show
        // the large map and hide the minimap.
        Play(g, "", "north", "", "10*ls=0,1", "select", "right");
        ShrineScript shrine = g.Shrines[0].GetComponent<ShrineScript>();
        Assert.True(g.ThePlayer.UIObjectMaximap.activeSelf && !g.ThePlayer.UIObjectMinimap.activeSelf);
        Assert.True(shrine.IsSelectedOnMap && shrine.IsSelectedOnMapObject.activeSelf);
        // south must teleport the player to the selected shrine's teleport point.
        Play(g, "south");
        AssertNear(shrine.TeleportPointObject.transform.position, g.Player.transform.position);
    }

    [Fact]
    public void DyingLeavesTheXPWhereThePlayerDiedAndWalkingBackReturnsIt()
    {
        GameScene g = Scene(RestAtShrine1AndWalkBack);
        // Dying with 120 held XP leaves a single container holding 120 at the origin, where the
        // player died. The player respawns at shrine 0's teleport point with full health and no
        // held XP.
        g.PlayerStats.CurrentHealth = 0f;
        Play(g, "");
        XPContainerScript container = Tagged("XPContainer").Single().GetComponent<XPContainerScript>();
        Assert.Equal(120, container.XPContainerValue);
        AssertNear(Vector3.zero, container.transform.position);
        AssertNear(g.Shrines[0].GetComponent<ShrineScript>().TeleportPointObject.transform.position, g.Player.transform.position);
        Assert.Equal((0, 100f), (g.ThePlayer.CurrentlyHeldXPPoints, g.PlayerStats.CurrentHealth));
        // Walking back over the container returns the 120 to the XP text and removes the
        // container.
        Play(g, "80*ls=-1,0", "");
        Assert.Equal("XP: 120", g.ThePlayer.HeldXPPointsTextDisplay.text);
        Assert.Empty(Tagged("XPContainer"));
    }

    [Fact]
    public void TheInventoryUsesTogglesAndDropsItems()
    {
        // The start line and the 2* line must leave the inventory UI open.
        GameScene g = Scene("start", "2*");
        Assert.True(g.ThePlayer.InventoryUIContainerObject.activeSelf);
        // Starting at 20 health, the next lines must raise health to 70 and leave item 0 at count
        // 1. They must also switch PvP on with its label shown, and leave exactly one floor
        // Interactable, a Flask Of Health.
        g.PlayerStats.CurrentHealth = 20f;
        Play(g, "west", "north", "", "right", "", "right", "", "south", "");
        Assert.Equal((70f, 1), (g.PlayerStats.CurrentHealth, Item(g, 0).MaterialCount));
        Assert.True(g.ThePlayer.IsPvpMode && g.ThePlayer.IsPvpModeText.gameObject.activeSelf);
        Assert.Equal("Flask Of Health", Tagged("Interactable").Single().GetComponent<InteractableScript>().ThisInteractableInventoryMaterial.MaterialName);
        // These further lines must turn trade mode on, put mana at 53 and leave item 1 at count 1.
        Play(g, "right", "", "south", "left", "", "left", "", "start", "west");
        Assert.True(g.ThePlayer.IsTradeMode);
        Assert.Equal((53f, 1), (g.PlayerStats.CurrentMana, Item(g, 1).MaterialCount));
    }

    [Fact]
    public void WalkingOntoAFloorItemAndPressingTrianglePicksItUp()
    {
        // The first three lines leave one Interactable on the floor, as RuleTests also relies on.
        // The walk goes right and then most of the way back, so the player ends near the item and
        // the prompt shows.
        GameScene g = Scene("start", "north", "start", "30*ls=1,0", "28*ls=-1,0");
        Assert.True(g.ThePlayer.PressTriangleToInteractUIObject.activeSelf);
        // north picks the item up: item 0 goes to 3 and no Interactable is left.
        Play(g, "north", "");
        Assert.Equal(3, Item(g, 0).MaterialCount);
        Assert.Empty(Tagged("Interactable"));
    }

    [Fact]
    public void HostingSpawnsTheHiddenLocalGhostThatFollowsThePlayer()
    {
        // This sequence must already show the network HUD before hosting.
        GameScene g = Scene(SelectPortalInOpenInventory);
        Assert.True(g.NetworkManagerObject.GetComponent<NetworkManagerHUD>().showGUI);
        // Once hosting, the local ghost must count as the local player, keep its ghost model
        // hidden and follow the player's position.
        Play(g, "host", "start", "15*ls=1,0");
        AMultiplayerObjectScript ghost = g.LocalGhost.GetComponent<AMultiplayerObjectScript>();
        Assert.True(ghost.isLocalPlayer);
        Assert.False(ghost.PlayerGhostObject.activeSelf);
        AssertNear(g.Player.transform.position, ghost.transform.position);
    }

    [Fact]
    public void AJoinedPlayersStateShowsOnItsGhost()
    {
        GameScene g = Scene(HostAndJoin);
        // The remote line sets the joined player's position, health, an animation flag, one enemy
        // and one floor item, and the 15* line gives the ghost time to apply it. The enemy must
        // appear at (5, 0, 5) with 40 health. The item's underscores must arrive as spaces.
        Play(g, "remote pos=1,0,1 hp=70 anim=IsAttack enemy=5,0,5,40 item=7,2,0,0,Flask_Of_Mana", "15*");
        AMultiplayerObjectScript ghost = g.RemoteGhost.GetComponent<AMultiplayerObjectScript>();
        Assert.Equal(70f, GameScene.Stats(ghost.TheDisplayAllhealthbarsObject).CurrentHealth);
        Assert.True(ghost.PlayerGhostObject.GetComponent<Animator>().GetBool("IsAttack"));
        // A non-PvP remote player is drawn with the normal ghost material.
        Assert.Equal("GhostNormal", ghost.PlayerGhostObject.GetComponent<Renderer>().material.name);
        SelfDestructScript enemyGhost = ghost.AnotherPlayerEnemyGhosts.Single().GetComponent<SelfDestructScript>();
        // Compared as text, because Vector3.ToString rounds to two decimals.
        Assert.Equal(("(5.00, 0.00, 5.00)", 40f), (enemyGhost.transform.position.ToString(), GameScene.Stats(enemyGhost.TheDisplayAllHealthbarsObject).CurrentHealth));
        InteractableScript item = Tagged("InteractableOtherPlayer").Single().GetComponent<InteractableScript>();
        Assert.Equal((7, "Flask Of Mana", true, ghost.netId), (item.ThisInteractablesID, item.ThisInteractableInventoryMaterial.MaterialName, item.IsOwnedByAnotherPlayer, item.TheOtherPlayersNetworkID));
        // A later update with two enemies and two items replaces the earlier ones, leaving two of
        // each. An empty remote line then clears both kinds, and the local player's outgoing floor
        // list must be empty as well.
        Play(g, "remote enemy=5,0,5,40 enemy=6,0,6,30 item=7,2,0,0,Flask_Of_Mana item=8,3,0,0,Flask_Of_Health", "");
        Assert.Equal((2, 2), (UnityEngine.Object.FindObjectsOfType<SelfDestructScript>().Length, Tagged("InteractableOtherPlayer").Length));
        Play(g, "remote", "");
        Assert.Equal((0, 0), (UnityEngine.Object.FindObjectsOfType<SelfDestructScript>().Length, Tagged("InteractableOtherPlayer").Length));
        Assert.Empty(g.LocalGhost.GetComponent<AMultiplayerObjectScript>().TheLocalPlayerData.AllFloorInteractablesData);
    }

    [Fact]
    public void InPvPAttacksGoToTheOtherPlayerAndComeBack()
    {
        GameScene g = Scene(PvPHostAndJoin);
        // Once the remote player is at (0, 0, 2) with PvP on, its ghost must switch to the PvP
        // material.
        Play(g, "remote pos=0,0,2 pvp=on", "");
        Assert.Equal("GhostPvP", g.RemoteGhost.GetComponent<AMultiplayerObjectScript>().PlayerGhostObject.GetComponent<Renderer>().material.name);
        // The local attack is checked only by the message it prints.
        Assert.Contains("For some reason the rpc attack didnt attack the local player?", Play(g, "r1"));
        // An incoming attack whose first value is 10 must bring local health from 100 to 90.
        Play(g, "remote-attack 10,0,0,0,0,0,0,0,0");
        Assert.Equal(90f, g.PlayerStats.CurrentHealth);
    }

    [Fact]
    public void TradingItemsAsksTheOwningPlayer()
    {
        GameScene g = Scene("start", "north", "left", "", "host", "join", "start");
        // remote-pickup of ID 1 must remove the local floor item, as if the other player had taken
        // it.
        Play(g, "remote-pickup 1");
        Assert.Empty(Tagged("Interactable"));
        Play(g, "remote item=7,2,0,0,Flask_Of_Mana", "", "30*ls=1,0");
        // Walking to the remote player's item and pressing north sends a request. The printed line
        // carries the owner's net ID 2, item ID 7 and sender 1.
        string printed = Play(g, "north", "");
        Assert.Contains("netId:2 NetworkID: 2 - ItemID: 7 - SenderNetworkID: 1", printed);
        Assert.Single(Tagged("InteractableOtherPlayer"));
        // The item stays until the owner answers true. It then disappears, and item 1 rises to a
        // count of 3.
        Play(g, "remote-answer true");
        Assert.Empty(Tagged("InteractableOtherPlayer"));
        Assert.Equal(3, Item(g, 1).MaterialCount);
    }

    [Fact]
    public void APlayerThatLeavesLosesItsGhost()
    {
        GameScene g = Scene(HostAndJoin);
        // After hosting and joining there are two ghost objects, the local one and the remote one.
        Assert.Equal(2, Tagged("AnotherPlayersGhostObject").Length);
        Play(g, "leave");
        // Checked by reference, so the ghost that remains must be the local one itself.
        Assert.Same(g.LocalGhost, Tagged("AnotherPlayersGhostObject").Single());
    }

    [Fact]
    public void PlayerAndEnemyDataArriveWhole()
    {
        var material = new InventoryMaterial();
        material.SetInventoryMaterialsValuesAndDetails(2, 1.5f, 10f, "Flask Of Mana", "", null, 3, true);
        var player = new AMultiplayerObjectScript.PlayerData { IsPVPMode = true, ThisPlayersNetworkID = 300,
            PlayerAnimationState = { RunSpeed = 10f, IsRest = true },
            AllPlayerHealthbarsData = { CurrentHealth = 70f, AllBaseStatsArray = new[] { 5, -3 }, IsPoisonActive = true },
            AllFloorInteractablesData = new[] { new AMultiplayerObjectScript.FloorInteractablesData { TheInteractableID = 7, ThePosition = new Vector3(1, 2, 3), TheMaterialInfo = material } } };
        var enemies = new[] { new AMultiplayerObjectScript.EnemyData { TheEnemyIndex = 1, TheEnemyRotation = Quaternion.AngleAxis(90, Vector3.up),
            AllEnemyHealthbarsData = { AllBuildupLevels = new[] { 1f, 2f } } } };
        // The player and the enemy array go into one writer back to back and are read back in the
        // same order. Nothing marks where one ends, so the order must match.
        var writer = new NetworkWriter();
        GeneratedNetworkCode._WritePlayerData_AMultiplayerObjectScript(writer, player);
        GeneratedNetworkCode._WriteArrayEnemyData_None(writer, enemies);
        var reader = new NetworkReader(writer.ToArray());
        AMultiplayerObjectScript.PlayerData p = GeneratedNetworkCode._ReadPlayerData_AMultiplayerObjectScript(reader);
        AMultiplayerObjectScript.EnemyData e = GeneratedNetworkCode._ReadArrayEnemyData_None(reader).Single();
        Assert.Equal((true, 300u, 10f, true, 70f, true), (p.IsPVPMode, p.ThisPlayersNetworkID, p.PlayerAnimationState.RunSpeed, p.PlayerAnimationState.IsRest, p.AllPlayerHealthbarsData.CurrentHealth, p.AllPlayerHealthbarsData.IsPoisonActive));
        Assert.Equal(new[] { 5, -3 }, p.AllPlayerHealthbarsData.AllBaseStatsArray);
        // A field never set must come back null, not as an empty array.
        Assert.Null(p.AllPlayerHealthbarsData.AllBuildupLevels);
        InventoryMaterial m = p.AllFloorInteractablesData.Single().TheMaterialInfo;
        Assert.Equal((7, "(1.00, 2.00, 3.00)"), (p.AllFloorInteractablesData[0].TheInteractableID, p.AllFloorInteractablesData[0].ThePosition.ToString()));
        // A null MaterialType and an empty description must both come back unchanged.
        Assert.Equal((2, 1.5f, "Flask Of Mana", "", null, 3, true), (m.MaterialCount, m.MaterialWeight, m.MaterialName, m.MaterialDescription, m.MaterialType, m.MaterialTextureID, m.IsDroppable));
        Assert.Equal((1, enemies[0].TheEnemyRotation.y), (e.TheEnemyIndex, e.TheEnemyRotation.y));
        Assert.Equal(new[] { 1f, 2f }, e.AllEnemyHealthbarsData.AllBuildupLevels);
        // The reads must use up every written byte, so the two sides agree on length.
        Assert.Equal(reader.Length, reader.Position);
    }
}
