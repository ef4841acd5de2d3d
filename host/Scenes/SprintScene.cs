// Scene 2: the 100 m sprint. The track runs along x: 100 m are 100 * inGameMeter units to the
// finish line (meta); four lanes start at x = 0.
using System.Collections.Generic;
using UnityEngine;

public static class SprintScene
{
    public static void Build()
    {
        GameObject root = Kit.Obj("CompetitionController");
        CompetitionController100Run competition = root.AddComponent<CompetitionController100Run>();
        competition.meta = Kit.Obj("Meta").transform;
        competition.meta.position = new Vector3(100f * competition.inGameMeter, 0f, 0f);
        competition.StartPositions = new List<Vector3> { new Vector3(0f, 0.3f, 0f), new Vector3(0f, 0.1f, 0f), new Vector3(0f, -0.1f, 0f), new Vector3(0f, -0.3f, 0f) };
        Kit.Obj("Background").AddComponent<SpriteRenderer>().sprite = Kit.Sprite("stadium");

        PlayerController100Run p1 = Runner("Player1", false, competition.meta);
        PlayerController100Run p2 = Runner("Player2", true, competition.meta);
        Kit.Set(competition, "p1", p1.animator);
        Kit.Set(competition, "p2", p2.animator);
        Animator[] ghosts = new Animator[3];
        for (int i = 0; i < ghosts.Length; i++)
        {
            ghosts[i] = Parts.Rival<GhostController100Run>("Rival" + (i + 1)).animator;
        }
        Kit.Set(competition, "ghosts", ghosts);

        Transform canvas = Parts.Canvas("Canvas");
        Parts.Judge(competition, canvas);
        UI100M ui = Kit.Ui("RaceUI", canvas).AddComponent<UI100M>();
        competition.ui = ui;
        Kit.Button("PauseButton", canvas, ui, "ButtonPause");
        ui.panelSingle = Kit.Ui("PanelSingle", ui.transform);
        ui.panelSingleAnim = ui.panelSingle.AddComponent<Animator>();
        ui.timerText = Kit.Text("Timer", ui.panelSingle.transform);
        ui.speedometerFill = Kit.Image("Speed", ui.panelSingle.transform, "speedometer");
        Parts.TapAreas(ui.panelSingle.transform, "", p1, competition, 0);
        ui.panelDouble = Kit.Ui("PanelDouble", ui.transform);
        ui.panelDoubleAnim = ui.panelDouble.AddComponent<Animator>();
        ui.timerTextP1 = Kit.Text("TimerP1", ui.panelDouble.transform);
        ui.timerTextP2 = Kit.Text("TimerP2", ui.panelDouble.transform);
        ui.speedometerFillP1 = Kit.Image("SpeedP1", ui.panelDouble.transform, "speedometer");
        ui.speedometerFillP2 = Kit.Image("SpeedP2", ui.panelDouble.transform, "speedometer");
        Parts.TapAreas(ui.panelDouble.transform, "P1", p1, competition, -320);
        Parts.TapAreas(ui.panelDouble.transform, "P2", p2, competition, 320);
        Parts.AttemptInfo(canvas);
        Parts.Camera<CameraTargetBehaviour>(competition, p1, p2, false);
    }

    private static PlayerController100Run Runner(string name, bool isPlayer2, Transform meta)
    {
        PlayerController100Run runner = Parts.Athlete<PlayerController100Run, Run100Animator>(name, isPlayer2, meta);
        runner.accelerationFactor = 0.13f;
        runner.dragFactor = 1f;
        runner.breakingtime = 2f;
        return runner;
    }
}
