// Pieces the event scenes share: the lanes, the athletes and rivals, the judge, the camera, the
// race and attempt panels, the tap areas and the headers, as each event's scene holds them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Parts
{
    /// <summary>The event's canvas.</summary>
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

    /// <summary>
    /// The camera with its PID and the target object (T) that frames the athletes, both starting at
    /// startX. The PID's output is the camera's step in a frame, so it takes a fraction of the gap
    /// and settles.
    /// </summary>
    public static CameraController Camera<T>(CompetitionControllerTrack competition, BasePlayerController p1, BasePlayerController p2, bool isTechnical, float startX = 0f) where T : MonoBehaviour
    {
        GameObject go = Kit.Obj("Main Camera");
        go.transform.position = new Vector3(startX, 0f, 0f);
        UnityEngine.Camera camera = go.AddComponent<UnityEngine.Camera>();
        camera.orthographicSize = 1.2f;
        CameraController controller = go.AddComponent<CameraController>();
        controller.myCamera = camera;
        controller.pid = new PID { pFactor = 0.1f };
        controller.animator = go.AddComponent<Animator>();
        controller.meta = competition.meta;
        controller.ThresholdY = 0.5f;
        T target = Kit.Obj("CameraTarget").AddComponent<T>();
        target.transform.position = go.transform.position;
        Kit.Set(target, "target1", p1.transform);
        Kit.Set(target, "target2", p2.transform);
        Kit.Set(target, "cameraControler", controller);
        Kit.Set(target, "isTechnical", isTechnical);
        controller.cameraTarget = target.transform;
        competition.cameraMan = controller;
        return controller;
    }

    /// <summary>The four lanes' start positions, lane 0 on top, all at x = 0.</summary>
    public static List<Vector3> Lanes()
    {
        return new List<Vector3> { new Vector3(0f, 0.3f, 0f), new Vector3(0f, 0.1f, 0f), new Vector3(0f, -0.1f, 0f), new Vector3(0f, -0.3f, 0f) };
    }

    /// <summary>The players' animators, as the competition holds them.</summary>
    public static void Players(CompetitionControllerTrack competition, BasePlayerController p1, BasePlayerController p2)
    {
        Kit.Set(competition, "p1", p1.animator);
        Kit.Set(competition, "p2", p2.animator);
    }

    /// <summary>The three rivals (objects `Rival1` to `Rival3`), their animators handed to the competition.</summary>
    public static T[] Rivals<T>(CompetitionControllerTrack competition) where T : BaseGhostController
    {
        T[] rivals = new T[3];
        Animator[] ghosts = new Animator[rivals.Length];
        for (int i = 0; i < rivals.Length; i++)
        {
            rivals[i] = Rival<T>("Rival" + (i + 1));
            ghosts[i] = rivals[i].animator;
        }
        Kit.Set(competition, "ghosts", ghosts);
        return rivals;
    }

    /// <summary>
    /// A race's panel T (UI100M, UIHurdles and UISwimming hold the same fields) with the pause
    /// button: one player's panel with the timer, the speed gauge and player 1's controls, and the
    /// two players' panel with both timers, gauges and both players' controls (suffixes P1, P2).
    /// </summary>
    public static T RaceUI<T>(CompetitionControllerTrack competition, Transform canvas, BasePlayerController p1, BasePlayerController p2, System.Action<Transform, string, BasePlayerController, float> controls) where T : UICompetition
    {
        T ui = Kit.Ui("RaceUI", canvas).AddComponent<T>();
        competition.ui = ui;
        Kit.Button("PauseButton", canvas, ui, "ButtonPause");
        GameObject single = Kit.Ui("PanelSingle", ui.transform);
        Kit.Set(ui, "panelSingle", single);
        Kit.Set(ui, "panelSingleAnim", single.AddComponent<Animator>());
        Kit.Set(ui, "timerText", Kit.Text("Timer", single.transform));
        Kit.Set(ui, "speedometerFill", Kit.Image("Speed", single.transform, "speedometer"));
        controls(single.transform, "", p1, 0);
        GameObject both = Kit.Ui("PanelDouble", ui.transform);
        Kit.Set(ui, "panelDouble", both);
        Kit.Set(ui, "panelDoubleAnim", both.AddComponent<Animator>());
        Kit.Set(ui, "timerTextP1", Kit.Text("TimerP1", both.transform));
        Kit.Set(ui, "timerTextP2", Kit.Text("TimerP2", both.transform));
        Kit.Set(ui, "speedometerFillP1", Kit.Image("SpeedP1", both.transform, "speedometer"));
        Kit.Set(ui, "speedometerFillP2", Kit.Image("SpeedP2", both.transform, "speedometer"));
        controls(both.transform, "P1", p1, -320);
        controls(both.transform, "P2", p2, 320);
        return ui;
    }

    /// <summary>A technical event's judge: its words on the canvas, the judge himself beside the line.</summary>
    public static void LineJudge(CompetitionControllerTrack competition, Transform canvas, string name, string sprite, Vector3 position)
    {
        competition.JudgeText = Kit.Text("Judge", canvas);
        GameObject judge = Kit.Obj(name);
        judge.transform.position = position;
        judge.AddComponent<SpriteRenderer>().sprite = Kit.Sprite(sprite);
        competition.JudgeAnimatorController = judge.AddComponent<Animator>();
    }

    /// <summary>
    /// Player n's panel in a technical event (UIJavelinThrow, UILongJump and UIPoleVault hold the
    /// same fields): the speed gauge, the result text, the two tap areas and the action button,
    /// held (pressed) and let go (released). Only the active player's panel shows, so both panels
    /// name their tap areas and button alike. Returns the button.
    /// </summary>
    public static GameObject TechnicalPanel(UICompetition ui, int n, string text, BasePlayerController athlete, CompetitionControllerTrack competition, string button, string pressed, string released)
    {
        string p = "P" + n;
        GameObject panel = Kit.Ui("PanelPlayer" + n, ui.transform);
        Kit.Set(ui, "PanelPlayer" + n, panel);
        Kit.Set(ui, "PanelPlayer" + n + "Anim", panel.AddComponent<Animator>());
        Kit.Set(ui, "speedometerFill" + p, Kit.Image("Speed" + p, panel.transform, "speedometer", -450, 250));
        Kit.Set(ui, "distance" + p, Kit.Text(text + p, panel.transform));
        TapAreas(panel.transform, "", athlete, competition, -300);
        GameObject action = Kit.Image(button, panel.transform, button.ToLowerInvariant(), 400, -200).gameObject;
        Kit.Trigger(action, EventTriggerType.PointerDown, athlete, pressed);
        Kit.Trigger(action, EventTriggerType.PointerUp, athlete, released);
        return action;
    }

    /// <summary>The results table between attempts and the tap for the next attempt.</summary>
    public static void AttemptResults(UICompetition ui, Transform canvas)
    {
        Kit.Set(ui, "results", OverlayScene.ResultsTable(canvas));
        Kit.Set(ui, "TapToContinue", Kit.Button("TapToContinue", canvas, ui, "ButtonTapForNextAttempt", sprite: "tap to continue").gameObject);
    }

    /// <summary>The angle gauge, hidden until the button is held: one arrow picture per 15 degrees.</summary>
    public static GradientDegreesController AngleGauge(Transform canvas)
    {
        GameObject graph = Kit.Ui("AngleGraph", canvas, 300, 100, false);
        GradientDegreesController gauge = graph.AddComponent<GradientDegreesController>();
        Kit.Set(gauge, "backgroundImage", Kit.Image("AngleBackground", graph.transform, "angle gauge"));
        Kit.Set(gauge, "baseImage", Kit.Image("AngleBase", graph.transform));
        Image arrow = Kit.Image("AngleArrow", graph.transform);
        Kit.Set(gauge, "arrowImage", arrow);
        Kit.Set(gauge, "arrowTransform", arrow.transform);
        Kit.Set(gauge, "degreesText", Kit.Text("Degrees", graph.transform));
        Kit.Set(gauge, "degreeSign", Kit.Image("DegreeSign", graph.transform));
        List<Sprite> arrows = new List<Sprite>();
        for (int i = 0; i < 7; i++)
        {
            arrows.Add(Kit.Sprite("angle " + (i * 15) + "-" + (i * 15 + 15)));
        }
        Kit.Set(gauge, "arrowSprites", arrows);
        return gauge;
    }

    /// <summary>
    /// An athlete: the controller on the parent (the object the competition moves), its animator on
    /// a child, which also holds the discipline's animation-event script A. Every event gives it a
    /// breakingtime of 2 s.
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
        player.breakingtime = 2f;
        Kit.Set(body.AddComponent<A>(), "playerController", player);
        return player;
    }

    /// <summary>A rival: the ghost controller on the parent, its animator on a child.</summary>
    private static T Rival<T>(string name) where T : BaseGhostController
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

    /// <summary>
    /// The ground in three pieces of the given width from firstX (objects `{name}Piece1` to
    /// `{name}Piece3`, with the sprite, if any), each with a banner; the piece the two followed
    /// objects leave behind is moved ahead.
    /// </summary>
    public static C Track<C, D>(string name, Transform follow1, Transform follow2, float firstX, float width, string sprite = null) where C : BackgroundController where D : BackgroundElementData
    {
        C track = Kit.Obj(name).AddComponent<C>();
        track.Banners = new List<Sprite> { Kit.Sprite("banner 1"), Kit.Sprite("banner 2"), Kit.Sprite("banner 3") };
        track.Player1 = follow1;
        track.Player2 = follow2;
        track.BackgroundElements = new List<GameObject>();
        for (int k = 0; k < 3; k++)
        {
            GameObject piece = Kit.Obj(name + "Piece" + (k + 1), track.transform);
            piece.transform.position = new Vector3(firstX + width * k, 0f, 0f);
            if (sprite != null)
            {
                piece.AddComponent<SpriteRenderer>().sprite = Kit.Sprite(sprite);
            }
            D data = piece.AddComponent<D>();
            data.ElementWidth = width;
            data.BannerHolders = Kit.Obj("Banners", piece.transform);
            Kit.Obj("Banner", data.BannerHolders.transform).AddComponent<SpriteRenderer>();
            track.BackgroundElements.Add(piece);
        }
        return track;
    }
}
