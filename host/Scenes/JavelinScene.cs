// Scene 5: the javelin. The run-up goes along x from 0 to the foul line (meta) at x = 10; the ground
// is at y = -0.6. Distances count from the line at 2.8444 units per 10 m (the code's scale), and
// inGameMeter follows that scale, so the javelin flies under real gravity.
using TMPro;
using UnityEngine;

public static class JavelinScene
{
    private const float Unit = 0.28444f;
    private const float Ground = -0.6f;

    public static void Build()
    {
        GameObject root = Kit.Obj("CompetitionController");
        CompetitionControllerJavelinThrow competition = root.AddComponent<CompetitionControllerJavelinThrow>();
        competition.isTechnical = true;
        competition.inGameMeter = Unit;
        competition.meta = Kit.Obj("FoulLine").transform;
        competition.meta.position = new Vector3(10f, Ground, 0f);
        competition.groundLevel = Kit.Obj("GroundLevel").transform;
        competition.groundLevel.position = new Vector3(0f, Ground, 0f);

        Transform hand1, hand2;
        PlayerControllerJavelinThrow p1 = Thrower("Player1", false, competition.meta, out hand1);
        PlayerControllerJavelinThrow p2 = Thrower("Player2", true, competition.meta, out hand2);
        Parts.Players(competition, p1, p2);

        JavelinController javelin = Kit.Obj("Javelin").AddComponent<JavelinController>();
        javelin.gameObject.AddComponent<SpriteRenderer>().sprite = Kit.Sprite("javelin");
        javelin.playerP1 = p1;
        javelin.playerP2 = p2;
        javelin.handP1 = hand1;
        javelin.handP2 = hand2;
        javelin.transform.position = javelin.handP1.position;
        foreach (PlayerControllerJavelinThrow p in new[] { p1, p2 })
        {
            p.javelinController = javelin;
            Kit.Set(p.animator.GetComponent<JavelinThrowAnimator>(), "javelinController", javelin);
        }

        Transform canvas = Parts.Canvas("Canvas");
        Parts.LineJudge(competition, canvas, "LineJudge", "line judge", new Vector3(10.5f, Ground, 0f));

        UIJavelinThrow ui = Kit.Ui("ThrowUI", canvas).AddComponent<UIJavelinThrow>();
        competition.ui = ui;
        Kit.Button("PauseButton", canvas, ui, "ButtonPause");
        // The throw button is held to raise the angle and released to throw.
        Parts.TechnicalPanel(ui, 1, "Distance", p1, competition, "Throw", "ThrowButtonPressed", "ThrowButtonReleased");
        Parts.TechnicalPanel(ui, 2, "Distance", p2, competition, "Throw", "ThrowButtonPressed", "ThrowButtonReleased");
        ui.speedometerFillP1.fillAmount = 0.04f;
        ui.speedometerFillP2.fillAmount = 0.04f;
        Kit.Set(ui, "graphController", Parts.AngleGauge(canvas));
        Parts.AttemptResults(ui, canvas);
        Parts.AttemptInfo(canvas);

        InputJavelinWebgl keys = Kit.Obj("InputWebgl").AddComponent<InputJavelinWebgl>();
        Kit.Set(keys, "playerControllerP1", p1);
        Kit.Set(keys, "playerControllerP2", p2);

        CameraController camera = Parts.Camera<JavelinCameraTargetBehaviour>(competition, p1, p2, true);
        Kit.Set(camera.cameraTarget.GetComponent<JavelinCameraTargetBehaviour>(), "javelin", javelin.transform);
        javelin.cameraMan = camera;
        // Where the target frames the javelin in hand (half a unit ahead, a quarter of the view's
        // half width more), so the camera starts following at once.
        float startX = javelin.transform.position.x + 0.5f + camera.myCamera.orthographicSize * Screen.height / Screen.width / 4f;
        camera.transform.position = new Vector3(startX, 0f, 0f);
        camera.cameraTarget.position = camera.transform.position;

        Background(javelin, competition.meta.position.x);
        Paralax(camera.gameObject, javelin);
    }

