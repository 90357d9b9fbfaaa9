/*
 * Tests one rule at a time from the rules the JobTests scenarios depend on, using the helpers and
 * shared sequences imported from JobTests. Most tests build a fresh scene, set values directly on
 * components or call a single method, then play one line and check the result. Theories put values
 * on both sides of each limit, such as 3 and 3.01 units, so that a shift of the boundary fails a
 * row.
 */
using System.Linq;
using Mirror;
using UnityEngine;
using Xunit;
using static JobTests;

// The rules that the jobs rest on.
public class RuleTests
{
    /// <summary>
    /// Strength 10 against a requirement of 20 gives 0, while 11 gives 55 of the 100 base. In the
    /// third row, strength 6 is 9 short of 15, so the other two rows suggest a positive result, yet
    /// with a base of only 20 it still gives 0 rather than going negative. Only the first returned
    /// value is checked.
    /// </summary>
    [Theory]
    [InlineData(100f, 20, 10, 0f)]
    [InlineData(100f, 20, 11, 55f)]
    [InlineData(20f, 15, 6, 0f)]
    public void EquipmentNeedsTheStatWithinTenOfTheRequirementAndNeverGoesNegative(float basePhysical, int strengthRequirement, int strength, float expected)
    {
        var sword = new EquipmentStats(0, strengthRequirement, 0, 0, 0, 0, basePhysical, 0, 0, 0, 0, 0, 0, 0, 0, "Sword");
        Assert.Equal(expected, sword.CalculateEquipmentStats(5, strength, 0, 0, 0, 0)[0]);
    }

    static AllHealthbarsScript EnemyBars(GameScene g) => g.Enemies[0].GetComponent<EnemyScript>().AllHealthbarsObject.GetComponent<AllHealthbarsScript>();

    // Hits Enemy0 with 101 of one attack type, past its maximum of 100, and runs a frame.
    static AllHealthbarsScript HitEnemyPastAMaximum(GameScene g, int attackType)
    {
        // Nine slots, matching the nine values passed to AttackThis in JobTests. Only the chosen
        // index is non-zero.
        float[] attack = new float[9];
        attack[attackType] = 101f;
        EnemyBars(g).AttackThis(attack);
        // One line lets the bars react before they are read.
        Play(g, "");
        return EnemyBars(g);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(5)]
    public void FireIceAndPoisonTurnOnPastTheirMaximumAndOffAtZero(int attackType)
    {
        GameScene g = Scene();
        AllHealthbarsScript bars = HitEnemyPastAMaximum(g, attackType);
        bool[] active() => new[] { bars.IsFireActive, bars.IsIceActive, bars.IsPoisonActive };
        // Exactly one of the three effects must be on for each of types 1, 2 and 5.
        Assert.Single(active(), true);
        // Zeroing all six buildup levels and playing a line must turn the effect off again.
        bars.SetAllCurrentBuildupLevelsAsFloatArray(new float[6]);
        Play(g, "");
        Assert.DoesNotContain(true, active());
    }

    /// <summary>
    /// Types 3, 6 and 7 burst instead of staying active, leaving Enemy0 at 50, 66.67 or 1 health.
    /// All six buildups must be zero right after.
    /// </summary>
    [Theory]
    [InlineData(3, 50f)]
    [InlineData(6, 66.67f)]
    [InlineData(7, 1f)]
    public void LightningBleedAndCurseBurstIntoHealthAndReset(int attackType, float healthLeft)
    {
        GameScene g = Scene();
        AllHealthbarsScript bars = HitEnemyPastAMaximum(g, attackType);
        Assert.Equal(healthLeft, Stats(g.Enemies[0]).CurrentHealth, 0.01f);
        Assert.Equal(new float[6], bars.GetAllCurrentBuildupLevelsAsFloatArray());
    }

