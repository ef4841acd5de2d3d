// Pieces the event scenes share: the judge, the camera, the athletes and rivals, the tap areas and
// the attempt header, as each event's scene holds them.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Parts
{
    /// <summary>The event's canvas, with the pause button.</summary>
    public static Transform Canvas(string name)
    {
        GameObject canvas = Kit.Ui(name, null);
        canvas.AddComponent<Canvas>();
        return canvas.transform;
    }

    /// <summary>Judge text and animator, and the three starter commands.</summary>
    public static void Judge(CompetitionControllerTrack competition, Transform canvas)
    {
        competition.JudgeText = Kit.Text("Judge", canvas);
        competition.JudgeAnimatorController = competition.JudgeText.gameObject.AddComponent<Animator>();
        Kit.Set(competition, "starterCommands", new[] { "ON YOUR MARKS", "GET SET", "GO!" });
    }

    /// <summary>The camera with its PID and the target object that frames the athletes.</summary>
    public static CameraController Camera<T>(CompetitionControllerTrack competition, BasePlayerController p1, BasePlayerController p2, bool isTechnical) where T : CameraTargetBehaviour
    {
        GameObject go = Kit.Obj("Main Camera");
        UnityEngine.Camera camera = go.AddComponent<UnityEngine.Camera>();
        camera.orthographicSize = 1.2f;
        CameraController controller = go.AddComponent<CameraController>();
        controller.myCamera = camera;
        controller.pid = new PID { pFactor = 3f, iFactor = 0f, dFactor = 0.1f };
        controller.animator = go.AddComponent<Animator>();
        controller.meta = competition.meta;
        controller.ThresholdY = 0.5f;
        T target = Kit.Obj("CameraTarget").AddComponent<T>();
        Kit.Set(target, "target1", p1.transform);
        Kit.Set(target, "target2", p2.transform);
        Kit.Set(target, "cameraControler", controller);
        Kit.Set(target, "isTechnical", isTechnical);
        controller.cameraTarget = target.transform;
        competition.cameraMan = controller;
        return controller;
    }

    /// <summary>
    /// An athlete: the controller on the parent (the object the competition moves), its animator on
    /// a child, which also holds the discipline's animation-event script A.
    /// </summary>
    public static T Athlete<T, A>(string name, bool isPlayer2, Transform meta, RuntimeAnimatorController controller = null) where T : BasePlayerController where A : MonoBehaviour
    {
        GameObject go = Kit.Obj(name);
        T player = go.AddComponent<T>();
        player.isPlayer2 = isPlayer2;
        player.meta = meta;
        GameObject body = Kit.Obj(name + "Animator", go.transform);
        player.animator = body.AddComponent<Animator>();
        player.animMale = controller ?? new RuntimeAnimatorController("male");
        player.animFemale = controller ?? new RuntimeAnimatorController("female");
        Kit.Set(body.AddComponent<A>(), "playerController", player);
        return player;
    }

    /// <summary>A rival: the ghost controller on the parent, its animator on a child.</summary>
    public static T Rival<T>(string name) where T : BaseGhostController
    {
        GameObject go = Kit.Obj(name);
        T ghost = go.AddComponent<T>();
        ghost.animator = Kit.Obj(name + "Animator", go.transform).AddComponent<Animator>();
        return ghost;
    }

    /// <summary>
    /// A pair of tap areas for one player (objects `TapLeft{suffix}` and `TapRight{suffix}`), each
    /// under the image it animates, sharing one InputDetector.
    /// </summary>
    public static void TapAreas(Transform parent, string suffix, BasePlayerController player, CompetitionControllerTrack competition, float x)
    {
        GameObject pair = Kit.Ui("Taps" + suffix, parent, x, -200);
        InputDetector detector = pair.AddComponent<InputDetector>();
        foreach (bool left in new[] { true, false })
        {
            GameObject area = Kit.Image("Area" + (left ? "Left" : "Right") + suffix, pair.transform, null, left ? -150 : 150, 0).gameObject;
            SlideGraphicController tap = Kit.Ui("Tap" + (left ? "Left" : "Right") + suffix, area.transform).AddComponent<SlideGraphicController>();
            Kit.Set(tap, "inputDetector", detector);
            Kit.Set(tap, "playerController", player);
            Kit.Set(tap, "isLeftButton", left);
            tap.competitionoController = competition;
        }
    }

    /// <summary>The header with the event's name and logo, the attempt and the mastery medals.</summary>
    public static void AttemptInfo(Transform canvas)
    {
        GameObject header = Kit.Ui("AttemptInfo", canvas, 0, 320);
        AttemptInfoController info = header.AddComponent<AttemptInfoController>();
        Kit.Set(info, "disciplineNameText", Kit.Text("AttemptDiscipline", header.transform));
        Kit.Set(info, "disciplineIcon", Kit.Image("AttemptLogo", header.transform));
        GameObject attempt = Kit.Ui("AttemptGroup", header.transform);
        Kit.Set(info, "attemptGroup", attempt);
        Kit.Set(info, "attemptText", Kit.Text("Attempt", attempt.transform));
        Material gray = new Material("locked");
        List<Image> medals = new List<Image>();
        for (int i = 1; i <= 6; i++)
        {
            Image medal = Kit.Image("AttemptMedal" + i, header.transform, "medal " + i);
            medal.material = gray;
            medals.Add(medal);
        }
        Kit.Set(info, "Medals", medals);
        Kit.Set(info, "GrayScaleMaterial", gray);
    }

    /// <summary>The level bar (level, experience and its fill) at the top of the screen.</summary>
    public static Transform LevelBar(Transform canvas)
    {
        GameObject levelBar = Kit.Ui("LevelBar", canvas, 0, 320);
        levelBar.AddComponent<Animator>();
        UILevelBar bar = levelBar.AddComponent<UILevelBar>();
        bar.barFill = Kit.Image("LevelBarFill", levelBar.transform, "level bar fill");
        bar.levelText = Kit.Text("LevelText", levelBar.transform);
        bar.experienceText = Kit.Text("ExperienceText", levelBar.transform);
        return levelBar.transform;
    }

    /// <summary>The rivals' behaviour per mastery tier, one data file per event.</summary>
    public static BehavioursHolderData Behaviours()
    {
        BehavioursHolderData data = ScriptableObject.CreateInstance<BehavioursHolderData>();
        data.Run100mTiers = Data.Load<List<Run100mTier>>("rivals-sprint.json");
        data.Hurdles110mTiers = Data.Load<List<Hurdles110mTier>>("rivals-hurdles.json");
        data.Swimming50mTiers = Data.Load<List<Swimming50mTier>>("rivals-swimming.json");
        data.RowingTiers = Data.Load<List<RowingTier>>("rivals-rowing.json");
        data.MiddleDistanceRunningTier = Data.Load<List<MiddleDistanceRunningTier>>("rivals-800m.json");
        data.JavelinThrowTiers = Data.Load<List<TechnicalTier>>("rivals-javelin.json");
        data.LongJumpTiers = Data.Load<List<TechnicalTier>>("rivals-longjump.json");
        data.PoleVaultTiers = Data.Load<List<TechnicalTier>>("rivals-polevault.json");
        data.WeightliftingTiers = Data.Load<List<TechnicalTier>>("rivals-weightlifting.json");
        return data;
    }

    /// <summary>The run-up in three 4-unit pieces with banners; the piece left behind is moved ahead.</summary>
    public static BackgroundController Track(BasePlayerController p1, BasePlayerController p2)
    {
        BackgroundController track = Kit.Obj("Track").AddComponent<BackgroundController>();
        track.Banners = new List<Sprite> { Kit.Sprite("banner 1"), Kit.Sprite("banner 2"), Kit.Sprite("banner 3") };
        track.Player1 = p1.transform;
        track.Player2 = p2.transform;
        track.BackgroundElements = new List<GameObject>();
        for (int k = 0; k < 3; k++)
        {
            GameObject piece = Kit.Obj("TrackPiece" + (k + 1), track.transform);
            piece.transform.position = new Vector3(4f * (k - 1), 0f, 0f);
            piece.AddComponent<SpriteRenderer>().sprite = Kit.Sprite("track");
            BackgroundElementData data = piece.AddComponent<BackgroundElementData>();
            data.ElementWidth = 4f;
            data.BannerHolders = Kit.Obj("Banners", piece.transform);
            Kit.Obj("Banner", data.BannerHolders.transform).AddComponent<SpriteRenderer>();
            track.BackgroundElements.Add(piece);
        }
        return track;
    }
}
