// Scene 6: the long jump. The run-up goes along x from 0 to the take-off line (meta) at x = 7; the
// ground is at y = -0.281 (where the code keeps the shadow). Distances count from the line at
// 1.70664 units per 10 m (the code's scale), and inGameMeter follows that scale, so the jumper flies
// under real gravity; a light tail wind pushes the flight.
using UnityEngine;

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
        Parts.Players(competition, p1, p2);

        Transform canvas = Parts.Canvas("Canvas");
        Parts.LineJudge(competition, canvas, "LineJudge", "line judge", new Vector3(Line + 0.5f, Ground, 0f));

        UILongJump ui = Kit.Ui("JumpUI", canvas).AddComponent<UILongJump>();
        competition.ui = ui;
        Kit.Button("PauseButton", canvas, ui, "ButtonPause");
        // The jump button is held to raise the angle and released to jump.
        Parts.TechnicalPanel(ui, 1, "Distance", p1, competition, "Jump", "JumpButtonPressed", "JumpButtonReleased");
        Parts.TechnicalPanel(ui, 2, "Distance", p2, competition, "Jump", "JumpButtonPressed", "JumpButtonReleased");
        Kit.Set(ui, "graphController", Parts.AngleGauge(canvas));
        Parts.AttemptResults(ui, canvas);
        Parts.AttemptInfo(canvas);

        // The camera starts where the target frames the jumper, so it follows at once.
        Parts.Camera<LongJumpCameraTargetBehaviour>(competition, p1, p2, true, 0.5f + 0.8333f * Screen.height / Screen.width / 4f);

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
    /// The track and the pit in three 4-unit pieces with banners (the piece left behind is moved
    /// ahead), and the players' best marks, which count from the line.
    /// </summary>
    private static BackgroundController Background(PlayerControllerLongJump p1, PlayerControllerLongJump p2)
    {
        BackgroundController track = Parts.Track<BackgroundController, BackgroundElementData>("Track", p1.transform, p2.transform, -4f, 4f, "track");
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