    /// <summary>
    /// With 30 stamina a cost of 20 is allowed and leaves 10. With 10 it is refused and nothing is
    /// taken. With anyway set it is still reported as refused, but the 20 is taken, leaving -10.
    /// </summary>
    [Theory]
    [InlineData(30f, false, true, 10f)]
    [InlineData(10f, false, false, 10f)]
    [InlineData(10f, true, false, -10f)]
    public void TryAndDamageStaminaAllowsOnlyWithEnoughStamina(float stamina, bool anyway, bool allowed, float left)
    {
        GameScene g = Scene();
        Stats(g.Enemies[0]).CurrentStamina = stamina;
        Assert.Equal(allowed, EnemyBars(g).TryAndDamageStamina(20f, anyway));
        Assert.Equal(left, Stats(g.Enemies[0]).CurrentStamina);
    }

    [Fact]
    public void AButtonFiresOncePerPress()
    {
        var button = new ButtonInputClass();
        // The sequence true, true, false, true fires on the first press, stays quiet while held
        // and after release, and fires again on the next press.
        Assert.Equal(new[] { true, false, false, true }, new[] { true, true, false, true }.Select(button.UpdateGetWhenPressed));
    }

    [Fact]
    public void TheInventorySelectionWrapsBothWaysAndAnUnknownNameChangesNothing()
    {
        // The start, left and empty lines leave Portal Of Multiplayer selected; right must then
        // move to Flask Of Health.
        GameScene g = Scene("start", "left", "");
        InventoryScript inventory = g.Inventory.GetComponent<InventoryScript>();
        Assert.Equal("Portal Of Multiplayer", inventory.CurrentlySelectedInventoryMaterial.MaterialName);
        Play(g, "right", "");
        Assert.Equal("Flask Of Health", inventory.CurrentlySelectedInventoryMaterial.MaterialName);
        // An unknown name only prints a message: every count stays 3, 2, 1, 1, 1.
        Assert.Contains("The inventory has no item named Flask Of Stamina", Printed(() => inventory.ChangeCountItemOfType(1, "Flask Of Stamina")));
        Assert.Equal(new[] { 3, 2, 1, 1, 1 }, inventory.AllInventoryMaterials.Select(m => m.MaterialCount));
    }

    static gamemanager Manager(GameScene g, params bool[] activated)
    {
        // Sets the first shrines in order, one per flag; shrines without a flag keep their state.
        for (int i = 0; i < activated.Length; i++) g.Shrines[i].GetComponent<ShrineScript>().IsActivated = activated[i];
        return g.GameManager.GetComponent<gamemanager>();
    }

    /// <summary>
    /// Shrine numbers start at 1, so number 1 is Shrines[0]. The rows go like this: with both
    /// activated, next from 2 wraps to 1, and previous from 1 wraps to 2. With only the first
    /// activated, next from 1 stays at 1. With neither activated, the selection stays at 2 and no
    /// shrine is marked.
    /// </summary>
    [Theory]
    [InlineData(true, true, true, 2, 1)]
    [InlineData(true, true, false, 1, 2)]
    [InlineData(true, false, true, 1, 1)]
    [InlineData(false, false, true, 2, 2)]
    public void TheMapSelectionWrapsAmongActivatedShrinesOnly(bool first, bool second, bool next, int from, int expected)
    {
        GameScene g = Scene("");
        gamemanager manager = Manager(g, first, second);
        manager.ShrineCurrentSelection = from;
        manager.SelectNextShrine(next);
        Assert.Equal(expected, manager.ShrineCurrentSelection);
        Assert.Equal(first || second ? new[] { expected == 1, expected == 2 } : new[] { false, false },
            g.Shrines.Select(s => s.GetComponent<ShrineScript>().IsSelectedOnMap));
    }

    [Fact]
    public void TeleportingToAShrineNotActivatedIsRefused()
    {
        GameScene g = Scene("");
        // Shrine 2 is not activated, so the call prints a refusal and the character stays at the
        // origin.
        Assert.Contains("No activated shrine with the number 2", Printed(() => Manager(g, true, false).TeleportPlayerToShrine(2)));
        AssertNear(Vector3.zero, g.CharacterContainer.transform.position);
    }

