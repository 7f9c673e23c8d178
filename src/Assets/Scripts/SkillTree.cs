/*
 * Runs a three-branch skill tree screen. On start it loads the node flags of the active save slot,
 * collects the buttons under each branch panel and colors them. Button handlers then buy nodes
 * with ability points. Each handler checks its point balance, its prerequisites and its rival
 * nodes, then sets its flag, spends a point and recolors everything through ButtonBoolCheck. It
 * then copies the flag to the player's Skills component and to currentStats and hands currentStats
 * to JsonStatsManager.SaveItemInfo. CheckSave must fill the flags before ButtonBoolCheck reads
 * them, and Update grants a level and a point whenever exp reaches a threshold that doubles each
 * time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// All three branches follow one shape. A tier is either a single node that needs any node of the
/// tier above, or a group of two or three rivals. Each rival needs the tier above, and at most one
/// rival in a group can be bought. Rivalry is enforced only inside the VT, UT and PT handlers. No
/// handler ever sets a flag back to false, so a choice within a group stays fixed until CheckSave
/// reloads the flags.
/// </summary>
public class SkillTree : MonoBehaviour
{
    /// <summary>
    /// The experience needed for the next level. Start sets it to 100 and Update doubles it at each
    /// level-up, so the thresholds run 100, 200, 400, 800 and so on.
    /// </summary>
    private int expToNxtLev = 100;
    private int level = 1;
    private int abilityPointsMax;
    /// <summary>
    /// Points left to spend. Every buy handler requires a value above zero before it calls
    /// ButtonOff, which takes one away, so purchases stop at zero. It starts at 1000 and Update
    /// adds one per level gained.
    /// </summary>
    private int abilityPointsTemp = 1000;
    private int exp;

    /// <summary>
    /// These UI labels are written first thing in Start and again by Update and ButtonOff. They
    /// must be assigned in the inspector, or Start throws before any save data is read.
    /// </summary>
    public Text Level;
    public Text EXP;
    public Text abPoints;

    /// <summary>
    /// Branch panels, found in Start by exact child name under background. Their direct children
    /// become the three button lists below.
    /// </summary>
    GameObject Vitality;
    GameObject Utility;
    GameObject Power;

    /// <summary>
    /// Start appends every direct child of the matching panel, including non-button children. The
    /// coloring passes skip a child named "Image" by name. SelectedSkills also uses membership in
    /// these lists to choose a button's tint.
    /// </summary>
    public List<GameObject> vitButtons = new List<GameObject>();
    public List<GameObject> utiButtons = new List<GameObject>();
    public List<GameObject> powButtons = new List<GameObject>();
    /// <summary>
    /// The stats record that purchases are written into. Start replaces it with the active slot's
    /// record. Each buy handler sets one field on it and then passes it by ref to SaveItemInfo. If
    /// no slot flag is set, this fresh instance stays in use.
    /// </summary>
    private JsonStatsManager.Stats currentStats = new JsonStatsManager.Stats();
    private JsonStatsManager JsonStats;
    private SaveGame JsonSave;
    /// <summary>
    /// Taken from the object tagged Player. Every buy handler mirrors its new flag into the field
    /// of the same name here, so purchases reach gameplay immediately.
    /// </summary>
    private Skills playerSkills;
    /// <summary>
    /// Its direct children must include objects named exactly "Vitality", "Utility" and "Power". If
    /// one is missing, that panel field stays null and Start throws when it reads the panel's
    /// transform.
    /// </summary>
    public GameObject background;

    //vitality bools
    public bool GR = false;
    /// <summary>
    /// One flag per node, GR included. Unity serializes these because they are public, but
    /// CheckSave overwrites every one of them from the loaded stats in Start. Values set in the
    /// inspector therefore do not survive the start of play.
    /// </summary>
    public bool HS = false;
    public bool AA = false;
    public bool AU = false;
    public bool HD = false;
    public bool FoB = false;
    public bool A = false;
    public bool VS = false;
    public bool BF = false;
    public bool HM = false;
    public bool PS = false;
    public bool SR = false;
    public bool DM = false;

    //utilty bools
    public bool O = false;
    /// <summary>
    /// O and RF are this branch's two rival roots, and neither has a prerequisite. The other flags
    /// unlock in the order the UT handlers check, not in declaration order.
    /// </summary>
    public bool RF = false;
    public bool LC = false;
    public bool C = false;
    public bool Co = false;
    public bool WD = false;
    public bool TC = false;
    public bool CG = false;
    public bool FF = false;
    public bool TF = false;
    public bool CP = false;
    public bool CF = false;
    public bool BtM = false;

    //power bools
    public bool PUtV = false;
    /// <summary>
    /// The declaration order here is not the purchase order. PUtV is the root, Ab and TB form the
    /// second tier, and RR and LS form the last tier, as the PT handlers check.
    /// </summary>
    public bool LS = false;
    public bool FMJ = false;
    public bool Cr = false;
    public bool LotD = false;
    public bool DB = false;
    public bool CR = false;
    public bool LB = false;
    public bool PL = false;
    public bool ED = false;
    public bool TB = false;
    public bool RR = false; //reactor retaliation
    public bool Ab = false; //afterburner
    public bool TM = false; //trip mine

    // Start is called before the first frame update
    void Start()
    {
        expToNxtLev = 100;
        // Shows progress as "exp/threshold", which is "0/100" on a fresh start.
        EXP.text = exp.ToString() + "/" + expToNxtLev.ToString();
        Level.text = "Level: " + level.ToString();
        abPoints.text = "Ability Points: " + abilityPointsTemp.ToString();

        // Both managers are looked up by type. If either is absent, the slot checks below throw on
        // a null reference.
        JsonStats = FindObjectOfType<JsonStatsManager>();
        JsonSave = FindObjectOfType<SaveGame>();
        // An object tagged Player must exist here, or the GetComponent call throws. It also needs
        // a Skills component for the buy handlers to work.
        playerSkills = GameObject.FindGameObjectWithTag("Player").GetComponent<Skills>();

        //work on the save manager's copy of the active slot, the one every other save of the slot writes
        if (JsonSave.saveSlot1)
            currentStats = JsonStats.saveSlot1;
        // These checks are independent, not else-if. If several slot flags are set, the last
        // matching assignment wins, so slot 3 beats slot 2 and slot 2 beats slot 1.
        if (JsonSave.saveSlot2)
            currentStats = JsonStats.saveSlot2;
        if (JsonSave.saveSlot3)
            currentStats = JsonStats.saveSlot3;

        // This has to come after the slot is chosen and before ButtonBoolCheck, because
        // ButtonBoolCheck colors the buttons only from the flags that CheckSave copies in.
        CheckSave();

        // Names are compared exactly. If two children share a name, the later one replaces the
        // earlier one in the panel field.
        foreach (Transform child in background.transform)
        {
            if (child.name == "Vitality")
            {
                Vitality = child.gameObject;
            }
            if (child.name == "Utility")
            {
                Utility = child.gameObject;
            }
            if (child.name == "Power")
            {
                Power = child.gameObject;
            }
        }

        // Only direct children are collected. A button nested deeper inside a panel never enters a
        // list, so it is never recolored.
        foreach (Transform child in Vitality.transform)
        {
            vitButtons.Add(child.gameObject);
        }
        foreach (Transform child in Utility.transform)
        {
            utiButtons.Add(child.gameObject);
        }
        foreach (Transform child in Power.transform)
        {
            powButtons.Add(child.gameObject);
        }

        // This runs last because it walks the lists filled just above. Called earlier, it would
        // find empty lists and color nothing.
        ButtonBoolCheck();
    }

    // Update is called once per frame
    void Update()
    {
        // This is checked once per frame and raises at most one level per frame. With exp 250 and
        // a threshold of 100, the first frame gives level 2 and threshold 200. The next frame
        // gives level 3 and threshold 400, and from then on the check stays false.
        if (exp >= expToNxtLev)
        {
            level += 1;
            abilityPointsMax += 1;
            // Both point counters rise by one per level, but only abilityPointsTemp is spent by
            // the handlers and shown in the label.
            abilityPointsTemp += 1;
            Level.text = "Level: " + level.ToString();
            abPoints.text = "Ability Points: " + abilityPointsTemp.ToString();
            // Doubling the threshold means level n is reached at 100 times 2 to the power n minus
            // 1. For example, level 4 needs 400.
            expToNxtLev *= 2;
        }
    }

    /// <summary>
    /// Copies all forty node flags from currentStats into the fields, overwriting earlier values,
    /// including turning flags back to false. It does not recolor anything, so a caller outside
    /// Start has to run ButtonBoolCheck afterwards to match the buttons to the flags.
    /// </summary>
    public void CheckSave()
    {
        GR = currentStats.GR;
        HS = currentStats.HS;
        AA = currentStats.AA;
        AU = currentStats.AU;
        HD = currentStats.HD;
        FoB = currentStats.FoB;
        A = currentStats.A;
        VS = currentStats.VS;
        BF = currentStats.BF;
        HM = currentStats.HM;
        PS = currentStats.PS;
        SR = currentStats.SR;
        DM = currentStats.DM;
        O = currentStats.O;
        RF = currentStats.RF;
        LC = currentStats.LC;
        C = currentStats.C;
        Co = currentStats.Co;
        WD = currentStats.WD;
        TC = currentStats.TC;
        CG = currentStats.CG;
        FF = currentStats.FF;
        TF = currentStats.TF;
        CP = currentStats.CP;
        CF = currentStats.CF;
        BtM = currentStats.BtM;
        PUtV = currentStats.PUtV;
        LS = currentStats.LS;
        FMJ = currentStats.FMJ;
        Cr = currentStats.Cr;
        LotD = currentStats.LotD;
        DB = currentStats.DB;
        CR = currentStats.CR;
        LB = currentStats.LB;
        PL = currentStats.PL;
        ED = currentStats.ED;
        TB = currentStats.TB;
        RR = currentStats.RR;
        Ab = currentStats.Ab;
        TM = currentStats.TM;
    }

    /// <summary>
    /// This is the shared tail of every buy handler: spend one point, refresh the label, then
    /// recolor all three trees. It has no guard of its own, so callers check the balance first.
    /// Callers also set their flag before calling it, so the recoloring already shows the new node
    /// as bought.
    /// </summary>
    public void ButtonOff()
    {
        abilityPointsTemp -= 1;
        abPoints.text = "Ability Points: " + abilityPointsTemp.ToString();
        ButtonBoolCheck();
    }

    /// <summary>
    /// Root of the vitality branch, needing only a free point. Like every handler, it does nothing
    /// when its node is already bought or no points remain. Otherwise it sets the flag, calls
    /// ButtonOff, writes the flag into the Skills field and the stats field through one chained
    /// assignment, and saves.
    /// </summary>
    public void VT1()
    {
        if (abilityPointsTemp > 0 && GR == false)
        {
            GR = true;
            ButtonOff();
            currentStats.GR = playerSkills.GR = GR;
            // This save comes after the stats field is set, so the record passed by ref already
            // contains this purchase.
            JsonStats.SaveItemInfo(ref currentStats);
        }
    }

    /// <summary>
    /// Rival of VT22. Both need GR, and each refuses once the other is bought, so HS and AA are
    /// never both true through these handlers.
    /// </summary>
    public void VT2()
    {
        if (abilityPointsTemp > 0 && HS == false && GR && AA == false)
        {
            HS = true;
            ButtonOff();
            currentStats.HS = playerSkills.HS = HS;
            JsonStats.SaveItemInfo(ref currentStats);
        }
    }

    /// <summary>
    /// Mirror of VT2. It needs GR and refuses while HS is set.
    /// </summary>
    public void VT22()
    {
        if (abilityPointsTemp > 0 && AA == false && GR && HS == false)
        {
            AA = true;
            ButtonOff();
            currentStats.AA = playerSkills.AA = AA;
            JsonStats.SaveItemInfo(ref currentStats);
        }
    }

    /// <summary>
    /// One of three rivals with VT32 and VT33. Each needs HS or AA and refuses if either of the
    /// other two flags is set. For example, with AA and HD both true, this fails on the HD check
    /// even though AA satisfies the prerequisite.
    /// </summary>
    public void VT3()
    {
        if (abilityPointsTemp > 0 && AU == false)
        {
            if ((HS || AA) && (HD == false && FoB == false))
            {
                AU = true;
                ButtonOff();
                currentStats.AU = playerSkills.AU = AU;
                JsonStats.SaveItemInfo(ref currentStats);
            }
        }
    }

    /// <summary>
    /// Same rule as VT3 with HD as the target. It needs HS or AA, and both AU and FoB must still be
    /// false.
    /// </summary>
    public void VT32()
    {
        if (abilityPointsTemp > 0 && HD == false)
        {
            if ((HS || AA) && (AU == false && FoB == false))
            {
                HD = true;
                ButtonOff();
                currentStats.HD = playerSkills.HD = HD;
                JsonStats.SaveItemInfo(ref currentStats);
            }
        }
    }

    /// <summary>
    /// Same rule again for FoB. It needs HS or AA, with HD and AU both still false.
    /// </summary>
    public void VT33()
    {
        if (abilityPointsTemp > 0 && FoB == false)
        {
            if ((HS || AA) && (HD == false && AU == false))
            {
                FoB = true;
                ButtonOff();
                currentStats.FoB = playerSkills.FoB = FoB;
                JsonStats.SaveItemInfo(ref currentStats);
            }
        }
    }

    /// <summary>
    /// A single-node tier. Any one of AU, HD or FoB unlocks it, and it has no rival.
    /// </summary>
    public void VT4()
    {
        if (abilityPointsTemp > 0 && A == false)
        {
            if (HD || AU || FoB)
            {
                A = true;
                ButtonOff();
                currentStats.A = playerSkills.A = A;
                JsonStats.SaveItemInfo(ref currentStats);
            }
        }
    }

    /// <summary>
    /// Rival of VT52. Both need A, and each refuses once the other is bought.
    /// </summary>
    public void VT5()
    {
        if (abilityPointsTemp > 0 && VS == false && A && BF == false)
        {
            VS = true;
            ButtonOff();
            currentStats.VS = playerSkills.VS = VS;
            JsonStats.SaveItemInfo(ref currentStats);
        }
    }

    /// <summary>
    /// Mirror of VT5. It needs A and refuses while VS is set.
    /// </summary>
    public void VT52()
    {
        if (abilityPointsTemp > 0 && BF == false && A && VS == false)
        {
            BF = true;
            ButtonOff();
            currentStats.BF = playerSkills.BF = BF;
            JsonStats.SaveItemInfo(ref currentStats);
        }
    }

    /// <summary>
    /// One of three rivals with VT62 and VT63. Each needs VS or BF and refuses if either sibling
    /// flag is already true.
    /// </summary>
    public void VT6()
    {
        if (abilityPointsTemp > 0 && HM == false)
        {
            if ((VS || BF) && (PS == false && SR == false))
            {
                HM = true;
                ButtonOff();
                currentStats.HM = playerSkills.HM = HM;
                JsonStats.SaveItemInfo(ref currentStats);
            }
        }
    }

    /// <summary>
    /// Same three-way rule with PS as the target. It needs VS or BF, with HM and SR both false.
    /// </summary>
    public void VT62()
    {
        if (abilityPointsTemp > 0 && PS == false)
        {
            if ((VS || BF) && (HM == false && SR == false))
            {
                PS = true;
                ButtonOff();
                currentStats.PS = playerSkills.PS = PS;
                JsonStats.SaveItemInfo(ref currentStats);
            }
        }
    }

    /// <summary>
    /// Same three-way rule with SR as the target. It needs VS or BF, with PS and HM both false.
    /// </summary>
    public void VT63()
    {
        if (abilityPointsTemp > 0 && SR == false)
        {
            if ((VS || BF) && (PS == false && HM == false))
            {
                SR = true;
                ButtonOff();
                currentStats.SR = playerSkills.SR = SR;
                JsonStats.SaveItemInfo(ref currentStats);
            }
        }
    }

    /// <summary>
    /// Last vitality node. Any of SR, PS or HM unlocks it, and nothing depends on it.
    /// </summary>
    public void VT7()
    {
        if (abilityPointsTemp > 0 && DM == false)
        {
            if (SR || PS || HM)
            {
                DM = true;
                ButtonOff();
                currentStats.DM = playerSkills.DM = DM;
                JsonStats.SaveItemInfo(ref currentStats);
            }
        }
    }

    /// <summary>
    /// One of the two rival roots of the utility branch, along with UT12. Neither has a
    /// prerequisite, and buying either one blocks the other.
    /// </summary>
    public void UT1()
    {
        if (abilityPointsTemp > 0 && O == false && RF == false)
        {
            O = true;
            ButtonOff();
            currentStats.O = playerSkills.O = O;
            JsonStats.SaveItemInfo(ref currentStats);
        }
    }

    /// <summary>
    /// Mirror of UT1. It needs nothing but a point and refuses while O is set.
    /// </summary>
    public void UT12()
    {
        if (abilityPointsTemp > 0 && RF == false && O == false)
        {
            RF = true;
            ButtonOff();
            currentStats.RF = playerSkills.RF = RF;
            JsonStats.SaveItemInfo(ref currentStats);
        }
    }

    /// <summary>
    /// A single-node tier unlocked by either root. Because O and RF are rivals, exactly one of them
    /// is the actual prerequisite.
    /// </summary>
    public void UT2()
    {
        if (abilityPointsTemp > 0 && LC == false)
        {
            if (RF || O)
            {
                LC = true;
                ButtonOff();
                currentStats.LC = playerSkills.LC = LC;
                JsonStats.SaveItemInfo(ref currentStats);
            }
        }
    }

    /// <summary>
    /// Rival of UT32. Both need LC, and each refuses once the other is bought.
    /// </summary>
    public void UT3()
    {
        if (abilityPointsTemp > 0 && C == false && LC && Co == false)
        {
            C = true;
            ButtonOff();
            currentStats.C = playerSkills.C = C;
            JsonStats.SaveItemInfo(ref currentStats);
        }
    }

    /// <summary>
    /// Mirror of UT3. It needs LC and refuses while C is set.
    /// </summary>
    public void UT32()
    {
        if (abilityPointsTemp > 0 && Co == false && LC && C == false)
        {
            Co = true;
            ButtonOff();
            currentStats.Co = playerSkills.Co = Co;
            JsonStats.SaveItemInfo(ref currentStats);
        }
    }

    /// <summary>
    /// Rival of UT42. The rival check sits in the inner condition, which gives the same result as
    /// one combined test: WD needs C or Co, and TC must still be false.
    /// </summary>
    public void UT4()
    {
        if (abilityPointsTemp > 0 && WD == false)
        {
            if ((Co || C) && TC == false)
            {
                WD = true;
                ButtonOff();
                currentStats.WD = playerSkills.WD = WD;
                JsonStats.SaveItemInfo(ref currentStats);
            }
        }
    }

    //Wave Dash & Time Capsule
    public void UT42()
    {
        if (abilityPointsTemp > 0 && TC == false)
        {
            if ((Co || C) && WD == false)
            {
                TC = true;
                ButtonOff();
                currentStats.TC = playerSkills.TC = TC;
                JsonStats.SaveItemInfo(ref currentStats);
            }
        }
    }

    /// <summary>
    /// A single-node tier reached through either WD or TC.
    /// </summary>
    public void UT5()
    {
        if (abilityPointsTemp > 0 && CG == false)
        {
            if (WD || TC)
            {
                CG = true;
                ButtonOff();
                currentStats.CG = playerSkills.CG = CG;
                JsonStats.SaveItemInfo(ref currentStats);
            }
        }
    }

    /// <summary>
    /// Rival of UT62. Both need CG, and each refuses once the other is bought.
    /// </summary>
    public void UT6()
    {
        if (abilityPointsTemp > 0 && FF == false && CG && TF == false)
        {
            FF = true;
            ButtonOff();
            currentStats.FF = playerSkills.FF = FF;
            JsonStats.SaveItemInfo(ref currentStats);
        }
    }

    /// <summary>
    /// Mirror of UT6. It needs CG and refuses while FF is set.
    /// </summary>
    public void UT62()
    {
        if (abilityPointsTemp > 0 && TF == false && CG && FF == false)
        {
            TF = true;
            ButtonOff();
            currentStats.TF = playerSkills.TF = TF;
            JsonStats.SaveItemInfo(ref currentStats);
        }
    }

    /// <summary>
    /// Rival of UT72. Both need FF or TF, and each refuses once the other is bought.
    /// </summary>
    public void UT7()
    {
        if (abilityPointsTemp > 0 && CP == false)
        {
            if ((TF || FF) && CF == false)
            {
                CP = true;
                ButtonOff();
                currentStats.CP = playerSkills.CP = CP;
                JsonStats.SaveItemInfo(ref currentStats);
            }
        }
    }

    /// <summary>
    /// Mirror of UT7. It needs FF or TF and refuses while CP is set.
    /// </summary>
    public void UT72()
    {
        if (abilityPointsTemp > 0 && CF == false)
        {
            if ((TF || FF) && CP == false)
            {
                CF = true;
                ButtonOff();
                currentStats.CF = playerSkills.CF = CF;
                JsonStats.SaveItemInfo(ref currentStats);
            }
        }
    }

    /// <summary>
    /// Final utility node, unlocked by either CP or CF.
    /// </summary>
    public void UT8()
    {
        if (abilityPointsTemp > 0 && BtM == false)
        {
            if (CP || CF)
            {
                BtM = true;
                ButtonOff();
                currentStats.BtM = playerSkills.BtM = BtM;
                JsonStats.SaveItemInfo(ref currentStats);
            }
        }
    }

    /// <summary>
    /// Root of the power branch, needing only a free point.
    /// </summary>
    public void PT1()
    {
        if (abilityPointsTemp > 0 && PUtV == false)
        {
            PUtV = true;
            ButtonOff();
            currentStats.PUtV = playerSkills.PUtV = PUtV;
            JsonStats.SaveItemInfo(ref currentStats);
        }
    }

    /// <summary>
    /// Rival of PT22. Both need PUtV, and each refuses once the other is bought. ButtonBoolCheck
    /// draws these two flags on the "Afterburner" and "Triple Barrage" buttons.
    /// </summary>
    public void PT2()
    {
        if (abilityPointsTemp > 0 && Ab == false && PUtV && TB == false)
        {
            Ab = true;
            ButtonOff();
            currentStats.Ab = playerSkills.Ab = Ab;
            JsonStats.SaveItemInfo(ref currentStats);
        }
    }

    /// <summary>
    /// Mirror of PT2. It needs PUtV and refuses while Ab is set.
    /// </summary>
    public void PT22()
    {
        if (abilityPointsTemp > 0 && TB == false && PUtV && Ab == false)
        {
            TB = true;
            ButtonOff();
            currentStats.TB = playerSkills.TB = TB;
            JsonStats.SaveItemInfo(ref currentStats);
        }
    }

    /// <summary>
    /// Rival of PT32. The three nested ifs act as one combined condition: Cr needs Ab or TB, and
    /// LotD must still be false.
    /// </summary>
    public void PT3()
    {
        if (abilityPointsTemp > 0 && Cr == false)
        {
            if (Ab || TB)
            {
                if (LotD == false)
                {
                    Cr = true;
                    ButtonOff();
                    currentStats.Cr = playerSkills.Cr = Cr;
                    JsonStats.SaveItemInfo(ref currentStats);
                }
            }
        }
    }

    /// <summary>
    /// Mirror of PT3. It needs Ab or TB and refuses while Cr is set.
    /// </summary>
    public void PT32()
    {
        if (abilityPointsTemp > 0 && LotD == false)
        {
            if (Ab || TB)
            {
                if (Cr == false)
                {
                    LotD = true;
                    ButtonOff();
                    currentStats.LotD = playerSkills.LotD = LotD;
                    JsonStats.SaveItemInfo(ref currentStats);
                }
            }
        }
    }

    /// <summary>
    /// A single-node tier unlocked by either Cr or LotD.
    /// </summary>
    public void PT4()
    {
        if (abilityPointsTemp > 0 && DB == false)
        {
            if (LotD || Cr)
            {
                DB = true;
                ButtonOff();
                currentStats.DB = playerSkills.DB = DB;
                JsonStats.SaveItemInfo(ref currentStats);
            }
        }
    }

    /// <summary>
    /// Rival of PT52, and both need DB. CR here is a different field from Cr in PT3, because C#
    /// names are case-sensitive.
    /// </summary>
    public void PT5()
    {
        if (abilityPointsTemp > 0 && CR == false && DB && LB == false)
        {
            CR = true;
            ButtonOff();
            currentStats.CR = playerSkills.CR = CR;
            JsonStats.SaveItemInfo(ref currentStats);
        }
    }

    /// <summary>
    /// Mirror of PT5. It needs DB and refuses while CR is set.
    /// </summary>
    public void PT52()
    {
        if (abilityPointsTemp > 0 && LB == false && DB && CR == false)
        {
            LB = true;
            ButtonOff();
            currentStats.LB = playerSkills.LB = LB;
            JsonStats.SaveItemInfo(ref currentStats);
        }
    }

    /// <summary>
    /// One of three rivals with PT62 and PT63. Each needs LB or CR and refuses if either sibling is
    /// already bought.
    /// </summary>
    public void PT6()
    {
        if (abilityPointsTemp > 0 && PL == false)
        {
            if (LB || CR)
            {
                if (ED == false && TM == false)
                {
                    PL = true;
                    ButtonOff();
                    currentStats.PL = playerSkills.PL = PL;
                    JsonStats.SaveItemInfo(ref currentStats);
                }
            }
        }
    }

    /// <summary>
    /// Same three-way rule with ED as the target. It needs LB or CR, with PL and TM both false.
    /// </summary>
    public void PT62()
    {
        if (abilityPointsTemp > 0 && ED == false)
        {
            if (LB || CR)
            {
                if (PL == false && TM == false)
                {
                    ED = true;
                    ButtonOff();
                    currentStats.ED = playerSkills.ED = ED;
                    JsonStats.SaveItemInfo(ref currentStats);
                }
            }
        }
    }

    /// <summary>
    /// Same three-way rule with TM as the target. It needs LB or CR, with ED and PL both false.
    /// </summary>
    public void PT63()
    {
        if (abilityPointsTemp > 0 && TM == false)
        {
            if (LB || CR)
            {
                if (ED == false && PL == false)
                {
                    TM = true;
                    ButtonOff();
                    currentStats.TM = playerSkills.TM = TM;
                    JsonStats.SaveItemInfo(ref currentStats);
                }
            }
        }
    }

    /// <summary>
    /// Last power tier, a rival pair with PT72. Either needs any one of PL, ED or TM, and each
    /// refuses once the other is bought.
    /// </summary>
    public void PT7()
    {
        if (abilityPointsTemp > 0 && RR == false)
        {
            if (PL || ED || TM)
            {
                if (LS == false)
                {
                    RR = true;
                    ButtonOff();
                    currentStats.RR = playerSkills.RR = RR;
                    JsonStats.SaveItemInfo(ref currentStats);
                }
            }
        }
    }

    /// <summary>
    /// Mirror of PT7. It needs PL, ED or TM and refuses while RR is set.
    /// </summary>
    public void PT72()
    {
        if (abilityPointsTemp > 0 && LS == false)
        {
            if (PL || ED || TM)
            {
                if (RR == false)
                {
                    LS = true;
                    ButtonOff();
                    currentStats.LS = playerSkills.LS = LS;
                    JsonStats.SaveItemInfo(ref currentStats);
                }
            }
        }
    }

    /// <summary>
    /// Colors a bought node. ColorBlock is a struct, so the copy read from Button.colors is edited
    /// and then assigned back; editing the local copy alone would leave the button unchanged.
    /// </summary>
    public void SelectedSkills(GameObject button)
    {
        var colorScheme = button.GetComponent<Button>().colors;

        // The tint is chosen by which list holds the button. The three tints reuse the same
        // channel values in different channels, all at alpha .27. A button that is in no list
        // keeps its previous normal color and only gets the multiplier.
        if(vitButtons.Contains(button))
        {
            colorScheme.normalColor = new Color(.03f, .49f, .00f, .27f);
        }
        else if(utiButtons.Contains(button))
        {
            colorScheme.normalColor = new Color(.03f, .00f, .49f, .27f);
        }
        else if(powButtons.Contains(button))
        {
            colorScheme.normalColor = new Color(.49f, .03f, .00f, .27f);
        }

        // colorMultiplier scales every state color in the block. The other three painters leave it
        // as it is, so a button painted here keeps the factor of 5 when one of them recolors it
        // later.
        colorScheme.colorMultiplier = 5f;
        button.GetComponent<Button>().colors = colorScheme;
    }

    /// <summary>
    /// A grey, mostly transparent color for a rival that lost out to a bought sibling in the same
    /// group.
    /// </summary>
    public void NotSelectedSkills(GameObject button)
    {
        var colorScheme = button.GetComponent<Button>().colors;

        colorScheme.normalColor = new Color(.52f, .51f, .51f, .29f);
        button.GetComponent<Button>().colors = colorScheme;
    }

    /// <summary>
    /// A light, nearly opaque color for a node whose prerequisites are met but which is not yet
    /// bought. It does not look at abilityPointsTemp, so nodes still show this way when no points
    /// are left.
    /// </summary>
    public void SkillsToSelect(GameObject button)
    {
        var colorScheme = button.GetComponent<Button>().colors;

        colorScheme.normalColor = new Color(.55f, .55f, .55f, .92f);
        button.GetComponent<Button>().colors = colorScheme;
    }

    /// <summary>
    /// A dark color for nodes whose prerequisites are not met.
    /// </summary>
    public void NonSelectableSkills(GameObject button)
    {
        var colorScheme = button.GetComponent<Button>().colors;

        colorScheme.normalColor = new Color(.05f, .05f, .05f, .84f);
        button.GetComponent<Button>().colors = colorScheme;
    }

    /// <summary>
    /// Recolors every button from the flags alone and keeps no memory of earlier colors. For each
    /// branch whose root is unbought, it first makes the root selectable and darkens the rest. It
    /// then runs one block per flag in tree order. Each block marks its node as bought, its rivals
    /// as passed over and the next tier as selectable. Later blocks overwrite earlier ones, so the
    /// deepest bought node decides how its neighbors finally look.
    /// </summary>
    public void ButtonBoolCheck()
    {
        foreach (GameObject button in vitButtons)
        {
            //==================================================
            //Vitality Tree
            //==================================================
            if (GR == false)
            {
                // Names are compared exactly. A button renamed in the scene drops into the dark
                // branch below and can never light up.
                if (button.name == "Greater Restoration") //starting skill
                {
                    SkillsToSelect(button);
                }
                else if(button.name != "Image") //Makes every other button inelegible
                {
                    // Children named "Image" are skipped by every blanket pass, so they keep
                    // whatever color they already have.
                    NonSelectableSkills(button);
                }
            }
        }

        foreach (GameObject button in utiButtons)
        {
            //==================================================
            //Utility Tree
            //==================================================
            if (O == false && RF == false)
            {
                // While neither rival root is bought, both are shown as selectable.
                if (button.name == "Overclock") //starting skill
                {
                    SkillsToSelect(button);
                }
                else if(button.name == "Rapid Fury")
                {
                    SkillsToSelect(button);
                }
                else if (button.name != "Image") //Makes every other button inelegible
                {
                    NonSelectableSkills(button);
                }
            }
        }

        foreach (GameObject button in powButtons)
        {
            //==================================================
            //Power Tree
            //==================================================
            if (PUtV == false)
            {
                // Same start state for the power branch: only its root is selectable.
                if(button.name == "Pump Up the Volume")
                {
                    SkillsToSelect(button);
                }
                else if(button.name != "Image")
                {
                    NonSelectableSkills(button);
                }
            }
        }

        //==================================================
        //Vitality Tree
        //==================================================
        if (GR)
        {
            // Once GR is set, this block darkens every vitality node beyond the second tier, and
            // later blocks relight only the nodes next to what is bought. With GR and HS set, this
            // block leaves HS and AA selectable. The HS block then marks HS bought, AA passed
            // over, and AU, HD and FoB selectable.
            foreach (GameObject button in vitButtons)
            {
                if (button.name == "Greater Restoration")
                {
                    SelectedSkills(button);
                }
                else if (button.name == "Healing Strikes")
                {
                    SkillsToSelect(button);
                }
                else if (button.name == "Agility Attacks")
                {
                    SkillsToSelect(button);
                }
                else if(button.name != "Image")
                {
                    NonSelectableSkills(button);
                }
            }
        }
        //Healing Strikes
        if (HS)
        {
            foreach (GameObject button in vitButtons)
            {
                if(button.name == "Healing Strikes")
                {
                    SelectedSkills(button);
                }
                else if(button.name == "Agility Attacks")
                {
                    NotSelectedSkills(button);
                }
                else if (button.name == "Armor Up")
                {
                    SkillsToSelect(button);
                }
                else if (button.name == "Heightened Defenses")
                {
                    SkillsToSelect(button);
                }
                else if (button.name == "Fervor of Battle")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Agility Attacks
        if (AA)
        {
            foreach (GameObject button in vitButtons)
            {
                if (button.name == "Agility Attacks")
                {
                    SelectedSkills(button);
                }
                else if (button.name == "Healing Strikes")
                {
                    NotSelectedSkills(button);
                }
                else if (button.name == "Armor Up")
                {
                    SkillsToSelect(button);
                }
                else if (button.name == "Heightened Defenses")
                {
                    SkillsToSelect(button);
                }
                else if (button.name == "Fervor of Battle")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Armor Up
        if (AU)
        {
            // From this tier down, the blocks darken nothing themselves and rely on the GR block
            // having already done so.
            foreach (GameObject button in vitButtons)
            {
                if(button.name == "Armor Up")
                {
                    SelectedSkills(button);
                }
                else if(button.name == "Heightened Defenses")
                {
                    NotSelectedSkills(button);
                }
                else if(button.name == "Fervor of Battle")
                {
                    NotSelectedSkills(button);
                }
                else if(button.name == "Armada")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Heightened Defenses
        if (HD)
        {
            foreach (GameObject button in vitButtons)
            {
                if (button.name == "Heightened Defenses")
                {
                    SelectedSkills(button);
                }
                else if (button.name == "Armor Up")
                {
                    NotSelectedSkills(button);
                }
                else if (button.name == "Fervor of Battle")
                {
                    NotSelectedSkills(button);
                }
                else if (button.name == "Armada")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Fervor of Battle
        if (FoB)
        {
            foreach (GameObject button in vitButtons)
            {
                if (button.name == "Fervor of Battle")
                {
                    SelectedSkills(button);
                }
                else if (button.name == "Heightened Defenses")
                {
                    NotSelectedSkills(button);
                }
                else if (button.name == "Armor Up")
                {
                    NotSelectedSkills(button);
                }
                else if (button.name == "Armada")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Armada
        if (A)
        {
            foreach (GameObject button in vitButtons)
            {
                if(button.name == "Armada")
                {
                    SelectedSkills(button);
                }
                else if(button.name == "Vital Strikes")
                {
                    SkillsToSelect(button);
                }
                else if (button.name == "Brute Force")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Vital Strikes
        if (VS)
        {
            foreach (GameObject button in vitButtons)
            {
                if(button.name == "Vital Strikes")
                {
                    SelectedSkills(button);
                }
                else if(button.name == "Brute Force")
                {
                    NotSelectedSkills(button);
                }
                else if(button.name == "Hull Mending")
                {
                    SkillsToSelect(button);
                }
                else if(button.name == "Power Surge")
                {
                    SkillsToSelect(button);
                }
                else if(button.name == "Sonic Rifts")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Brute Force
        if (BF)
        {
            foreach (GameObject button in vitButtons)
            {
                if (button.name == "Brute Force")
                {
                    SelectedSkills(button);
                }
                else if (button.name == "Vital Strikes")
                {
                    NotSelectedSkills(button);
                }
                else if (button.name == "Hull Mending")
                {
                    SkillsToSelect(button);
                }
                else if (button.name == "Power Surge")
                {
                    SkillsToSelect(button);
                }
                else if (button.name == "Sonic Rifts")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Hull Mending
        if (HM)
        {
            // The Hull Mending, Power Surge and Sonic Rifts blocks each mark the other two as
            // passed over, matching the three-way rivalry in VT6, VT62 and VT63.
            foreach (GameObject button in vitButtons)
            {
                if(button.name == "Hull Mending")
                {
                    SelectedSkills(button);
                }
                else if(button.name == "Power Surge")
                {
                    NotSelectedSkills(button);
                }
                else if(button.name == "Sonic Rifts")
                {
                    NotSelectedSkills(button);
                }
                else if(button.name == "Defense Mechanism")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Power Surge
        if (PS)
        {
            foreach (GameObject button in vitButtons)
            {
                if (button.name == "Power Surge")
                {
                    SelectedSkills(button);
                }
                else if (button.name == "Hull Mending")
                {
                    NotSelectedSkills(button);
                }
                else if (button.name == "Sonic Rifts")
                {
                    NotSelectedSkills(button);
                }
                else if (button.name == "Defense Mechanism")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Sonic Rifts
        if (SR)
        {
            foreach (GameObject button in vitButtons)
            {
                if (button.name == "Sonic Rifts")
                {
                    SelectedSkills(button);
                }
                else if (button.name == "Power Surge")
                {
                    NotSelectedSkills(button);
                }
                else if (button.name == "Hull Mending")
                {
                    NotSelectedSkills(button);
                }
                else if (button.name == "Defense Mechanism")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Defense Mechanism
        if (DM)
        {
            // Last vitality node: only its own button changes.
            foreach (GameObject button in vitButtons)
            {
                if (button.name == "Defense Mechanism")
                {
                    SelectedSkills(button);
                }
            }
        }

        //Utility Tree
        if (O)
        {
            // Like the GR block, the O and RF blocks darken the rest of the utility branch before
            // the deeper blocks relight parts of it. Since O and RF are rivals, only one of these
            // two blocks runs.
            foreach (GameObject button in utiButtons)
            {
                if (button.name == "Overclock")
                {
                    SelectedSkills(button);
                }
                else if(button.name == "Rapid Fury")
                {
                    NotSelectedSkills(button);
                }
                else if(button.name == "Last Chance")
                {
                    SkillsToSelect(button);
                }
                else if(button.name != "Image")
                {
                    NonSelectableSkills(button);
                }
            }
        }

        //Rapid Fury
        if (RF)
        {
            foreach (GameObject button in utiButtons)
            {
                if (button.name == "Rapid Fury")
                {
                    SelectedSkills(button);
                }
                else if (button.name == "Overclock")
                {
                    NotSelectedSkills(button);
                }
                else if (button.name == "Last Chance")
                {
                    SkillsToSelect(button);
                }
                else if (button.name != "Image")
                {
                    NonSelectableSkills(button);
                }
            }
        }

        //Last Chance
        if (LC)
        {
            // This block relights Clarity and Coherence, the pair that UT3 and UT32 unlock once LC
            // is set.
            foreach (GameObject button in utiButtons)
            {
                if(button.name == "Last Chance")
                {
                    SelectedSkills(button);
                }
                else if(button.name == "Clarity")
                {
                    SkillsToSelect(button);
                }
                else if(button.name == "Coherence")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Clarity
        if (C)
        {
            foreach (GameObject button in utiButtons)
            {
                if (button.name == "Clarity")
                {
                    SelectedSkills(button);
                }
                else if (button.name == "Coherence")
                {
                    NotSelectedSkills(button);
                }
                else if (button.name == "Wave Dash")
                {
                    SkillsToSelect(button);
                }
                else if (button.name == "Time Capsule")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Coherence
        if (Co)
        {
            foreach (GameObject button in utiButtons)
            {
                if (button.name == "Coherence")
                {
                    SelectedSkills(button);
                }
                else if (button.name == "Clarity")
                {
                    NotSelectedSkills(button);
                }
                else if (button.name == "Wave Dash")
                {
                    SkillsToSelect(button);
                }
                else if (button.name == "Time Capsule")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Wave Dash
        if (WD)
        {
            foreach (GameObject button in utiButtons)
            {
                if(button.name == "Wave Dash")
                {
                    SelectedSkills(button);
                }
                else if(button.name == "Time Capsule")
                {
                    NotSelectedSkills(button);
                }
                else if(button.name == "Charge Gate")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Time Capsule
        if (TC)
        {
            foreach (GameObject button in utiButtons)
            {
                if (button.name == "Time Capsule")
                {
                    SelectedSkills(button);
                }
                else if (button.name == "Wave Dash")
                {
                    NotSelectedSkills(button);
                }
                else if (button.name == "Charge Gate")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Charge Gate
        if (CG)
        {
            foreach (GameObject button in utiButtons)
            {
                if(button.name == "Charge Gate")
                {
                    SelectedSkills(button);
                }
                else if(button.name == "Force Fighter")
                {
                    SkillsToSelect(button);
                }
                else if(button.name == "Tempo Fighter")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Force Fighter
        if (FF)
        {
            // This block and the next three use separate ifs instead of else-if. A name can match
            // at most one string, so the result is the same.
            foreach (GameObject button in utiButtons)
            {
                if (button.name == "Force Fighter")
                {
                    SelectedSkills(button);
                }
                if (button.name == "Tempo Fighter")
                {
                    NotSelectedSkills(button);
                }
                if (button.name == "Charging Power")
                {
                    SkillsToSelect(button);
                }
                if (button.name == "Charging Fire")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Tempo Fighter
        if (TF)
        {
            foreach (GameObject button in utiButtons)
            {
                if (button.name == "Tempo Fighter")
                {
                    SelectedSkills(button);
                }
                if (button.name == "Force Fighter")
                {
                    NotSelectedSkills(button);
                }
                if (button.name == "Charging Power")
                {
                    SkillsToSelect(button);
                }
                if (button.name == "Charging Fire")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Charging Power
        if (CP)
        {
            foreach (GameObject button in utiButtons)
            {
                if (button.name == "Charging Power")
                {
                    SelectedSkills(button);
                }
                if (button.name == "Charging Fire")
                {
                    NotSelectedSkills(button);
                }
                if (button.name == "Break the Machine")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Charging Fire
        if (CF)
        {
            foreach (GameObject button in utiButtons)
            {
                if (button.name == "Charging Fire")
                {
                    SelectedSkills(button);
                }
                if (button.name == "Charging Power")
                {
                    NotSelectedSkills(button);
                }
                if (button.name == "Break the Machine")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Break the Machine
        if (BtM)
        {
            foreach (GameObject button in utiButtons)
            {
                if (button.name == "Break the Machine")
                {
                    // Final utility node: only its own button changes.
                    SelectedSkills(button);
                }
            }
        }

        //Power Tree
        if (PUtV)
        {
            // The PUtV block darkens the rest of the power branch. The TB block is placed before
            // the Ab block, but as rivals only one of them ever runs.
            foreach (GameObject button in powButtons)
            {
                if(button.name == "Pump Up the Volume")
                {
                    SelectedSkills(button);
                }
                else if(button.name == "Afterburner")
                {
                    SkillsToSelect(button);
                }
                else if(button.name == "Triple Barrage")
                {
                    SkillsToSelect(button);
                }
                else if(button.name != "Image")
                {
                    NonSelectableSkills(button);
                }
            }
        }

        //Triple Barrage
        if (TB)
        {
            foreach (GameObject button in powButtons)
            {
                if (button.name == "Triple Barrage")
                {
                    SelectedSkills(button);
                }
                else if (button.name == "Afterburner")
                {
                    NotSelectedSkills(button);
                }
                else if (button.name == "Critical")
                {
                    SkillsToSelect(button);
                }
                else if (button.name == "Luck of the Draw")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Afterburner
        if (Ab)
        {
            foreach (GameObject button in powButtons)
            {
                if(button.name == "Afterburner")
                {
                    SelectedSkills(button);
                }
                else if(button.name == "Triple Barrage")
                {
                    NotSelectedSkills(button);
                }
                else if(button.name == "Critical")
                {
                    SkillsToSelect(button);
                }
                else if (button.name == "Luck of the Draw")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Critical
        if (Cr)
        {
            foreach (GameObject button in powButtons)
            {
                if (button.name == "Critical")
                {
                    SelectedSkills(button);
                }
                else if (button.name == "Luck of the Draw")
                {
                    NotSelectedSkills(button);
                }
                else if (button.name == "Doom Blades")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Luck of the Draw
        if (LotD)
        {
            foreach (GameObject button in powButtons)
            {
                if (button.name == "Luck of the Draw")
                {
                    SelectedSkills(button);
                }
                else if (button.name == "Critical")
                {
                    NotSelectedSkills(button);
                }
                else if (button.name == "Doom Blades")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Doom Blades
        if (DB)
        {
            foreach (GameObject button in powButtons)
            {
                if (button.name == "Doom Blades")
                {
                    SelectedSkills(button);
                }
                else if (button.name == "Chain Reaction")
                {
                    SkillsToSelect(button);
                }
                else if (button.name == "Lashing Blitz")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Chain Reaction
        if (CR)
        {
            // The Chain Reaction and Lashing Blitz blocks both relight the same three next-tier
            // buttons, matching PT6, PT62 and PT63, which accept either CR or LB.
            foreach (GameObject button in powButtons)
            {
                if (button.name == "Chain Reaction")
                {
                    SelectedSkills(button);
                }
                else if (button.name == "Lashing Blitz")
                {
                    NotSelectedSkills(button);
                }
                else if (button.name == "Phaser Laser")
                {
                    SkillsToSelect(button);
                }
                else if (button.name == "Enhanced Doom")
                {
                    SkillsToSelect(button);
                }
                else if (button.name == "Trip Mine")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Lashing Blitz
        if (LB)
        {
            foreach (GameObject button in powButtons)
            {
                if (button.name == "Lashing Blitz")
                {
                    SelectedSkills(button);
                }
                else if (button.name == "Chain Reaction")
                {
                    NotSelectedSkills(button);
                }
                else if (button.name == "Phaser Laser")
                {
                    SkillsToSelect(button);
                }
                else if (button.name == "Enhanced Doom")
                {
                    SkillsToSelect(button);
                }
                else if (button.name == "Trip Mine")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Trip Mine
        if (TM)
        {
            // The Trip Mine block comes before the Phaser Laser and Enhanced Doom blocks. These
            // are three rivals, so only one of the three runs and the order does not change the
            // result.
            foreach (GameObject button in powButtons)
            {
                if (button.name == "Trip Mine")
                {
                    SelectedSkills(button);
                }
                else if (button.name == "Phaser Laser")
                {
                    NotSelectedSkills(button);
                }
                else if (button.name == "Enhanced Doom")
                {
                    NotSelectedSkills(button);
                }
                else if (button.name == "Reactor Retaliation")
                {
                    SkillsToSelect(button);
                }
                else if (button.name == "Lethal Strikes")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Phaser Laser
        if (PL)
        {
            foreach (GameObject button in powButtons)
            {
                if (button.name == "Phaser Laser")
                {
                    SelectedSkills(button);
                }
                else if (button.name == "Enhanced Doom")
                {
                    NotSelectedSkills(button);
                }
                else if (button.name == "Trip Mine")
                {
                    NotSelectedSkills(button);
                }
                else if (button.name == "Reactor Retaliation")
                {
                    SkillsToSelect(button);
                }
                else if (button.name == "Lethal Strikes")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Enhanced Doom
        if (ED)
        {
            foreach (GameObject button in powButtons)
            {
                if (button.name == "Enhanced Doom")
                {
                    SelectedSkills(button);
                }
                else if (button.name == "Phaser Laser")
                {
                    NotSelectedSkills(button);
                }
                else if (button.name == "Trip Mine")
                {
                    NotSelectedSkills(button);
                }
                else if (button.name == "Reactor Retaliation")
                {
                    SkillsToSelect(button);
                }
                else if (button.name == "Lethal Strikes")
                {
                    SkillsToSelect(button);
                }
            }
        }

        //Lethal Strikes
        if (LS)
        {
            // Final power tier: the bought node is marked and its rival is shown as passed over,
            // with nothing further to unlock.
            foreach (GameObject button in powButtons)
            {
                if (button.name == "Lethal Strikes")
                {
                    SelectedSkills(button);
                }
                else if (button.name == "Reactor Retaliation")
                {
                    NotSelectedSkills(button);
                }
            }
        }

        //Reactor Retaliation
        if (RR)
        {
            foreach (GameObject button in powButtons)
            {
                if (button.name == "Reactor Retaliation")
                {
                    SelectedSkills(button);
                }
                else if (button.name == "Lethal Strikes")
                {
                    NotSelectedSkills(button);
                }
            }
        }
    }
}
