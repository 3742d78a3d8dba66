/*
 * Restores the hidden-object round from gamepoint flags each time the scene starts. First it picks
 * which of two item sets is active. Next it hides every object pair whose Loc_06_HO flag is
 * already checked. Last it walks nested stage tests to choose the HOText stage and hide the stage
 * items already found. SetVar is a public method that checks any flag by name.
 */
using UnityEngine;

public class Loc_06_HO : LocationBase
{
    /// <summary>
    /// Holds two items per stage for stages 1 to 7. When stage index k is current, items 0 to 2k-1
    /// are hidden. The serialized array from the scene replaces this default size.
    /// </summary>
    [SerializeField]
    GameObject[] _stageItem = new GameObject[14];
    /// <summary>
    /// Holds twelve pairs, and each Loc_06_HO flag hides one pair. The mapping does not follow flag
    /// numbers: HO4 hides 6 and 7, HO3 hides 8 and 9, and HO10 hides 10 and 11.
    /// </summary>
    [SerializeField]
    GameObject[] _stageItemPair = new GameObject[24];

    [SerializeField]
    HOText _hotext;
    [SerializeField]
    GameObject _setHO_01, _setHO_02;

    void Start ()
    {
        base.Start();

        // Both branches do the same thing. Set 2 shows as soon as the boot is held and stays after
        // round two is won. Otherwise neither object is touched, so the active states saved in the
        // scene remain.
        if (Gamepoint.Checked("loc05_zm01_add_Item_little_boot") && !Gamepoint.Checked("loc06_HO_02_WIN"))
        {
            _setHO_01.SetActive(false);
            _setHO_02.SetActive(true);
        }
        else if (Gamepoint.Checked("loc06_HO_02_WIN"))
        {
            _setHO_01.SetActive(false);
            _setHO_02.SetActive(true);
        }
        // The background loop starts 0.05 seconds after Start, as in the main location.
        AddTimer(0.05f, () =>
        {
            AudioManager.Instance.CreateRepeatableAudioSource("audio/Loc_06_back", 0f, 0f, 0f, 1f);
        });

        // Each pair is hidden by its own flag, independently of the other pairs and of the stage
        // logic below. A checked flag hides its pair even when its stage has not been reached.
        if (Gamepoint.Checked("Loc_06_HO0"))
        {
            _stageItemPair[0].SetActive(false);
            _stageItemPair[1].SetActive(false);

        }

        if (Gamepoint.Checked("Loc_06_HO1"))
        {
            _stageItemPair[2].SetActive(false);
            _stageItemPair[3].SetActive(false);
        }

        if (Gamepoint.Checked("Loc_06_HO2"))
        {
            _stageItemPair[4].SetActive(false);
            _stageItemPair[5].SetActive(false);
        }

        if (Gamepoint.Checked("Loc_06_HO4"))
        {
            _stageItemPair[6].SetActive(false);
            _stageItemPair[7].SetActive(false);
        }

        if (Gamepoint.Checked("Loc_06_HO3"))
        {
            _stageItemPair[8].SetActive(false);
            _stageItemPair[9].SetActive(false);
        }

        if (Gamepoint.Checked("Loc_06_HO10"))
        {
            _stageItemPair[10].SetActive(false);
            _stageItemPair[11].SetActive(false);
        }

        if (Gamepoint.Checked("Loc_06_HO5"))
        {
            _stageItemPair[12].SetActive(false);
            _stageItemPair[13].SetActive(false);
        }

        if (Gamepoint.Checked("Loc_06_HO11"))
        {
            _stageItemPair[14].SetActive(false);
            _stageItemPair[15].SetActive(false);
        }

        if (Gamepoint.Checked("Loc_06_HO8"))
        {
            _stageItemPair[16].SetActive(false);
            _stageItemPair[17].SetActive(false);
        }

        if (Gamepoint.Checked("Loc_06_HO6"))
        {
            _stageItemPair[18].SetActive(false);
            _stageItemPair[19].SetActive(false);
        }

        if (Gamepoint.Checked("Loc_06_HO9"))
        {
            _stageItemPair[20].SetActive(false);
            _stageItemPair[21].SetActive(false);
        }

        if (Gamepoint.Checked("Loc_06_HO7"))
        {
            _stageItemPair[22].SetActive(false);
            _stageItemPair[23].SetActive(false);
        }


        // A stage is complete only when both its Item_1 and Item_2 flags are checked. The first
        // stage missing either flag becomes CurrentStage. Example: all stage 1 and 2 flags are
        // checked but stage 3 Item_2 is missing, so GetStage(2) is used and stage items 0 to 3 are
        // hidden.
        if (!Gamepoint.Checked("loc06_HO_01_SetStage_1_Item_1") || !Gamepoint.Checked("loc06_HO_01_SetStage_1_Item_2"))
        {
            _hotext.CurrentStage = _hotext.GetStage(0);
        }
        else if (Gamepoint.Checked("loc06_HO_01_SetStage_1_Item_1") && Gamepoint.Checked("loc06_HO_01_SetStage_1_Item_2"))
        {
            if (!Gamepoint.Checked("loc06_HO_01_SetStage_2_Item_1") || !Gamepoint.Checked("loc06_HO_01_SetStage_2_Item_2"))
            {
                _hotext.CurrentStage = _hotext.GetStage(1);
                _stageItem[0].SetActive(false);
                _stageItem[1].SetActive(false);
            }
            else if (Gamepoint.Checked("loc06_HO_01_SetStage_2_Item_1") && Gamepoint.Checked("loc06_HO_01_SetStage_2_Item_2"))
            {
                if (!Gamepoint.Checked("loc06_HO_01_SetStage_3_Item_1") || !Gamepoint.Checked("loc06_HO_01_SetStage_3_Item_2"))
                {
                    _hotext.CurrentStage = _hotext.GetStage(2);
                    _stageItem[0].SetActive(false);
                    _stageItem[1].SetActive(false);
                    _stageItem[2].SetActive(false);
                    _stageItem[3].SetActive(false);
                }
                else if (Gamepoint.Checked("loc06_HO_01_SetStage_3_Item_1") && Gamepoint.Checked("loc06_HO_01_SetStage_3_Item_2"))
                {
                    if (!Gamepoint.Checked("loc06_HO_01_SetStage_4_Item_1") || !Gamepoint.Checked("loc06_HO_01_SetStage_4_Item_2"))
                    {
                        _hotext.CurrentStage = _hotext.GetStage(3);
                        _stageItem[0].SetActive(false);
                        _stageItem[1].SetActive(false);
                        _stageItem[2].SetActive(false);
                        _stageItem[3].SetActive(false);
                        _stageItem[4].SetActive(false);
                        _stageItem[5].SetActive(false);
                    }
                    else if (Gamepoint.Checked("loc06_HO_01_SetStage_4_Item_1") && Gamepoint.Checked("loc06_HO_01_SetStage_4_Item_2"))
                    {
                        if (!Gamepoint.Checked("loc06_HO_01_SetStage_5_Item_1") || !Gamepoint.Checked("loc06_HO_01_SetStage_5_Item_2"))
                        {
                            _hotext.CurrentStage = _hotext.GetStage(4);
                            _stageItem[0].SetActive(false);
                            _stageItem[1].SetActive(false);
                            _stageItem[2].SetActive(false);
                            _stageItem[3].SetActive(false);
                            _stageItem[4].SetActive(false);
                            _stageItem[5].SetActive(false);
                            _stageItem[6].SetActive(false);
                            _stageItem[7].SetActive(false);
                        }
                        else if (Gamepoint.Checked("loc06_HO_01_SetStage_5_Item_1") && Gamepoint.Checked("loc06_HO_01_SetStage_5_Item_2"))
                        {
                            if (!Gamepoint.Checked("loc06_HO_01_SetStage_6_Item_1") || !Gamepoint.Checked("loc06_HO_01_SetStage_6_Item_2"))
                            {
                                _hotext.CurrentStage = _hotext.GetStage(5);
                                _stageItem[0].SetActive(false);
                                _stageItem[1].SetActive(false);
                                _stageItem[2].SetActive(false);
                                _stageItem[3].SetActive(false);
                                _stageItem[4].SetActive(false);
                                _stageItem[5].SetActive(false);
                                _stageItem[6].SetActive(false);
                                _stageItem[7].SetActive(false);
                                _stageItem[8].SetActive(false);
                                _stageItem[9].SetActive(false);
                            }
                            else if (Gamepoint.Checked("loc06_HO_01_SetStage_6_Item_1") && Gamepoint.Checked("loc06_HO_01_SetStage_6_Item_2"))
                            {
                                // Stage 7 uses a single flag. When it is set and the round is won,
                                // every stage item is hidden and CurrentStage is not assigned here.
                                if (!Gamepoint.Checked("loc06_HO_01_SetStage_7_Item_1") || !Gamepoint.Checked("loc06_HO_01_WIN"))
                                {
                                    // Example: the stage 7 flag is checked but the win flag is
                                    // not. GetStage(6) stays current and items 0 to 11 are hidden,
                                    // which leaves items 12 and 13 to find.
                                    _hotext.CurrentStage = _hotext.GetStage(6);
                                    _stageItem[0].SetActive(false);
                                    _stageItem[1].SetActive(false);
                                    _stageItem[2].SetActive(false);
                                    _stageItem[3].SetActive(false);
                                    _stageItem[4].SetActive(false);
                                    _stageItem[5].SetActive(false);
                                    _stageItem[6].SetActive(false);
                                    _stageItem[7].SetActive(false);
                                    _stageItem[8].SetActive(false);
                                    _stageItem[9].SetActive(false);
                                    _stageItem[10].SetActive(false);
                                    _stageItem[11].SetActive(false);
                                }
                                else if (Gamepoint.Checked("loc06_HO_01_SetStage_7_Item_1"))
                                {
                                    _stageItem[0].SetActive(false);
                                    _stageItem[1].SetActive(false);
                                    _stageItem[2].SetActive(false);
                                    _stageItem[3].SetActive(false);
                                    _stageItem[4].SetActive(false);
                                    _stageItem[5].SetActive(false);
                                    _stageItem[6].SetActive(false);
                                    _stageItem[7].SetActive(false);
                                    _stageItem[8].SetActive(false);
                                    _stageItem[9].SetActive(false);
                                    _stageItem[10].SetActive(false);
                                    _stageItem[11].SetActive(false);
                                    _stageItem[12].SetActive(false);
                                    _stageItem[13].SetActive(false);
                                }

                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Callers can check a flag by name, including the Loc_06_HO and SetStage flags that Start
    /// reads on the next load.
    /// </summary>
    public void SetVar(string name)
    {
        Gamepoint.Check(name);
    }
}
