// Scene 8: the rowing. The lake runs along x: four lanes start at x = 0 and finish Distance units
// on (meta), with a start flag, a holding guy and a finish flag per lane, the start lamp above the
// lanes and the bikers on the bank. Each player rows by swiping along a strip of five cells.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class RowingScene
{
    private const float Distance = 30f;

    public static void Build()
    {
        GameObject root = Kit.Obj("CompetitionController");
        CompetitionControllerRowing competition = root.AddComponent<CompetitionControllerRowing>();
        competition.meta = Kit.Obj("Meta").transform;
        competition.meta.position = new Vector3(Distance, 0f, 0f);
        competition.StartPositions = Parts.Lanes();
        Kit.Obj("Background").AddComponent<SpriteRenderer>().sprite = Kit.Sprite("lake");
        competition.lampAnimator = Kit.Obj("Lamp").AddComponent<Animator>();
        competition.flagsAndHolding = Lanes(competition.StartPositions.Count, out competition.holdingGuysAnimator);

        PlayerControllerRowing p1 = Boat("Player1", false, competition.meta);
        PlayerControllerRowing p2 = Boat("Player2", true, competition.meta);
        Parts.Players(competition, p1, p2);
        Parts.Rivals<GhostControllerRowing>(competition);
        Bikers(competition.meta, p1);

        Transform canvas = Parts.Canvas("Canvas");
        Parts.Judge(competition, canvas);
        Parts.RaceUI<UISwimming>(competition, canvas, p1, p2, (parent, suffix, player, x) => Strip(parent, suffix, (PlayerControllerRowing)player, x));
        Parts.AttemptInfo(canvas);
        Parts.Camera<CameraTargetBehaviour>(competition, p1, p2, false);
    }

    private static PlayerControllerRowing Boat(string name, bool isPlayer2, Transform meta)
    {
        PlayerControllerRowing boat = Parts.Athlete<PlayerControllerRowing, RowingAnimator>(name, isPlayer2, meta);
        boat.accelerationFactor = 0.03f;
        boat.dragFactor = 0.5f;
        return boat;
    }

    /// <summary>
    /// Per lane (index = the lane's place in StartPositions): start flag, holding guy and finish
    /// flag, with the flag of each country in Country order.
    /// </summary>
    private static FlagsAndHoldingRowing Lanes(int lanes, out Animator[] holdingGuysAnimator)
    {
        FlagsAndHoldingRowing flags = Kit.Obj("FlagsAndHolding").AddComponent<FlagsAndHoldingRowing>();
        List<Sprite> sprites = new List<Sprite>();
        foreach (Country country in System.Enum.GetValues(typeof(Country)))
        {
            sprites.Add(ResourcesHolder.Instance.GetFlagForCountry(country));
        }
        List<GameObject> starts = new List<GameObject>(), finishes = new List<GameObject>(), guys = new List<GameObject>();
        holdingGuysAnimator = new Animator[lanes];
        for (int i = 0; i < lanes; i++)
        {
            starts.Add(Kit.Obj("StartFlag" + (i + 1), flags.transform));
            starts[i].AddComponent<SpriteRenderer>();
            finishes.Add(Kit.Obj("FinishFlag" + (i + 1), flags.transform));
            finishes[i].AddComponent<SpriteRenderer>();
            GameObject guy = Kit.Obj("HoldingGuy" + (i + 1), flags.transform);
            holdingGuysAnimator[i] = guy.AddComponent<Animator>();
            guys.Add(guy);
        }
        Kit.Set(flags, "flagsSprite", sprites);
        Kit.Set(flags, "flagsObjectStart", starts);
        Kit.Set(flags, "flagsObjectFinish", finishes);
        Kit.Set(flags, "holdingGuys", guys);
        return flags;
    }

    /// <summary>Three groups of bikers on the bank above the lanes, made from a biker prefab.</summary>
    private static void Bikers(Transform finish, PlayerControllerRowing p1)
    {
        BikersController bikers = Kit.Obj("Bikers").AddComponent<BikersController>();
        bikers.bikersPrefab = Engine.NewPrefab("Biker");
        bikers.bikersPrefab.AddComponent<Animator>();
        bikers.bikersGroup = new GameObject[3];
        for (int i = 0; i < bikers.bikersGroup.Length; i++)
        {
            bikers.bikersGroup[i] = Kit.Obj("BikersGroup" + (i + 1), bikers.transform);
            bikers.bikersGroup[i].transform.position = new Vector3(0f, 0.55f, 0f);
        }
        bikers.finishLine = finish;
        bikers.bikersPositionY = new[] { 0f, 0.04f, 0.08f };
        bikers.playerP1 = p1;
    }

    /// <summary>
    /// A player's swipe strip: the supervisor, the strip's frame, and the panel with its five cells
    /// `Stroke1{suffix}` to `Stroke5{suffix}`, swiped in order.
    /// </summary>
    private static void Strip(Transform parent, string suffix, PlayerControllerRowing player, float x)
    {
        GameObject group = Kit.Ui("Rowing" + suffix, parent, x, -250);
        group.AddComponent<RowingPanelSupervisor>().playerController = player;
        Image frame = Kit.Image("Strip" + suffix, group.transform, "swipe strip");
        GameObject panel = Kit.Ui("Strokes" + suffix, frame.transform);
        panel.AddComponent<RowingSwipingPanelController>();
        for (int i = 0; i < 5; i++)
        {
            Kit.Image("Stroke" + (i + 1) + suffix, panel.transform, null, -200 + 100 * i, 0).gameObject.AddComponent<RowingSwipingPanelElementController>();
        }
    }
}
