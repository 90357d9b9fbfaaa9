/*
 * Tracks six buildup meters (fire, ice, lightning, poison, bleed, curse) for a character whose
 * health, stamina, mana, defences and damage stats live in a StatsDataScript on another object.
 * Incoming attacks enter through AttackThis: physical, magic and holy go straight to DamageHealth,
 * while the other six values only raise the buildup fields. Each Update first syncs the status
 * icons to the active flags, then copies all values into HealthbarScript bars, then recomputes
 * buildup maxima from defences, and last runs a tick. The tick regenerates stamina, clamps values,
 * applies damage over time, decays buildups and fires effects once a meter passes its maximum. The
 * array getters and setters rely on fixed index orders that callers must match.
 */
using UnityEngine;

public class AllHealthbarsScript : MonoBehaviour
{

    /// <summary>
    /// Must carry a StatsDataScript, because nearly every method fetches it with GetComponent on
    /// each access and reads or writes its fields directly.
    /// </summary>
    public GameObject StatsDataObject;

    /// <summary>
    /// Each bar object needs a HealthbarScript; its current and maximum values are overwritten
    /// every frame.
    /// </summary>
    public GameObject FireBuildupHealthbar;
    public GameObject IceBuildupHealthbar;
    public GameObject LightningBuildupHealthbar;
    public GameObject PoisonBuildupHealthbar;
    public GameObject BleedBuildupHealthbar;
    public GameObject CurseBuildupHealthbar;
    public GameObject HealthBar;
    public GameObject StaminaBar;
    public GameObject ManaBar;
    /// <summary>
    /// Only fire, ice and poison have icons, matching the three effects that keep an active flag;
    /// lightning, bleed and curse act once and reset.
    /// </summary>
    public GameObject FireEffectIcon;
    public GameObject IceEffectIcon;
    public GameObject PoisonEffectIcon;
    [Header("BuildupLevels")]
    public float CurrentFireBuildup;
    public float MaxFireBuildup;
    public bool IsFireActive;
    public float CurrentIceBuildup;
    public float MaxIceBuildup;
    public bool IsIceActive;
    public float CurrentLightningBuildup;
    public float MaxLightningBuildup;
    public float CurrentPoisonBuildup;
    public float MaxPoisonBuildup;
    public bool IsPoisonActive;
    public float CurrentBleedBuildup;
    public float MaxBleedBuildup;
    public float CurrentCurseBuildup;
    public float MaxCurseBuildup;

    private void CalculateMaximumBuildupLevels()
    {

        // Threshold is 100 plus the matching defence, e.g. FireDefence 25 gives 125, and fire only
        // triggers once buildup exceeds 125.
        MaxFireBuildup= 100 + StatsDataObject.GetComponent<StatsDataScript>().FireDefence;
        MaxIceBuildup = 100 + StatsDataObject.GetComponent<StatsDataScript>().IceDefence;
        MaxLightningBuildup = 100 + StatsDataObject.GetComponent<StatsDataScript>().LightningDefence;
        MaxPoisonBuildup = 100 + StatsDataObject.GetComponent<StatsDataScript>().PoisonDefence;
        MaxBleedBuildup = 100 + StatsDataObject.GetComponent<StatsDataScript>().BleedDefence;
        MaxCurseBuildup = 100 + StatsDataObject.GetComponent<StatsDataScript>().CurseDefence;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }


    /// <summary>
    /// Called before this frame's maxima are recomputed and before the tick runs, so the bars show
    /// the previous frame's maxima and any buildup added by attacks since the last tick, not yet
    /// clamped.
    /// </summary>
    private void SetHealthbarValues()
    {
        FireBuildupHealthbar.GetComponent<HealthbarScript>().CurrentHealthValue = CurrentFireBuildup;
        FireBuildupHealthbar.GetComponent<HealthbarScript>().MaxHealthValue = MaxFireBuildup;

        IceBuildupHealthbar.GetComponent<HealthbarScript>().CurrentHealthValue = CurrentIceBuildup;
        IceBuildupHealthbar.GetComponent<HealthbarScript>().MaxHealthValue = MaxIceBuildup;

        LightningBuildupHealthbar.GetComponent<HealthbarScript>().CurrentHealthValue = CurrentLightningBuildup;
        LightningBuildupHealthbar.GetComponent<HealthbarScript>().MaxHealthValue = MaxLightningBuildup;

        PoisonBuildupHealthbar.GetComponent<HealthbarScript>().CurrentHealthValue = CurrentPoisonBuildup;
        PoisonBuildupHealthbar.GetComponent<HealthbarScript>().MaxHealthValue = MaxPoisonBuildup;

        BleedBuildupHealthbar.GetComponent<HealthbarScript>().CurrentHealthValue = CurrentBleedBuildup;
        BleedBuildupHealthbar.GetComponent<HealthbarScript>().MaxHealthValue = MaxBleedBuildup;

        CurseBuildupHealthbar.GetComponent<HealthbarScript>().CurrentHealthValue = CurrentCurseBuildup;
        CurseBuildupHealthbar.GetComponent<HealthbarScript>().MaxHealthValue = MaxCurseBuildup;

        // Health, stamina and mana are read from the stats object each time rather than kept here,
        // so changes made elsewhere appear on the bars the same frame.
        HealthBar.GetComponent<HealthbarScript>().CurrentHealthValue = StatsDataObject.GetComponent<StatsDataScript>().CurrentHealth;
        HealthBar.GetComponent<HealthbarScript>().MaxHealthValue = StatsDataObject.GetComponent<StatsDataScript>().MaxHealth;

        StaminaBar.GetComponent<HealthbarScript>().CurrentHealthValue = StatsDataObject.GetComponent<StatsDataScript>().CurrentStamina;
        StaminaBar.GetComponent<HealthbarScript>().MaxHealthValue = StatsDataObject.GetComponent<StatsDataScript>().MaxStamina;

        ManaBar.GetComponent<HealthbarScript>().CurrentHealthValue = StatsDataObject.GetComponent<StatsDataScript>().CurrentMana;
        ManaBar.GetComponent<HealthbarScript>().MaxHealthValue = StatsDataObject.GetComponent<StatsDataScript>().MaxMana;

    }


    //Attack Types = Physical, Fire, Ice, Lightning, Magic, Poison, Bleed, Curse, Holy

    private void AttackFunction(float physical, float fire, float ice, float lightning, float magic, float poison, float bleed, float curse, float holy)
    {
        // Physical, magic and holy each go through their own DamageHealth call, while elemental
        // values only accumulate; any resulting effect fires in the next tick, not here.
        StatsDataObject.GetComponent<StatsDataScript>().DamageHealth(physical);
        CurrentFireBuildup += fire;
        CurrentIceBuildup += ice;
        CurrentLightningBuildup += lightning;
        StatsDataObject.GetComponent<StatsDataScript>().DamageHealth(magic);
        CurrentPoisonBuildup += poison;
        CurrentBleedBuildup += bleed;
        CurrentCurseBuildup += curse;
        StatsDataObject.GetComponent<StatsDataScript>().DamageHealth(holy);
    }




    public void AttackThis(float physical, float fire, float ice, float lightning, float magic, float poison, float bleed, float curse, float holy)
    {
        AttackFunction(physical, fire, ice, lightning, magic, poison, bleed, curse, holy);
    }

    /// <summary>
    /// Expects the order Physical, Fire, Ice, Lightning, Magic, Poison, Bleed, Curse, Holy, the
    /// same order GetAllAttackTypesAsFloatArray returns, so one character's output can be passed
    /// straight to another; at least nine elements are needed and extras are ignored.
    /// </summary>
    public void AttackThis(float[] AllAttackTypes)
    {
        AttackFunction(AllAttackTypes[0], AllAttackTypes[1], AllAttackTypes[2], AllAttackTypes[3], AllAttackTypes[4], AllAttackTypes[5], AllAttackTypes[6], AllAttackTypes[7], AllAttackTypes[8]);
    }


    public  float[] GetAllCurrentBuildupLevelsAsFloatArray()
    {
        // Order is Fire, Ice, Lightning, Poison, Bleed, Curse, which differs from the attack array
        // order but matches SetAllCurrentBuildupLevelsAsFloatArray.
        return new float[]{ CurrentFireBuildup, CurrentIceBuildup, CurrentLightningBuildup, CurrentPoisonBuildup, CurrentBleedBuildup, CurrentCurseBuildup };
    }