    /// <summary>
    /// An attack at exactly 3 units is valid, 3.01 is not, and a null target is never valid.
    /// </summary>
    [Theory]
    [InlineData(3f, true)]
    [InlineData(3.01f, false)]
    public void AnAttackReachesThreeUnitsAndNoFurther(float distance, bool valid)
    {
        GameScene g = Scene("");
        g.Enemies[0].transform.position = new Vector3(0, 0, distance);
        Assert.Equal(valid, g.GameManager.GetComponent<gamemanager>().FindOutIfAValidAttack(g.Enemies[0], g.Player, 3f));
        Assert.False(g.GameManager.GetComponent<gamemanager>().FindOutIfAValidAttack(null, g.Player, 3f));
    }

    /// <summary>
    /// The floor item limit is strict: 1.9 units is in reach, 2 is not.
    /// </summary>
    [Theory]
    [InlineData(1.9f, true)]
    [InlineData(2f, false)]
    public void AFloorItemIsInReachWithinTwoUnits(float distance, bool inRange)
    {
        GameScene g = Scene("start", "north", "start");
        GameObject item = Tagged("Interactable").Single();
        item.transform.position = new Vector3(distance, 0, 0);
        // Cleared first so the next line has to set it afresh from the new distance.
        g.ThePlayer.TheLatestInteractable = null;
        Play(g, "");
        Assert.Equal(inRange, item.GetComponent<InteractableScript>().IsPlayerInRange);
        Assert.Equal(inRange, g.ThePlayer.TheLatestInteractable == item);
    }

    [Fact]
    public void DyingAgainLosesTheXPNotRecovered()
    {
        GameScene g = Scene(RestAtShrine1AndWalkBack);
        g.PlayerStats.CurrentHealth = 0f;
        Play(g, "");
        // A second death before walking back leaves the single container at 0. The 120 from the
        // first death is lost, not added to.
        g.PlayerStats.CurrentHealth = 0f;
        Play(g, "");
        Assert.Equal(0, Tagged("XPContainer").Single().GetComponent<XPContainerScript>().XPContainerValue);
    }

    [Fact]
    public void NullArraysArriveAsNull()
    {
        // A default PlayerData has null arrays, and a null enemy array is written after it.
        // Reading must return null for each, in the order they were written.
        var writer = new NetworkWriter();
        GeneratedNetworkCode._WritePlayerData_AMultiplayerObjectScript(writer, new AMultiplayerObjectScript.PlayerData());
        GeneratedNetworkCode._WriteArrayEnemyData_None(writer, null);
        var reader = new NetworkReader(writer.ToArray());
        AMultiplayerObjectScript.PlayerData p = GeneratedNetworkCode._ReadPlayerData_AMultiplayerObjectScript(reader);
        Assert.Null(p.AllFloorInteractablesData);
        Assert.Null(p.AllPlayerHealthbarsData.AllBaseStatsArray);
        Assert.Null(GeneratedNetworkCode._ReadArrayEnemyData_None(reader));
    }

    [Fact]
    public void AnArrayLengthPastTheDataIsRefused()
    {
        var writer = new NetworkWriter();
        GeneratedNetworkCode._WriteArraySingle_None(writer, new[] { 1f, 2f, 3f });
        byte[] bytes = writer.ToArray();
        // The array's length prefix begins the bytes. The first byte is overwritten with a larger
        // value, which claims more elements than follow, so the read must throw instead of running
        // past the data.
        bytes[0] = 2 * 20;
        Assert.Throws<System.IO.EndOfStreamException>(() => GeneratedNetworkCode._ReadArraySingle_None(new NetworkReader(bytes)));
    }

    [Theory]
    [InlineData("on", 2f)]
    [InlineData("off", 6f)]
    public void LockOnTurnsTowardsAnotherPlayersGhostOnlyInPvP(string remotePvP, float targetZ)
    {
        GameScene g = Scene(PvPHostAndJoin);
        // The remote player at (0, 0, 2) is a lock-on target only in PvP mode. With PvP off, the
        // rig must turn toward a target at z 6 instead.
        Play(g, "remote pos=0,0,2 pvp=" + remotePvP, "", "60*ls=1,0", "r3");
        AssertNear((new Vector3(0, 0, targetZ) - g.Player.transform.position).normalized, g.CameraRig.transform.forward);
    }
}