    /// <summary>
    /// An athlete with the clips the throw needs: "Prepare" raises the javelin, "Throw" lets it go
    /// and then stops the run.
    /// </summary>
    private static PlayerControllerJavelinThrow Thrower(string name, bool isPlayer2, Transform meta, out Transform hand)
    {
        RuntimeAnimatorController clips = new RuntimeAnimatorController("javelin thrower");
        clips.AddState("Idle", 1f, true);
        clips.AddState("Prepare", 0.4f).Event(0.1f, "PrepareJavelin");
        clips.AddState("Throw", 1f).Event(0.2f, "ThrowJavelin").Event(0.6f, "stopRun");
        clips.AnyStateOnTrigger("Prepare", "Prepare");
        clips.AnyStateOnTrigger("Throw", "Throw");
        PlayerControllerJavelinThrow player = Parts.Athlete<PlayerControllerJavelinThrow, JavelinThrowAnimator>(name, isPlayer2, meta, clips);
        player.transform.position = new Vector3(0f, Ground, 0f);
        player.accelerationFactor = 0.2f;
        player.dragFactor = 1f;
        player.throwMultiplier = 4f;
        hand = Kit.Obj("Hand" + (isPlayer2 ? "P2" : "P1"), player.animator.transform).transform;
        hand.localPosition = new Vector3(0.1f, 0.6f, 0f);
        return player;
    }

    /// <summary>
    /// The field beyond the line in three 15 m pieces with their distance marks; the one the
    /// javelin has left behind is moved ahead and renumbered.
    /// </summary>
    private static void Background(JavelinController javelin, float line)
    {
        JavelinThrowBackgroundController field = Parts.Track<JavelinThrowBackgroundController, JavelinBackgroundElementData>("Field", javelin.transform, javelin.transform, line - 5 * Unit, 15 * Unit);
        for (int k = 0; k < 3; k++)
        {
            GameObject piece = field.BackgroundElements[k];
            JavelinBackgroundElementData data = piece.GetComponent<JavelinBackgroundElementData>();
            data.DistanceTexts = new TextMeshPro[3];
            for (int i = 0; i < 3; i++)
            {
                GameObject mark = Kit.Obj("Mark", piece.transform);
                mark.transform.localPosition = new Vector3(5 * i * Unit, -0.8f, 0f);
                int meters = 15 * k - 5 + 5 * i;
                data.DistanceTexts[i] = mark.AddComponent<TextMeshPro>();
                data.DistanceTexts[i].text = meters > 0 ? meters.ToString() : "";
            }
        }
    }

    /// <summary>The stands, the crowd and the clouds, moving at their own rates behind the camera.</summary>
    private static void Paralax(GameObject camera, JavelinController javelin)
    {
        JavelinParalaxEffectController paralax = Kit.Obj("Paralax").AddComponent<JavelinParalaxEffectController>();
        Kit.Set(paralax, "competitionCamera", camera);
        Kit.Set(paralax, "javelinController", javelin);
        GameObject stands = Kit.Obj("Stands", paralax.transform);
        for (int i = 0; i < 4; i++)
        {
            Kit.Obj("Stand" + (i + 1), stands.transform).transform.localPosition = new Vector3(1.846f * i, 0f, 0f);
        }
        Kit.Set(paralax, "stage1st", stands);
        Kit.Set(paralax, "stage2nd", Kit.Obj("Crowd", paralax.transform));
        Kit.Set(paralax, "stage3rd", Kit.Obj("Clouds", paralax.transform));
        Kit.Set(paralax, "stage1stFactor", 0.004f);
        Kit.Set(paralax, "stage2ndFactor", 0.002f);
        Kit.Set(paralax, "stage3rdFactor", 0.01f);
    }
}