    /// <summary>
    /// A null array leaves the buildups untouched; otherwise at least six entries are read. Active
    /// flags are not restored here, but a restored value above its maximum triggers again on the
    /// next tick.
    /// </summary>
    public void SetAllCurrentBuildupLevelsAsFloatArray(float[] AllBuildupLevels)
    {
        if (AllBuildupLevels != null)
        {
            CurrentFireBuildup = AllBuildupLevels[0];
            CurrentIceBuildup = AllBuildupLevels[1];
            CurrentLightningBuildup = AllBuildupLevels[2];
            CurrentPoisonBuildup = AllBuildupLevels[3];
            CurrentBleedBuildup = AllBuildupLevels[4];
            CurrentCurseBuildup = AllBuildupLevels[5];
        }
    }


    public float[] GetAllAttackTypesAsFloatArray()
    {
        // Reads the nine damage stats in attack order, so the result fits AttackThis(float[])
        // directly.
        return new float[] {StatsDataObject.GetComponent<StatsDataScript>().PhysicalDamage, StatsDataObject.GetComponent<StatsDataScript>().FireDamage, StatsDataObject.GetComponent<StatsDataScript>().IceDamage, StatsDataObject.GetComponent<StatsDataScript>().LightningDamage, StatsDataObject.GetComponent<StatsDataScript>().MagicDamage, StatsDataObject.GetComponent<StatsDataScript>().PoisonDamage, StatsDataObject.GetComponent<StatsDataScript>().BleedDamage, StatsDataObject.GetComponent<StatsDataScript>().CurseDamage, StatsDataObject.GetComponent<StatsDataScript>().HolyDamage};
    }



    public int[] GetAllBaseStatsAsIntArray()
    {
        // Order is Vigor, Strength, Elemental, Intelligence, Cunning, Mystical, matching
        // SetAllBaseStatsAsIntArray.
        return new int[] { StatsDataObject.GetComponent<StatsDataScript>().Vigor, StatsDataObject.GetComponent<StatsDataScript>().Strength, StatsDataObject.GetComponent<StatsDataScript>().Elemental, StatsDataObject.GetComponent<StatsDataScript>().Intelligence, StatsDataObject.GetComponent<StatsDataScript>().Cunning, StatsDataObject.GetComponent<StatsDataScript>().Mystical};
    }


    /// <summary>
    /// Null input is ignored; otherwise the six values are written straight into the stats object
    /// in the getter's order.
    /// </summary>
    public void SetAllBaseStatsAsIntArray(int[] AllBaseStats)
    {
        if (AllBaseStats != null)
        {
            StatsDataObject.GetComponent<StatsDataScript>().Vigor = AllBaseStats[0];
            StatsDataObject.GetComponent<StatsDataScript>().Strength = AllBaseStats[1];
            StatsDataObject.GetComponent<StatsDataScript>().Elemental = AllBaseStats[2];
            StatsDataObject.GetComponent<StatsDataScript>().Intelligence = AllBaseStats[3];
            StatsDataObject.GetComponent<StatsDataScript>().Cunning = AllBaseStats[4];
            StatsDataObject.GetComponent<StatsDataScript>().Mystical = AllBaseStats[5];
        }
    }


    /// <summary>
    /// Fully replenishes health, stamina and mana, removes all status effects
    /// </summary>
    public void FullyReplenishHealthAndRemoveStatusEffects()
    {
        
        // Active flags are not cleared here, but the next tick sees zero buildup, clears the fire,
        // ice and poison flags before damage over time runs, and so no further damage is taken.
        CurrentFireBuildup = 0;
        CurrentIceBuildup = 0;
        CurrentLightningBuildup = 0;
        CurrentPoisonBuildup = 0;
        CurrentBleedBuildup = 0;
        CurrentCurseBuildup = 0;
        StatsDataObject.GetComponent<StatsDataScript>().CurrentHealth = StatsDataObject.GetComponent<StatsDataScript>().MaxHealth;
        StatsDataObject.GetComponent<StatsDataScript>().CurrentStamina = StatsDataObject.GetComponent<StatsDataScript>().MaxStamina;
        StatsDataObject.GetComponent<StatsDataScript>().CurrentMana = StatsDataObject.GetComponent<StatsDataScript>().MaxMana;
    }






