/*
 * Turns a weapon's stat requirements and base damages into per-type damage figures and readable
 * summary text, and holds one character's combat stats on a Unity component. EquipmentStats is
 * filled through its constructor or SetEquipmentStats. CalculateEquipmentStats then compares the
 * holder's six general stats with the requirements, fills a nine-slot damage array and rebuilds
 * both summary strings. StatsDataScript feeds its own general stats into that calculation and
 * copies the results into its attack fields. Each frame it can also derive max health, stamina,
 * mana and defences from the same general stats. The string getters return placeholder text until
 * a calculation has run.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// Plain data holder for one piece of equipment. The requirement fields are checked against the
/// holder's stats, and the base damage fields are the starting point for nine damage types in the
/// fixed order physical, fire, ice, lightning, magic, poison, bleed, curse, holy.
/// </summary>
public class EquipmentStats{
    //weapon name
    //vigour, str......... IntReq, CunReq, MystReq, Phys......... Curse, Holy
    public string EquipmentName;

    public int VigorRequirement;
    public int StrengthRequirement;
	public int ElementalRequirement;
	public int IntelligenceRequirement;
	public int CunningRequirement;
	public int MysticalRequirement;
	
	public float EquipmentBasePhysicalDamage;
	public float EquipmentBaseFireDamage;
	public float EquipmentBaseIceDamage;
	public float EquipmentBaseLightningDamage;
	public float EquipmentBaseMagicDamage;
	public float EquipmentBasePoisonDamage;
	public float EquipmentBaseBleedDamage;
	public float EquipmentBaseCurseDamage;
	public float EquipmentBaseHolyDamage;

    /// <summary>
    /// Surplus of the holder's stat over the requirement, written only by CalculateEquipmentStats.
    /// A negative value is a shortfall, e.g. Strength 5 against a requirement of 8 gives -3.
    /// </summary>
    private int NetVigor=-100000;
    private int NetStrength=-100000;
    private int NetElemental=-100000;
    
    private int NetIntelligence=-100000;
    private int NetCunning=-100000;
    private int NetMystical=-100000;

	/// <summary>
	/// Results in slot order physical, fire, ice, lightning, magic, poison, bleed, curse, holy.
	/// CalculateEquipmentStats returns this same array object, so a caller holding it sees it
	/// change on the next calculation.
	/// </summary>
	private float[] AllCalculatedDamage=new float[9];

    /// <summary>
    /// Placeholder texts returned by the getters until CalculateEquipmentStats rebuilds them.
    /// </summary>
    private string StatsInfoString="nothing";
    private string StatsRequirementsString="notyet";

	// Default constructor
	public EquipmentStats(){}

    /// <summary>
    /// Makes the same assignments as SetEquipmentStats. Neither method runs the calculation, so the
    /// strings and damage array keep their old contents until CalculateEquipmentStats is called.
    /// </summary>
    public EquipmentStats(int VReq, int StrReq, int EleReq, int IntReq, int CunReq, int MystReq,
	 float BasePhys, float BaseFire, float BaseIce, float BaseLightning, float BaseMagic,
	 float BasePoison, float BaseBleed, float BaseCurse, float BaseHoly, string EName){
        EquipmentName=EName;

		VigorRequirement=VReq;
		StrengthRequirement=StrReq;
		ElementalRequirement=EleReq;
		IntelligenceRequirement=IntReq;
		CunningRequirement=CunReq;
		MysticalRequirement=MystReq;
		
		EquipmentBasePhysicalDamage=BasePhys;
		EquipmentBaseFireDamage=BaseFire;
		EquipmentBaseIceDamage=BaseIce;
		EquipmentBaseLightningDamage=BaseLightning;
		EquipmentBaseMagicDamage=BaseMagic;
		EquipmentBasePoisonDamage=BasePoison;
		EquipmentBaseBleedDamage=BaseBleed;
		EquipmentBaseCurseDamage=BaseCurse;
		EquipmentBaseHolyDamage=BaseHoly;
    }

	// sets all the input parameters (required for in-game updating when player has found and equiped weapon options other than starting weapon)
	public void SetEquipmentStats(int VReq, int StrReq, int EleReq, int IntReq, int CunReq, int MystReq,
	 float BasePhys, float BaseFire, float BaseIce, float BaseLightning, float BaseMagic,
	 float BasePoison, float BaseBleed, float BaseCurse, float BaseHoly, string EName){
        EquipmentName=EName;

		VigorRequirement=VReq;
		StrengthRequirement=StrReq;
		ElementalRequirement=EleReq;
		IntelligenceRequirement=IntReq;
		CunningRequirement=CunReq;
		MysticalRequirement=MystReq;
		
		EquipmentBasePhysicalDamage=BasePhys;
		EquipmentBaseFireDamage=BaseFire;
		EquipmentBaseIceDamage=BaseIce;
		EquipmentBaseLightningDamage=BaseLightning;
		EquipmentBaseMagicDamage=BaseMagic;
		EquipmentBasePoisonDamage=BasePoison;
		EquipmentBaseBleedDamage=BaseBleed;
		EquipmentBaseCurseDamage=BaseCurse;
		EquipmentBaseHolyDamage=BaseHoly;
    }

    public string GetRequirementsString(){
        return StatsRequirementsString;
    }

	public string GetInfoString(){
        return StatsInfoString;
    }

	/// <summary>
	/// Builds both display strings from the current requirements, surpluses and damage array, so it
	/// has to run after the array is updated. CalculateEquipmentStats calls it last for that
	/// reason.
	/// </summary>
	private void SetInfoString(){
        // Each requirement line shows the requirement, then the surplus. For example, a
        // requirement of 8 with holder Strength 11 reads "Strength: 8 + 3", and a shortfall reads
        // "+ -3".
        string VigorAddSltStr="Vigor: "+VigorRequirement.ToString()+" + "+(NetVigor).ToString();
        string StrengthAddSltStr="Strength: "+StrengthRequirement.ToString()+" + "+(NetStrength).ToString();
        string ElementalAddSltStr="Elemental: "+ElementalRequirement.ToString()+" + "+(NetElemental).ToString();
        
        string IntelligenceAddSltStr="Intelligence: "+IntelligenceRequirement.ToString()+" + "+(NetIntelligence).ToString();
        string CunningAddSltStr="Cunning: "+CunningRequirement.ToString()+" + "+(NetCunning).ToString();
        string MysticalAddSltStr="Mystical: "+MysticalRequirement.ToString()+" + "+(NetMystical).ToString();

        StatsRequirementsString=EquipmentName
                                 +" Requirements\n"
                                 +VigorAddSltStr+"\n"
                                 +StrengthAddSltStr+"\n"
                                 +ElementalAddSltStr+"\n"
                                 +IntelligenceAddSltStr+"\n"
                                 +CunningAddSltStr+"\n"
                                 +MysticalAddSltStr;
                                 
		// The second number simplifies to calculated damage minus base damage, which is the bonus
		// from stats. Base 10 with a calculated 20 shows "10 + 10"; a slot that was zeroed shows
		// "10 + -10".
		string PhysDmgAddSltStr="PhysicalDamage: "+EquipmentBasePhysicalDamage.ToString()+" + "+(
		-(EquipmentBasePhysicalDamage-AllCalculatedDamage[0])).ToString()+" ";
		string FireDmgAddSltStr="FireDamage: "+EquipmentBaseFireDamage.ToString()+" + "+(
		-(EquipmentBaseFireDamage-AllCalculatedDamage[1])).ToString()+" ";
		string IceDmgAddSltStr="IceDamage: "+EquipmentBaseIceDamage.ToString()+" + "+(
		-(EquipmentBaseIceDamage-AllCalculatedDamage[2])).ToString()+" ";
		string LightningDmgAddSltStr="LightningDamage: "+EquipmentBaseLightningDamage.ToString()+" + "+(
		-(EquipmentBaseLightningDamage-AllCalculatedDamage[3])).ToString()+" ";
		string MagicDmgAddSltStr="MagicDamage: "+EquipmentBaseMagicDamage.ToString()+" + "+(
		-(EquipmentBaseMagicDamage-AllCalculatedDamage[4])).ToString()+" ";
		string PoisonDmgAddSltStr="PoisonDamage: "+EquipmentBasePoisonDamage.ToString()+" + "+(
		-(EquipmentBasePoisonDamage-AllCalculatedDamage[5])).ToString()+" ";
		string BleedDmgAddSltStr="BleedDamage: "+EquipmentBaseBleedDamage.ToString()+" + "+(
		-(EquipmentBaseBleedDamage-AllCalculatedDamage[6])).ToString()+" ";
		string CurseDmgAddSltStr="CurseDamage: "+EquipmentBaseCurseDamage.ToString()+" + "+(
		-(EquipmentBaseCurseDamage-AllCalculatedDamage[7])).ToString()+" ";
		string HolyDmgAddSltStr="HolyDamage: "+EquipmentBaseHolyDamage.ToString()+" + "+(
		-(EquipmentBaseHolyDamage-AllCalculatedDamage[8])).ToString()+" ";


        StatsInfoString=EquipmentName
        + " Damage\n"
        +PhysDmgAddSltStr+"\n"
		+FireDmgAddSltStr+"\n"
		+IceDmgAddSltStr+"\n"
		+LightningDmgAddSltStr+"\n"
		+MagicDmgAddSltStr+"\n"
		+PoisonDmgAddSltStr+"\n"
		+BleedDmgAddSltStr+"\n"
		+CurseDmgAddSltStr+"\n"
		+HolyDmgAddSltStr;
        
    }

    /// <summary>
    /// Floors at zero: both zero and negative inputs return 0.
    /// </summary>
    private float MakeSureIsntNegative(float val){
        if(val<=0f){
            val=0f;
        }
        return val;
    }

    // this calculates the resulting damage from the base damages
	public float[] CalculateEquipmentStats(int Vig, int Str, int Ele, int Intelli, int Cun, int Myst){

        //for custom strings that give info about how much stats would be required
		NetVigor=Vig-VigorRequirement;
		NetStrength=Str-StrengthRequirement;
		NetElemental=Ele-ElementalRequirement;
		NetIntelligence=Intelli-IntelligenceRequirement;
		NetCunning=Cun-CunningRequirement;
		NetMystical=Myst-MysticalRequirement;

		// A type is only computed when the weapon has some of that damage and the surplus in its
		// governing stat is above -10, so the holder may be at most 9 points short; otherwise the
		// slot is forced to 0. Example: base 10, Strength 5, requirement 8 gives a surplus of -3,
		// so 10 + (-3 * 5) = -5, clamped to 0. Strength 12 gives 10 + 20 = 30.
		if(EquipmentBasePhysicalDamage>0f && NetStrength>-10){
			AllCalculatedDamage[0]=MakeSureIsntNegative(EquipmentBasePhysicalDamage+NetStrength*5f);
		}else{
			AllCalculatedDamage[0]=0f;
		}

		// Fire, ice and lightning all scale on Elemental, but lightning gains only 3 per point
		// instead of 5.
		if(EquipmentBaseFireDamage>0f && NetElemental>-10){
			AllCalculatedDamage[1]=MakeSureIsntNegative(EquipmentBaseFireDamage+NetElemental*5f);
		}else{
			AllCalculatedDamage[1]=0f;
		}
		if(EquipmentBaseIceDamage>0f && NetElemental>-10){
			AllCalculatedDamage[2]=MakeSureIsntNegative(EquipmentBaseIceDamage+NetElemental*5f);
		}else{
			AllCalculatedDamage[2]=0f;
		}
		if(EquipmentBaseLightningDamage>0f && NetElemental>-10){
			AllCalculatedDamage[3]=MakeSureIsntNegative(EquipmentBaseLightningDamage+NetElemental*3f);
		}else{
			AllCalculatedDamage[3]=0f;
		}
		if(EquipmentBaseMagicDamage>0f && NetIntelligence>-10){
			AllCalculatedDamage[4]=MakeSureIsntNegative(EquipmentBaseMagicDamage+NetIntelligence*5f);
		}else{
			AllCalculatedDamage[4]=0f;
		}
		// Poison uses the combined Cunning and Intelligence surplus for both the -10 gate and the
		// bonus, so a surplus in one can cover a shortfall in the other. Cunning -12 with
		// Intelligence +5 gives -7, which passes.
		if(EquipmentBasePoisonDamage>0f && NetCunning+NetIntelligence>-10){
			AllCalculatedDamage[5]=MakeSureIsntNegative(EquipmentBasePoisonDamage+(NetCunning+NetIntelligence)*2f);
		}else{
			AllCalculatedDamage[5]=0f;
		}
		if(EquipmentBaseBleedDamage>0f && NetCunning>-10){
			AllCalculatedDamage[6]=MakeSureIsntNegative(EquipmentBaseBleedDamage+NetCunning*4f);
		}else{
			AllCalculatedDamage[6]=0f;
		}
		// Curse and holy both scale on Mystical, at 3.5 and 3.9 per point.
		if(EquipmentBaseCurseDamage>0f && NetMystical>-10){
			AllCalculatedDamage[7]=MakeSureIsntNegative(EquipmentBaseCurseDamage+NetMystical*3.5f);
		}else{
			AllCalculatedDamage[7]=0f;
		}
		if(EquipmentBaseHolyDamage>0f && NetMystical>-10){
			AllCalculatedDamage[8]=MakeSureIsntNegative(EquipmentBaseHolyDamage+NetMystical*3.9f);
		}else{
			AllCalculatedDamage[8]=0f;
		}

        // Called only after every slot is written, so the info string reflects this calculation's
        // results.
        SetInfoString();

		return AllCalculatedDamage;
	}

}

/// <summary>
/// Unity component holding one character's attack, defence, resource and general stats. The Damage
/// methods are public entry points for other scripts, and Update applies the inspector toggles each
/// frame.
/// </summary>
public class StatsDataScript : MonoBehaviour{

    [Header("AttackStats")]
    public float PhysicalDamage;
    public float FireDamage;
    public float IceDamage;
    public float LightningDamage;
    public float MagicDamage;
    public float PoisonDamage;
    public float BleedDamage;
    public float CurseDamage;
    public float HolyDamage;
    
    [Header("DefensiveStats")]
    public float PhysicalDefence;
    public float FireDefence;
    public float IceDefence;
    public float LightningDefence;
    public float MagicDefence;
    public float PoisonDefence;
    public float CurseDefence;
    public float HolyDefence;
    public float BleedDefence;
    
    [Header("BaseStats")]
    // original values-- health--100, stamina--60, mana---3
    public float CurrentHealth;
    public float MaxHealth;

    public float CurrentStamina;
    public float MaxStamina;

    public float CurrentMana;
    public float MaxMana;

    [Header("GeneralStats")]
    // original general stats--- vigor--5, str--5
    public int Vigor;
    public int Strength;

    //elemental affinity-- fire, ice, lightning
    public int Elemental;

    //magic ability-- magic
    public int Intelligence;

    //poison, curse, bleed
    public int Cunning;

    public int Mystical;

    [Header("Experimental")]
    public bool DoAutoScalingOfStatsByGeneralStats=true;
    public bool DoTryExperimentalEquipmentTest=true;



    public bool DoSetDefaults;

    // testing EquipmentStats
    [Header("ExperimentEquipmentStats")]
    public int VReq;
    public int StrReq;
	public int EleReq;
	public int IntReq;
	public int CunReq;
	public int MystReq;
	public float BasePhys;
	public float BaseFire;
	public float BaseIce;
	public float BaseLightning;
	public float BaseMagic;
	public float BasePoison;
	public float BaseBleed;
	public float BaseCurse;
	public float BaseHoly;

    // testing UI text stuff 
    public TMP_Text StatsInfoTMPText;
	public TMP_Text StatsRequirementsTMPText;

    /// <summary>
    /// Created on first use and reused afterwards, so later frames only overwrite its fields.
    /// </summary>
    private EquipmentStats TestEq1;

    /// <summary>
    /// Lowers CurrentHealth by val and floors it at 0, e.g. 30 health hit for 45 ends at 0 rather
    /// than -15.
    /// </summary>
    public void DamageHealth(float val){
        CurrentHealth-=val;
        if(CurrentHealth<=0f){
            CurrentHealth=0f;
            // if this is getting used by monsterreugg, golems etc, then this will also
            // be used by those enemies if cur health is lower or equal to zero. 
            // We don't care about the exact values or if negative anymore, just if health is <=0
        }
    }
    /// <summary>
    /// Applies the same subtract-and-floor-at-0 rule as DamageHealth, to stamina; DamageMana does
    /// the same for mana.
    /// </summary>
    public void DamageStamina(float val){
        CurrentStamina-=val;
        if(CurrentStamina<=0f){
            CurrentStamina=0f;
        }
    }
    public void DamageMana(float val){
        CurrentMana-=val;
        if(CurrentMana<=0f){
            CurrentMana=0f;
        }

    }

    /// <summary>
    /// Refills resources to 100/60/3, clears every attack and defence value, and sets Vigor and
    /// Strength to 5 and the other general stats to 0. If auto-scaling is on, Update recalculates
    /// right after this in the same frame. With these general stats that gives the same 100/60/3
    /// maxima and PhysicalDefence 7.5.
    /// </summary>
    private void SetDefaults(){
        CurrentHealth=100f;
        MaxHealth=100f;

        CurrentStamina=60f;
        MaxStamina=60f;

        CurrentMana=3f;
        MaxMana=3f;
        
        PhysicalDamage=0f;
        FireDamage=0f;
        IceDamage=0f;
        LightningDamage=0f;
        MagicDamage=0f;
        PoisonDamage=0f;
        BleedDamage=0f;
        CurseDamage=0f;
        HolyDamage=0f;
        
        PhysicalDefence=0f;
        FireDefence=0f;
        IceDefence=0f;
        LightningDefence=0f;
        MagicDefence=0f;
        PoisonDefence=0f;
        CurseDefence=0f;
        HolyDefence=0f;
        BleedDefence=0f;
        
        Vigor=5;
        Strength=5;
        Elemental=0;
        Intelligence=0;
        Cunning=0;
        Mystical=0;

    }

    /// <summary>
    /// Derives max resources and defences from the general stats. Current health, stamina and mana
    /// are left untouched. Example: Vigor 5, Strength 5, Intelligence 0 give MaxHealth 100,
    /// MaxStamina (5/5 + 5) * 10 = 60 and MaxMana 0 + 60/20 = 3.
    /// </summary>
    private void CalculateStatsByGeneralStats(){
        MaxHealth=Vigor*20;

        // Vigor is divided as a float, so Vigor 7 adds 1.4, not 1.
        MaxStamina=((Vigor/5f)+Strength)*10;

        // Reads the MaxStamina computed on the line above, so these two lines must stay in this
        // order.
        MaxMana=(Intelligence*7)+(MaxStamina/20);

        PhysicalDefence=(Strength)*1.5f;
        FireDefence=(Elemental)*4f;
        IceDefence=(Elemental)*3.8f;
        LightningDefence=(Elemental)*3.2f;
        
        MagicDefence=(Intelligence)*7f;
        // Poison defence sums Cunning and Intelligence, the same pairing that scales poison damage
        // in EquipmentStats.
        PoisonDefence=(Cunning+Intelligence)*2f;
        BleedDefence=(Cunning)*3f;
        
        CurseDefence=(Mystical)*6.1f;
        HolyDefence=(Mystical)*7.9f;

    }

    /// <summary>
    /// Runs the equipment calculation with this component's general stats and copies the nine slots
    /// into the attack fields in EquipmentStats order. Physical damage also gets Strength * 2 on
    /// top, so Strength 5 adds 10 even when the weapon's physical slot is 0.
    /// </summary>
    private void SetDamageFromEquipment(EquipmentStats e){
        float[] Temp=e.CalculateEquipmentStats(Vigor, Strength, Elemental, Intelligence, Cunning, Mystical);
        PhysicalDamage=(Strength*2)+Temp[0];
        FireDamage=Temp[1];
        IceDamage=Temp[2];
        LightningDamage=Temp[3];
        MagicDamage=Temp[4];
        PoisonDamage=Temp[5];
        BleedDamage=Temp[6];
        CurseDamage=Temp[7];
        HolyDamage=Temp[8];

    }
    // Start is called before the first frame update
    void Start(){       
    }

    /// <summary>
    /// Builds or refreshes the test equipment from the inspector fields, applies its damage and
    /// shows both summary strings. Both text fields must be assigned, because their text is set
    /// unconditionally.
    /// </summary>
    private void ExperimentalTestDoSetDamageFromEquipment(){

        if(TestEq1==null){
            TestEq1 = new EquipmentStats(VReq, StrReq, EleReq, IntReq, CunReq, MystReq,
            BasePhys, BaseFire, BaseIce, BaseLightning, BaseMagic, BasePoison, BaseBleed, BaseCurse, BaseHoly, "TheTesterSword");

        }else{
            TestEq1.SetEquipmentStats(VReq, StrReq, EleReq, IntReq, CunReq, MystReq,
            BasePhys, BaseFire, BaseIce, BaseLightning, BaseMagic, BasePoison, BaseBleed, BaseCurse, BaseHoly, "TheTesterSword");

        }

        SetDamageFromEquipment(TestEq1);

        StatsInfoTMPText.text=TestEq1.GetInfoString();
        StatsRequirementsTMPText.text=TestEq1.GetRequirementsString();

    }

    // Update is called once per frame
    void Update(){
        // Each frame runs the equipment test, then the one-shot defaults, then auto-scaling, so a
        // defaults reset is followed by a recalculation when scaling is on. The equipment test
        // reads general stats before a reset in the same frame, so its damage reflects the
        // previous values until the next frame.
        if(DoTryExperimentalEquipmentTest){
            ExperimentalTestDoSetDamageFromEquipment();
        }
        
        if(DoSetDefaults){
            SetDefaults();
            DoSetDefaults=false;
        }

        if(DoAutoScalingOfStatsByGeneralStats){
            CalculateStatsByGeneralStats();
        }
        
    }

}
