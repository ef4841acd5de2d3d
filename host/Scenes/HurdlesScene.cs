// Scene 3: the 110 m hurdles. The track runs along x: 110 m are 110 * inGameMeter units to the
// finish line (meta); four lanes start at x = 0, lane 0 on top, each with its row of ten hurdles
// where the run states look for them (the first at x = 1.8222, then every 1.3333).
using System.Collections.Generic;
using UnityEngine;

public static class HurdlesScene
{
    public static void Build()
    {
        GameObject root = Kit.Obj("CompetitionController");
        CompetitionController110Hurdles competition = root.AddComponent<CompetitionController110Hurdles>();
        competition.meta = Kit.Obj("Meta").transform;
        competition.meta.position = new Vector3(110f * competition.inGameMeter, 0f, 0f);
        Kit.Obj("Background").AddComponent<SpriteRenderer>().sprite = Kit.Sprite("stadium");
        competition.StartPositions = new List<Vector3>();
        competition.Hurdles = new List<Transform>();
        RuntimeAnimatorController hurdle = new RuntimeAnimatorController("hurdle");
        hurdle.AddState("Stand", 1f, true).OnTrigger("Fall", "Fall");
        hurdle.AddState("Fall", 0.5f);
        for (int lane = 0; lane < 4; lane++)
        {
            float y = 0.3f - 0.2f * lane;
            competition.StartPositions.Add(new Vector3(0f, y, 0f));
            Transform row = Kit.Obj("HurdlesLane" + (lane + 1)).transform;
            row.position = new Vector3(0f, y, 0f);
            for (int i = 0; i < 10; i++)
            {
                GameObject h = Kit.Obj("Hurdle" + (i + 1), row);
                h.transform.localPosition = new Vector3(1.8222f + i * 1.3333f, 0f, 0f);
                h.AddComponent<Animator>().runtimeAnimatorController = hurdle;
            }
            competition.Hurdles.Add(row);
        }

        // The hurdler's clips: the jump (0.7 s) is in the air from 0.05 s to 0.6 s; the crash.
        RuntimeAnimatorController hurdler = new RuntimeAnimatorController("hurdler");
        hurdler.AddState("Idle", 1f, true).OnTrigger("Go", "Run");
        hurdler.AddState("Run", 0.6f, true).OnTrigger("Jump", "Jump");
        hurdler.AddState("Jump", 0.7f).Event(0.05f, "startHurdling").Event(0.6f, "stopHurdling").AtEnd("Run");
        hurdler.AddState("Crash", 0.5f).AtEnd("Run");
        hurdler.AnyStateOnTrigger("Crash", "Crash");
        PlayerController110Hurdles p1 = Runner("Player1", false, competition.meta, hurdler);
        PlayerController110Hurdles p2 = Runner("Player2", true, competition.meta, hurdler);
        Kit.Set(competition, "p1", p1.animator);
        Kit.Set(competition, "p2", p2.animator);
        Animator[] ghosts = new Animator[3];
        for (int i = 0; i < ghosts.Length; i++)
        {
            GhostControllerHurdles110 ghost = Parts.Rival<GhostControllerHurdles110>("Rival" + (i + 1));
            Kit.Set(ghost.animator.gameObject.AddComponent<GhostHurdles110Animator>(), "ghostController", ghost);
            ghosts[i] = ghost.animator;
        }
        Kit.Set(competition, "ghosts", ghosts);

        Transform canvas = Parts.Canvas("Canvas");
        Parts.Judge(competition, canvas);
        UIHurdles ui = Kit.Ui("RaceUI", canvas).AddComponent<UIHurdles>();
        competition.ui = ui;
        Kit.Button("PauseButton", canvas, ui, "ButtonPause");
        ui.panelSingle = Kit.Ui("PanelSingle", ui.transform);
        ui.panelSingleAnim = ui.panelSingle.AddComponent<Animator>();
        ui.timerText = Kit.Text("Timer", ui.panelSingle.transform);
        ui.speedometerFill = Kit.Image("Speed", ui.panelSingle.transform, "speedometer");
        Parts.TapAreas(ui.panelSingle.transform, "", p1, competition, 0);
        Kit.Button("Jump", ui.panelSingle.transform, p1, "JumpButton").transform.localPosition = new Vector3(0f, -50f, 0f);
        ui.panelDouble = Kit.Ui("PanelDouble", ui.transform);
        ui.panelDoubleAnim = ui.panelDouble.AddComponent<Animator>();
        ui.timerTextP1 = Kit.Text("TimerP1", ui.panelDouble.transform);
        ui.timerTextP2 = Kit.Text("TimerP2", ui.panelDouble.transform);
        ui.speedometerFillP1 = Kit.Image("SpeedP1", ui.panelDouble.transform, "speedometer");
        ui.speedometerFillP2 = Kit.Image("SpeedP2", ui.panelDouble.transform, "speedometer");
        Parts.TapAreas(ui.panelDouble.transform, "P1", p1, competition, -320);
        Parts.TapAreas(ui.panelDouble.transform, "P2", p2, competition, 320);
        Kit.Button("JumpP1", ui.panelDouble.transform, p1, "JumpButton").transform.localPosition = new Vector3(-320f, -50f, 0f);
        Kit.Button("JumpP2", ui.panelDouble.transform, p2, "JumpButton").transform.localPosition = new Vector3(320f, -50f, 0f);
        Parts.AttemptInfo(canvas);
        Parts.Camera<CameraTargetBehaviour>(competition, p1, p2, false);
    }

    private static PlayerController110Hurdles Runner(string name, bool isPlayer2, Transform meta, RuntimeAnimatorController controller)
    {
        PlayerController110Hurdles runner = Parts.Athlete<PlayerController110Hurdles, Hurdles110Animator>(name, isPlayer2, meta, controller);
        runner.accelerationFactor = 0.085f;
        runner.dragFactor = 0.7f;
        runner.breakingtime = 2f;
        return runner;
    }
}
