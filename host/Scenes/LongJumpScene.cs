// Scene 6: the long jump. The run-up goes along x from 0 to the take-off line (meta) at x = 7; the
// ground is at y = -0.281 (where the code keeps the shadow). Distances count from the line at
// 1.70664 units per 10 m (the code's scale), and inGameMeter follows that scale, so the jumper flies
// under real gravity; a light tail wind pushes the flight.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class LongJumpScene
{
    private const float Unit = 0.170664f;
    private const float Ground = -0.281f;
    private const float Line = 7f;

    public static void Build()
    {
        GameObject root = Kit.Obj("CompetitionController");
        CompetitionControllerLongJump competition = root.AddComponent<CompetitionControllerLongJump>();
        competition.isTechnical = true;
        competition.inGameMeter = Unit;
        competition.windForce = new Vector2(0.1f, 0f);
        competition.meta = Kit.Obj("TakeOffLine").transform;
        competition.meta.position = new Vector3(Line, Ground, 0f);
        competition.meta.gameObject.AddComponent<SpriteRenderer>().sprite = Kit.Sprite("take-off board");
        competition.groundLevel = Kit.Obj("GroundLevel").transform;
        competition.groundLevel.position = new Vector3(0f, Ground, 0f);

        PlayerControllerLongJump p1 = Jumper("Player1", false, competition.meta);
        PlayerControllerLongJump p2 = Jumper("Player2", true, competition.meta);
        Kit.Set(competition, "p1", p1.animator);
        Kit.Set(competition, "p2", p2.animator);

        Transform canvas = Parts.Canvas("Canvas");
        competition.JudgeText = Kit.Text("Judge", canvas);
        GameObject judge = Kit.Obj("LineJudge");
        judge.transform.position = new Vector3(Line + 0.5f, Ground, 0f);
        judge.AddComponent<SpriteRenderer>().sprite = Kit.Sprite("line judge");
        competition.JudgeAnimatorController = judge.AddComponent<Animator>();

        UILongJump ui = Kit.Ui("JumpUI", canvas).AddComponent<UILongJump>();
        competition.ui = ui;
        Kit.Button("PauseButton", canvas, ui, "ButtonPause");
        ui.PanelPlayer1 = Panel(ui, "P1", p1, competition, out ui.PanelPlayer1Anim, out ui.speedometerFillP1, out ui.distanceP1);
        ui.PanelPlayer2 = Panel(ui, "P2", p2, competition, out ui.PanelPlayer2Anim, out ui.speedometerFillP2, out ui.distanceP2);
        Kit.Set(ui, "graphController", Graph(canvas));
        Kit.Set(ui, "results", OverlayScene.ResultsTable(canvas));
        ui.TapToContinue = Kit.Button("TapToContinue", canvas, ui, "ButtonTapForNextAttempt").gameObject;
        ui.TapToContinue.GetComponent<Image>().sprite = Kit.Sprite("tap to continue");
        Parts.AttemptInfo(canvas);

        CameraController camera = Parts.Camera<LongJumpCameraTargetBehaviour>(competition, p1, p2, true);
        // The PID's output is a step per frame: a fraction of the gap, so that it settles.
        camera.pid = new PID { pFactor = 0.1f };
        // Where the target frames the jumper at the start, so the camera follows at once.
        float startX = 0.5f + 0.8333f * Screen.height / Screen.width / 4f;
        camera.transform.position = new Vector3(startX, 0f, 0f);
        camera.cameraTarget.position = camera.transform.position;

        competition.bgController = Background(p1, p2);
    }

    /// <summary>
    /// A jumper with the clips that show how a foul at take-off ends: the fall, or the easter egg's
    /// fall.
    /// </summary>
    private static PlayerControllerLongJump Jumper(string name, bool isPlayer2, Transform meta)
    {
        RuntimeAnimatorController clips = new RuntimeAnimatorController("long jumper");
        clips.AddState("Idle", 1f, true);
        clips.AddState("Fail", 1f);
        clips.AddState("FailEasterEgg", 2f);
        clips.AnyStateOnTrigger("Fail", "Fail");
        clips.AnyStateOnTrigger("FailEasterEgg", "FailEasterEgg");
        PlayerControllerLongJump player = Parts.Athlete<PlayerControllerLongJump, LongJumpAnimator>(name, isPlayer2, meta, clips);
        player.transform.position = new Vector3(0f, Ground, 0f);
        player.ShadowTransform = Kit.Obj(name + "Shadow", player.transform).transform;
        player.ShadowTransform.gameObject.AddComponent<SpriteRenderer>().sprite = Kit.Sprite("shadow");
        // About 10 m/s from 10 taps a second; the take-off keeps that speed.
        player.accelerationFactor = 0.18f;
        player.dragFactor = 1f;
        player.breakingtime = 2f;
        player.jumpMultiplier = 1.25f;
        player.angleSpeed = 60f;
        // Slow motion for a take-off near 45 degrees, fast and within 2 m of the line.
        player.minAngle = 40f;
        player.maxAngle = 50f;
        player.speedThreshold = 1.3f;
        player.minDistance = 0.35f;
        player.targetTimescale = 0.3f;
        player.slowDownDuration = 0.4f;
        player.slowDownSpeed = 0.3f;
        player.speedUpDuration = 0.6f;
        player.speedUpSpeed = 0.5f;
        return player;
    }

    /// <summary>
    /// A player's panel: speed, distance, the two tap areas and the jump button (held to raise the
    /// angle, released to jump). Only the jumper's panel is active, so both panels name their tap
    /// areas and jump button alike.
    /// </summary>
    private static GameObject Panel(UILongJump ui, string player, PlayerControllerLongJump jumper, CompetitionControllerTrack competition, out Animator anim, out Image speed, out TextMeshProUGUI distance)
    {
        GameObject panel = Kit.Ui("PanelPlayer" + player.Substring(1), ui.transform);
        anim = panel.AddComponent<Animator>();
        speed = Kit.Image("Speed" + player, panel.transform, "speedometer", -450, 250);
        distance = Kit.Text("Distance" + player, panel.transform);
        Parts.TapAreas(panel.transform, "", jumper, competition, -300);
        GameObject jumpButton = Kit.Image("Jump", panel.transform, "jump", 400, -200).gameObject;
        Kit.Trigger(jumpButton, EventTriggerType.PointerDown, jumper, "JumpButtonPressed");
        Kit.Trigger(jumpButton, EventTriggerType.PointerUp, jumper, "JumpButtonReleased");
        return panel;
    }

    /// <summary>The angle gauge, hidden until the jump button is held: one arrow picture per 15 degrees.</summary>
    private static GradientDegreesController Graph(Transform canvas)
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
        for (int i = 0; i < 6; i++)
        {
            arrows.Add(Kit.Sprite("angle " + (i * 15) + "-" + (i * 15 + 15)));
        }
        Kit.Set(gauge, "arrowSprites", arrows);
        return gauge;
    }

    /// <summary>
    /// The track and the pit in three 4-unit pieces with banners (the piece left behind is moved
    /// ahead), and the players' best marks, which count from the line.
    /// </summary>
    private static BackgroundController Background(PlayerControllerLongJump p1, PlayerControllerLongJump p2)
    {
        BackgroundController track = Parts.Track(p1, p2);
        track.meter1posX = Line;
        track.pointsPerMeter = Unit;
        track.bestMarkP1 = BestMark("BestMarkP1", track.transform, "best mark P1");
        track.bestMarkP2 = BestMark("BestMarkP2", track.transform, "best mark P2");
        return track;
    }

    private static Transform BestMark(string name, Transform parent, string sprite)
    {
        GameObject mark = Kit.Obj(name, parent);
        mark.transform.localPosition = new Vector3(-999f, Ground, 0f);
        mark.AddComponent<SpriteRenderer>().sprite = Kit.Sprite(sprite);
        return mark.transform;
    }
}