    /// <summary>
    /// Succeeds only when stamina is strictly greater than the cost, so 15 stamina against a cost
    /// of 15 fails. With the flag false, stamina is spent only on success. With the flag true, it
    /// is spent exactly once either way, because the inner deduction is skipped and the outer one
    /// runs. For example, 10 stamina and a cost of 15 leaves -5 and returns false, and the next
    /// tick adds regen and then clamps to at least 0.
    /// </summary>
    public bool TryAndDamageStamina(float val, bool DoGetRidOfStaminaAnywayEvenIfNotEnoughForAction)
    {
        bool IsAllowedToDoAction = false;
        if (StatsDataObject.GetComponent<StatsDataScript>().CurrentStamina > val)
        {
            if (!DoGetRidOfStaminaAnywayEvenIfNotEnoughForAction)
            {
                StatsDataObject.GetComponent<StatsDataScript>().CurrentStamina = StatsDataObject.GetComponent<StatsDataScript>().CurrentStamina - val;
            }
            IsAllowedToDoAction=true;
        }

        if (DoGetRidOfStaminaAnywayEvenIfNotEnoughForAction)
        {
            StatsDataObject.GetComponent<StatsDataScript>().CurrentStamina = StatsDataObject.GetComponent<StatsDataScript>().CurrentStamina - val;
        }
        return IsAllowedToDoAction;
    }




