// Scene 7: the weightlifting. The set-weight panel (plus and minus held down, start, last attempt),
// then the play panel with the two tap areas and their power bars, the lift button, the three
// lights, the score boards in the world and the results table of the technical events.
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class WeightliftingScene
{
    public static void Build()
    {
        GameObject camera = Kit.Obj("Main Camera");
        camera.AddComponent<Camera>();
        Kit.Obj("Background").AddComponent<SpriteRenderer>().sprite = Kit.Sprite("weightlifting stage");

        GameObject root = Kit.Obj("CompetitionController");
        CompetitionControllerWeightlifting competition = root.AddComponent<CompetitionControllerWeightlifting>();
        // A bar of 50 kg gives 21 power a tap; the bars sink by 30 a second, faster the longer no
        // tap comes. Ten taps a second lift about 100 kg, fifteen the world record.
        competition.PowerPerTapConst = 21f;
        competition.BasicGravityPower = 30f;
        competition.GravityPowerIncreaseFactorConst = 1f;
        competition.GravityPowerIncreaseFactor = 0.5f;
        competition.Phase2GravityPowerIncreaseMultiplier = 10f;
        competition.ToLiftPhaseDuration = 5f;
        competition.LiftPhaseDuration = 1f;
        competition.HoldPhaseDuration = 3f;
        competition.weightliftingPlayerController = Lifter("Player1", false);
        competition.weightliftingPlayerController2 = Lifter("Player2", true);
        competition.Player1 = competition.weightliftingPlayerController.gameObject;
        competition.Player2 = competition.weightliftingPlayerController2.gameObject;

        Transform canvas = Parts.Canvas("Canvas");
        UIControllerWeightlifting ui = Kit.Ui("WeightliftingUI", canvas).AddComponent<UIControllerWeightlifting>();
        competition.uiController = ui;
        ui.competitionController = competition;
        BuildSetWeight(ui);
        BuildPlay(ui, competition);
        ui.VerticalPowerSliderController = Timer(ui.transform, "PowerTime", competition.ToLiftPhaseDuration);
        ui.VerticalLiftSliderController = Timer(ui.transform, "LiftTime", competition.LiftPhaseDuration);
        ui.VerticalBalanceSliderController = Timer(ui.transform, "BalanceTime", competition.HoldPhaseDuration);
        ui.LiftButton = WeightButton("Lift", ui.transform, "LIFT!");
        ui.LiftButton.gameObject.SetActive(false);
        ui.FlagUI = Kit.Image("FlagUI", ui.transform).gameObject;
        ui.FlagUI.AddComponent<Animator>();
        ui.TapForNextAttempt = Kit.Button("TapForNextAttempt", ui.transform, competition, "NextAttemptTap").gameObject;
        Kit.Text("TapForNextAttemptText", ui.TapForNextAttempt.transform, "TAP FOR NEXT ATTEMPT");
        ui.TapForNextAttempt.SetActive(false);
        ui.animatorUI = ui.gameObject.AddComponent<Animator>();
        ui.animatorUI.runtimeAnimatorController = UiClips();
        Kit.Set(ui, "uiResultsController", OverlayScene.ResultsTable(ui.transform));
        Kit.Button("PauseButton", canvas, competition, "ButtonPause");
        Parts.AttemptInfo(canvas);

        BuildArena(ui);
    }

    /// <summary>A lifter: controller on the parent, animator on a child, the fart hidden beside it.</summary>
    private static PlayerControllerWeightlifting Lifter(string name, bool isPlayer2)
    {
        GameObject go = Kit.Obj(name);
        go.transform.localScale = new Vector3(4f, 4f, 1f);
        PlayerControllerWeightlifting lifter = go.AddComponent<PlayerControllerWeightlifting>();
        lifter.isPlayer2 = isPlayer2;
        lifter.animator = Kit.Obj(name + "Animator", go.transform).AddComponent<Animator>();
        lifter.playerAnimator = lifter.animator;
        lifter.animMale = new RuntimeAnimatorController("weightlifter male");
        lifter.animFemale = new RuntimeAnimatorController("weightlifter female");
        lifter.fart = Kit.Obj(name + "Fart", go.transform, false);
        lifter.fart.AddComponent<Animator>();
        lifter.fart.AddComponent<FartEasterEgg>();
        return lifter;
    }

    /// <summary>
    /// The set-weight panel, first child of the UI (its animator plays SetWeight): plus, minus,
    /// start and last attempt answer a finger through EventTrigger entries that the state adds.
    /// </summary>
    private static void BuildSetWeight(UIControllerWeightlifting ui)
    {
        ui.SetWeightPanel = Kit.Ui("SetWeight", ui.transform, 0, -250);
        ui.SetWeightPanel.AddComponent<Animator>();
        Transform panel = ui.SetWeightPanel.transform;
        ui.DecreaseWeightButton = WeightButton("Decrease", panel, "-");
        ui.IncreaseWeightButton = WeightButton("Increase", panel, "+");
        ui.StartWeightliftingButton = WeightButton("StartLift", panel, "START");
        ui.LastAttemptButton = WeightButton("LastAttempt", panel, "");
        ui.setWeightPopup = Kit.Ui("SetWeightPopUp", panel, 0, 0, false);
        Kit.Text("SetWeightPopUpText", ui.setWeightPopup.transform, "SET THE WEIGHT");
        ui.SetWeightPopup = ui.setWeightPopup;
    }

    private static Button WeightButton(string name, Transform parent, string label)
    {
        GameObject go = Kit.Ui(name, parent);
        go.AddComponent<Image>();
        go.AddComponent<EventTrigger>();
        Kit.Text(name + "Text", go.transform, label);
        return go.AddComponent<Button>();
    }

    /// <summary>
    /// The play panel: the two tap areas (`TapLeft`, `TapRight`) under the images they animate,
    /// sharing one detector, and the power bars they fill (children 2 and 3: lift and balance marks).
    /// </summary>
    private static void BuildPlay(UIControllerWeightlifting ui, CompetitionControllerWeightlifting competition)
    {
        ui.PlayPanel = Kit.Ui("PlayPanel", ui.transform, 0, 0, false);
        ui.LeftPowerSliderController = PowerBar("LeftPower", ui.PlayPanel.transform, -450);
        ui.RightPowerSliderController = PowerBar("RightPower", ui.PlayPanel.transform, 450);
        GameObject pair = Kit.Ui("Taps", ui.PlayPanel.transform, 0, -200);
        ui.inputDetectorWeightLift = pair.AddComponent<InputDetectorWeightlift>();
        ui.inputButtonEnable = pair.AddComponent<InputButtonEnable>();
        foreach (bool left in new[] { true, false })
        {
            Image area = Kit.Image("Area" + (left ? "Left" : "Right"), pair.transform, "tap area", left ? -300 : 300, 0);
            area.GetComponent<RectTransform>().sizeDelta = new Vector2(230, 230);
            SlideGraphicWeightliftController tap = Kit.Ui("Tap" + (left ? "Left" : "Right"), area.transform).AddComponent<SlideGraphicWeightliftController>();
            Kit.Set(tap, "inputDetector", ui.inputDetectorWeightLift);
            Kit.Set(tap, "isLeftButton", left);
            tap.competitonControllerWeightlift = competition;
            if (left)
            {
                ui.inputButtonEnable.LeftButton = area.gameObject;
            }
            else
            {
                ui.inputButtonEnable.RightButton = area.gameObject;
            }
        }
    }

    private static Slider PowerBar(string name, Transform parent, float x)
    {
        Slider bar = Kit.Ui(name, parent, x, 0).AddComponent<Slider>();
        bar.maxValue = 100f;
        Kit.Image(name + "Background", bar.transform, "power bar");
        Kit.Image(name + "Fill", bar.transform, "power fill");
        Kit.Image(name + "LiftMark", bar.transform, "lift mark");
        Kit.Image(name + "BalanceMark", bar.transform, "balance mark").gameObject.SetActive(false);
        return bar;
    }

    /// <summary>A phase's time bar, under its own panel that the phase shows and hides.</summary>
    private static Slider Timer(Transform parent, string name, float max)
    {
        GameObject panel = Kit.Ui(name + "Panel", parent, 0, 200, false);
        Slider slider = Kit.Ui(name, panel.transform).AddComponent<Slider>();
        slider.maxValue = max;
        return slider;
    }

    /// <summary>The clips the phases wait for: the power panel, the lift and the hold coming in.</summary>
    private static RuntimeAnimatorController UiClips()
    {
        RuntimeAnimatorController clips = new RuntimeAnimatorController("weightlifting ui");
        clips.AddState("Idle", 1f, true);
        clips.AddState("PowerPanel", 0.5f).AtEnd("Power");
        clips.AddState("Lift", 0.5f).AtEnd("LiftReady");
        clips.AddState("Hold", 0.5f).AtEnd("Balance");
        return clips;
    }

    /// <summary>The stage: score boards, the lights, the player's flag, the bar with its plates.</summary>
    private static void BuildArena(UIControllerWeightlifting ui)
    {
        GameObject board1 = Kit.Obj("Board1");
        board1.transform.position = new Vector3(-2f, 1f, 0f);
        GameObject board2 = Kit.Obj("Board2");
        board2.transform.position = new Vector3(2f, 1f, 0f);
        ui.ScoreBoardAttempt = Board("ScoreBoardAttempt", board1.transform, "");
        ui.CurrentPlayerText = Board("CurrentPlayer", board1.transform, "");
        ui.ScoreBoardWeight = Board("ScoreBoardWeight", board2.transform, "");
        ui.FlagPlayer = Kit.Obj("FlagPlayer", board2.transform);
        ui.FlagPlayer.AddComponent<SpriteRenderer>();
        ui.CountText = Board("Count", null, "");
        ui.CountText.gameObject.SetActive(false);
        ui.GetReadyText = Board("GetReady", null, "GET READY!");
        ui.GetReadyText.gameObject.SetActive(false);
        ui.Lights = Kit.Obj("Lights");
        ui.LightBase = Kit.Sprite("light");
        ui.LightOk = Kit.Sprite("light ok");
        ui.LightFail = Kit.Sprite("light fail");
        for (int i = 1; i <= 3; i++)
        {
            Kit.Obj("Light" + i, ui.Lights.transform).AddComponent<SpriteRenderer>().sprite = ui.LightBase;
        }
        FixUI fix = Kit.Obj("FixUI").AddComponent<FixUI>();
        fix.board01 = board1;
        fix.board02 = board2;

        ui.weightController = Kit.Obj("Barbell").AddComponent<WeightController>();
        ui.weightController.plates = new GameObject[8];
        for (int i = 0; i < ui.weightController.plates.Length; i++)
        {
            ui.weightController.plates[i] = Kit.Obj("Plate" + (i + 1), ui.weightController.transform);
            ui.weightController.plates[i].AddComponent<SpriteRenderer>().sprite = Kit.Sprite("plate");
        }
    }

    private static TextMeshPro Board(string name, Transform parent, string text)
    {
        TextMeshPro label = Kit.Obj(name, parent).AddComponent<TextMeshPro>();
        label.text = text;
        return label;
    }
}
