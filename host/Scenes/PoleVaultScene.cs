// Scene 10: the pole vault. The run-up goes along x from 0 to the jump area (meta) at x = 3.5 and the
// pole's plant at x = 4 (PolePosition); the bar stands just beyond it, and the code lifts the bar
// holder from y = 0.3 (4.0 m) to 0.5 (9.9 m). The ground is at y = -0.27.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class PoleVaultScene
{
    private const float Ground = -0.27f;
    private const float Plant = 4f;

    public static void Build()
    {
        GameObject root = Kit.Obj("CompetitionController");
        CompetitionControllerPoleVault competition = root.AddComponent<CompetitionControllerPoleVault>();
        competition.isTechnical = true;
        competition.meta = Kit.Obj("JumpArea").transform;
        competition.meta.position = new Vector3(Plant - 0.5f, Ground, 0f);
        competition.groundLevel = Kit.Obj("GroundLevel").transform;
        competition.groundLevel.position = new Vector3(0f, Ground, 0f);
        Transform plant = Kit.Obj("PolePosition").transform;
        plant.position = new Vector3(Plant, Ground, 0f);

        PlayerControllerPoleVault p1 = Vaulter("Player1", false, competition.meta, plant);
        PlayerControllerPoleVault p2 = Vaulter("Player2", true, competition.meta, plant);
        Parts.Players(competition, p1, p2);

        Transform canvas = Parts.Canvas("Canvas");
        Parts.LineJudge(competition, canvas, "BarJudge", "bar judge", new Vector3(Plant + 0.8f, Ground, 0f));

        UIPoleVault ui = Kit.Ui("VaultUI", canvas).AddComponent<UIPoleVault>();
        competition.ui = ui;
        Kit.Button("PauseButton", canvas, ui, "ButtonPause");
        SetHeightPanel(ui, canvas);
        // The bar height shows in each panel's text.
        ui.JumpButtonP1 = Parts.TechnicalPanel(ui, 1, "Height", p1, competition, "Jump", "JumpButtonPressed", "JumpButtonReleased");
        ui.JumpButtonP2 = Parts.TechnicalPanel(ui, 2, "Height", p2, competition, "Jump", "JumpButtonPressed", "JumpButtonReleased");
        JumpSlider(ui, canvas);
        Parts.AttemptResults(ui, canvas);
        Parts.AttemptInfo(canvas);
        Bar(ui, competition);

        // The camera starts on the athletes and the target pans to the bar while the height is set.
        CameraController camera = Parts.Camera<PoleVaultCameraTargetBehaviour>(competition, p1, p2, true, 0.5f + 0.8333f * Screen.height / Screen.width / 4f);
        ui.cameraTarget = camera.cameraTarget.GetComponent<PoleVaultCameraTargetBehaviour>();
        ui.cameraTarget.setHeightTransform = ui.BarHolder.transform;

        // The run-up in three 4-unit pieces.
        competition.bgController = Parts.Track<BackgroundController, BackgroundElementData>("Track", p1.transform, p2.transform, -4f, 4f, "track");
    }

    /// <summary>
    /// A vaulter with the clips the states wait for: the run, the take-off (JUMP in time leads to
    /// the vault over or into the bar, none to the refusal), and the loops that end the attempt;
    /// the refusal and the knocked bar let go of the pole (poleFail).
    /// </summary>
    private static PlayerControllerPoleVault Vaulter(string name, bool isPlayer2, Transform meta, Transform plant)
    {
        RuntimeAnimatorController clips = new RuntimeAnimatorController("pole vaulter");
        clips.AddState("Idle", 1f, true).OnTrigger("StartRunning", "Run");
        clips.AddState("Run", 0.6f, true).OnTrigger("Jump", "MalePoleVaultJump");
        clips.AddState("MalePoleVaultJump", 0.8f).OnBool("JumpPassed", true, "MalePoleVaultWin").OnBool("JumpCorrect", true, "MalePoleVaultLose").AtEnd("MalePoleVaultJumpFail");
        clips.AddState("MalePoleVaultWin", 1.2f).AtEnd("MalePoleVaultWinLoop");
        clips.AddState("MalePoleVaultWinLoop", 1f, true);
        clips.AddState("MalePoleVaultLose", 1.2f).Event(0.7f, "poleFail").AtEnd("MalePoleVaultLoseLoop");
        clips.AddState("MalePoleVaultLoseLoop", 1f, true);
        clips.AddState("MalePoleVaultJumpFail", 1f).Event(0.3f, "poleFail");
        PlayerControllerPoleVault player = Parts.Athlete<PlayerControllerPoleVault, PoleVaultAnimator>(name, isPlayer2, meta, clips);
        player.transform.position = new Vector3(0f, Ground, 0f);
        // The second child, which the take-off hides.
        player.ShadowTransform = Kit.Obj(name + "Shadow", player.transform).transform;
        player.ShadowTransform.gameObject.AddComponent<SpriteRenderer>().sprite = Kit.Sprite("shadow");
        player.PoleJumpAnimationPosition = plant;
        // About 9 m/s from 10 taps a second, 5.5 m/s from a jog; the meter climbs to that speed.
        player.accelerationFactor = 0.1f;
        player.dragFactor = 1f;
        player.minSpeed = 0.3f;
        return player;
    }

    /// <summary>The bar height: up and down (held to repeat) and OK, which shows the player's panel.</summary>
    private static void SetHeightPanel(UIPoleVault ui, Transform canvas)
    {
        ui.PanelSetHeight = Kit.Ui("PanelSetHeight", canvas);
        ui.heightTextMesh = Kit.Text("BarHeight", ui.PanelSetHeight.transform);
        GameObject up = Kit.Image("HeightUp", ui.PanelSetHeight.transform, "arrow up", 0, 120).gameObject;
        Kit.Trigger(up, EventTriggerType.PointerDown, ui, "IncreaseHeightPointerDown");
        Kit.Trigger(up, EventTriggerType.PointerUp, ui, "IncreaseHeightPointerUp");
        GameObject down = Kit.Image("HeightDown", ui.PanelSetHeight.transform, "arrow down", 0, -120).gameObject;
        Kit.Trigger(down, EventTriggerType.PointerDown, ui, "DecreaseHeightPointerDown");
        Kit.Trigger(down, EventTriggerType.PointerUp, ui, "DecreaseHeightPointerUp");
        Kit.Button("HeightOk", ui.PanelSetHeight.transform, ui, "OkButton", sprite: "ok");
    }

    /// <summary>
    /// The jump meter both players read: the slider's handle (its first child) marks the bar's
    /// sweet spot, the green fill lights while the meter is in it, and the meter fills with the
    /// take-off power.
    /// </summary>
    private static void JumpSlider(UIPoleVault ui, Transform canvas)
    {
        ui.JumpSliderP1 = Kit.Ui("JumpSlider", canvas, 400, 0).AddComponent<Slider>();
        Kit.Image("SweetSpot", ui.JumpSliderP1.transform, "sweet spot");
        ui.JumpSliderFillGreenP1 = Kit.Image("SweetSpotFill", ui.JumpSliderP1.transform, "sweet spot fill");
        ui.speedJumpP1 = Kit.Image("JumpMeter", ui.JumpSliderP1.transform, "jump meter");
        ui.JumpSliderP2 = ui.JumpSliderP1;
    }

    /// <summary>
    /// The bar on its holder (with the height marker) beyond the plant, and the pole, whose fall
    /// knocks the bar down in six steps (PoleBarAnimator's events on the pole's clip).
    /// </summary>
    private static void Bar(UIPoleVault ui, CompetitionControllerPoleVault competition)
    {
        ui.BarHolder = Kit.Obj("BarHolder");
        ui.BarHolder.transform.position = new Vector3(Plant + 0.3f, 0.3f, 0f);
        GameObject bar = Kit.Obj("Bar", ui.BarHolder.transform);
        bar.AddComponent<SpriteRenderer>().sprite = Kit.Sprite("bar");
        competition.jumpHeightMarker = Kit.Obj("HeightMarker", ui.BarHolder.transform);
        competition.jumpHeightMarker.AddComponent<SpriteRenderer>().sprite = Kit.Sprite("height marker");

        GameObject pole = Kit.Obj("Pole");
        pole.transform.position = new Vector3(Plant, Ground, 0f);
        pole.AddComponent<SpriteRenderer>().sprite = Kit.Sprite("pole");
        ui.poleAnimator = pole.AddComponent<Animator>();
        RuntimeAnimatorController clips = new RuntimeAnimatorController("pole");
        clips.AddState("PoleStand", 1f, true);
        RuntimeAnimatorController.State fall = clips.AddState("PoleFall", 1f).Event(0.2f, "BarFallFirst");
        for (int i = 0; i < 6; i++)
        {
            fall.Event(0.3f + 0.1f * i, "BarFall");
        }
        ui.poleAnimator.runtimeAnimatorController = clips;
        pole.AddComponent<PoleBarAnimator>().barObjectTransform = bar;
    }
}