    /// <summary>
    /// Prevents health from going below zero or above the maximum number.
    /// </summary>
    private void CheckBuildupHealthbarBoundaries()
    {




        // Regenerates 20 stamina per second; at 60 frames per second deltaTime is about 0.0167,
        // adding roughly 0.33 per frame before the clamp to the maximum.
        StatsDataObject.GetComponent<StatsDataScript>().CurrentStamina = StatsDataObject.GetComponent<StatsDataScript>().CurrentStamina+ (Time.deltaTime*20f);
        if (StatsDataObject.GetComponent<StatsDataScript>().CurrentStamina >= StatsDataObject.GetComponent<StatsDataScript>().MaxStamina)
        {
            StatsDataObject.GetComponent<StatsDataScript>().CurrentStamina = StatsDataObject.GetComponent<StatsDataScript>().MaxStamina;
        }
        if (StatsDataObject.GetComponent<StatsDataScript>().CurrentStamina < 0)
        {
            StatsDataObject.GetComponent<StatsDataScript>().CurrentStamina = 0;
        }

        // Health is clamped here, before the damage over time and burst damage later in this
        // method, so those can leave health below zero until the next frame's clamp.
        if (StatsDataObject.GetComponent<StatsDataScript>().CurrentHealth >= StatsDataObject.GetComponent<StatsDataScript>().MaxHealth)
        {
            StatsDataObject.GetComponent<StatsDataScript>().CurrentHealth = StatsDataObject.GetComponent<StatsDataScript>().MaxHealth;
        }

        if (StatsDataObject.GetComponent<StatsDataScript>().CurrentHealth < 0)
        {
            StatsDataObject.GetComponent<StatsDataScript>().CurrentHealth = 0;
        }
        // Reaching zero is also what ends fire, ice and poison effects, so an effect lasts until
        // its buildup decays away.
        if (CurrentFireBuildup <= 0)
        {
            CurrentFireBuildup = 0;
            IsFireActive = false;
        }
        if (CurrentIceBuildup <= 0)
        {
            CurrentIceBuildup = 0;
            IsIceActive = false;
        }

        if (CurrentLightningBuildup <= 0)
        {
            CurrentLightningBuildup = 0;
        }
        if (CurrentPoisonBuildup <= 0)
        {
            CurrentPoisonBuildup = 0;
            IsPoisonActive = false;
        }
        if (CurrentBleedBuildup <= 0)
        {
            CurrentBleedBuildup = 0;
        }
        if (CurrentCurseBuildup <= 0)
        {
            CurrentCurseBuildup = 0;
        }








        // Each active effect deals deltaTime per frame, about 1 health per second, so fire, ice
        // and poison together drain about 3 per second.
        if (IsFireActive)
        {
            StatsDataObject.GetComponent<StatsDataScript>().DamageHealth(Time.deltaTime);
        }
        if (IsIceActive)
        {
            StatsDataObject.GetComponent<StatsDataScript>().DamageHealth(Time.deltaTime);
        }
        if (IsPoisonActive)
        {
            StatsDataObject.GetComponent<StatsDataScript>().DamageHealth(Time.deltaTime);
        }












        // Decay of one unit per second runs after the zero clamp, so a value can dip slightly
        // below zero until the next frame clamps it.
        if (CurrentFireBuildup > 0)
        {
            CurrentFireBuildup -= Time.deltaTime;
        }
        if (CurrentIceBuildup > 0)
        {
            CurrentIceBuildup -= Time.deltaTime;
        }
        if (CurrentLightningBuildup > 0)
        {
            CurrentLightningBuildup -= Time.deltaTime;
        }
        if (CurrentPoisonBuildup > 0)
        {
            CurrentPoisonBuildup -= Time.deltaTime;
        }
        if (CurrentBleedBuildup > 0)
        {
            CurrentBleedBuildup -= Time.deltaTime;
        }
        if (CurrentCurseBuildup > 0)
        {
            CurrentCurseBuildup -= Time.deltaTime;
        }

        // Triggers only when buildup strictly exceeds the maximum. The meter is reset to a flat
        // 100, which with a non-negative defence sits at or below the threshold, so it does not
        // retrigger at once. Decaying from 100 at one unit per second keeps the effect active for
        // roughly 100 seconds.
        if (CurrentFireBuildup > MaxFireBuildup)
        {
            IsFireActive = true;
            CurrentFireBuildup = 100;
        }
        if (CurrentIceBuildup > MaxIceBuildup)
        {
            IsIceActive = true;
            CurrentIceBuildup = 100;
        }
        if (CurrentLightningBuildup > MaxLightningBuildup)
        {
            // A one-off burst of half the maximum health, after which the meter restarts from zero
            // instead of staying active.
            StatsDataObject.GetComponent<StatsDataScript>().DamageHealth(StatsDataObject.GetComponent<StatsDataScript>().MaxHealth/2);
            CurrentLightningBuildup = 0;
        }
        if (CurrentPoisonBuildup > MaxPoisonBuildup)
        {
            IsPoisonActive = true;
            CurrentPoisonBuildup = 100;
        }
        if (CurrentBleedBuildup > MaxBleedBuildup)
        {
            // Bleed deals a third of maximum health once, e.g. 90 for a maximum of 300, then
            // resets.
            StatsDataObject.GetComponent<StatsDataScript>().DamageHealth(StatsDataObject.GetComponent<StatsDataScript>().MaxHealth/ 3);
            CurrentBleedBuildup = 0;
        }
        if (CurrentCurseBuildup > MaxCurseBuildup)
        {
            // Curse deals maximum health minus one, e.g. 199 of 200, then resets to zero.
            StatsDataObject.GetComponent<StatsDataScript>().DamageHealth(StatsDataObject.GetComponent<StatsDataScript>().MaxHealth-1);
            CurrentCurseBuildup = 0;
        }
    }
    // Update is called once per frame
    void Update()
    {

        // The icons reflect flags set by the previous frame's tick, because the tick runs last in
        // Update. Each SetActive call is guarded by activeSelf so the state is changed only when
        // it differs.
        if (IsFireActive)
        {
            if (!FireEffectIcon.activeSelf)
            {
                FireEffectIcon.SetActive(true);
            }
        }
        else
        {
            if (FireEffectIcon.activeSelf)
            {
                FireEffectIcon.SetActive(false);
            }
        }
        if (IsIceActive)
        {
            if (!IceEffectIcon.activeSelf)
            {
                IceEffectIcon.SetActive(true);
            }
        }
        else
        {
            if (IceEffectIcon.activeSelf)
            {
                IceEffectIcon.SetActive(false);
            }
        }
        if (IsPoisonActive)
        {
            if (!PoisonEffectIcon.activeSelf)
            {
                PoisonEffectIcon.SetActive(true);
            }
        }
        else
        {
            if (PoisonEffectIcon.activeSelf)
            {
                PoisonEffectIcon.SetActive(false);
            }
        }

        // Order matters: the bars are fed before the maxima are refreshed and before the tick, and
        // CalculateMaximumBuildupLevels must precede CheckBuildupHealthbarBoundaries so triggers
        // compare against the current defences.
        SetHealthbarValues();
        CalculateMaximumBuildupLevels();
        CheckBuildupHealthbarBoundaries();
    }
}
