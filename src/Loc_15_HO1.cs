/*
 * Hidden-object scene with multi-step finds: two newspaper clicks in turn, choosing the knife and
 * then cutting the orange, and feeding the bird. Each step sets a point. Hint checks those points
 * in order and points at the zone of the first unfinished step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Loc_15_HO1 : HODefault
{
    public GameObject feedInBirdhouse;
    public GameObject orangeHalf;

    [SerializeField]
    private Transform _newspaperZone1;
    [SerializeField]
    private Transform _newspaperZone2;
    [SerializeField]
    private Transform _knifeZone1;
    /// <summary>
    /// These zones are passed together to HintHO for the cut-orange step.
    /// </summary>
    [SerializeField]
    private List<Transform> _knifeAndOrangeZone;
    [SerializeField]
    private List<Transform> _birdHouseZone;

    public override void Start()
    {
        base.Start();
    }

    public void CLICK_1_newspaper1()
    {
        Gamepoint.Check("loc15_ho01_click_1_newspaper1");
        FadeOut("CLICK_1_newspaper1", 0.5f);
        // The second newspaper appears only after the first is clicked, so the pair is done in
        // order.
        FadeIn("CLICK_1_newspaper2", 0.5f);
    }

    public void CLICK_1_newspaper2()
    {
        Gamepoint.Check("loc15_ho01_click_1_newspaper2");
        FadeOut("CLICK_1_newspaper2", 0.5f);
        FadeIn("CLICK_1_newspapers_cap", 0.5f);
    }

    public void PutFeedInBirdHouse()
    {
        // The guard makes feeding happen once. The feed object is enabled outright, while the bird
        // fades in.
        if (CursorItem("feed") && !GamepointManager.Instance.Checked("loc15_ho01_put_feed_in_birdhouse"))
        {
            GamepointManager.Instance.Check("loc15_ho01_put_feed_in_birdhouse");
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            feedInBirdhouse.SetActive(true);
            FadeIn("1_bird", 0.5f);
        }
    }

    public void ChooseKnife()
    {
        Gamepoint.Check("loc15_ho01_choose_knife");
        FadeOut("knife", 0.5f);
        FadeIn("anim_knife", 0.5f);
    }

    public void CutOrange()
    {
        // The guard makes the cut happen once. The orange half is enabled, and the whole orange
        // and the knife animation fade.
        if (!GamepointManager.Instance.Checked("loc15_ho01_cut_orange"))
        {
            GamepointManager.Instance.Check("loc15_ho01_cut_orange");
            orangeHalf.SetActive(true);
            FadeOut("orange", 0.5f);
            FadeOut("anim_knife", 0.5f);
        }
    }

    protected override void Hint(object sender, EventArgs e)
    {
        // Runs the base hint first. Once all five points are set, no hint specific to this scene
        // is added.
        base.Hint(sender, e);
        if (!Gamepoint.Checked("loc15_ho01_click_1_newspaper1"))
        {
            UIHintController.Instance.HintHO(_newspaperZone1);
        }
        else if (!Gamepoint.Checked("loc15_ho01_click_1_newspaper2"))
        {
            UIHintController.Instance.HintHO(_newspaperZone2);
        }
        else if (!Gamepoint.Checked("loc15_ho01_choose_knife"))
        {
            UIHintController.Instance.HintHO(_knifeZone1);
        }
        else if (!Gamepoint.Checked("loc15_ho01_cut_orange"))
        {
            UIHintController.Instance.HintHO(_knifeAndOrangeZone);
        }
        else if (!Gamepoint.Checked("loc15_ho01_put_feed_in_birdhouse"))
        {
            UIHintController.Instance.HintHO(_birdHouseZone);
        }
    }
}
