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
        competition.StartPositions = Parts.Lanes();
        competition.Hurdles = new List<Transform>();
        RuntimeAnimatorController hurdle = new RuntimeAnimatorController("hurdle");
        hurdle.AddState("Stand", 1f, true).OnTrigger("Fall", "Fall");
        hurdle.AddState("Fall", 0.5f);
        for (int lane = 0; lane < 4; lane++)
        {
            float y = competition.StartPositions[lane].y;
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
        Parts.Players(competition, p1, p2);
        foreach (GhostControllerHurdles110 ghost in Parts.Rivals<GhostControllerHurdles110>(competition))
        {
            Kit.Set(ghost.animator.gameObject.AddComponent<GhostHurdles110Animator>(), "ghostController", ghost);
        }

        Transform canvas = Parts.Canvas("Canvas");
        Parts.Judge(competition, canvas);
        // Each player's tap areas and jump button (`Jump{suffix}`).
        Parts.RaceUI<UIHurdles>(competition, canvas, p1, p2, (parent, suffix, player, x) =>
        {
            Parts.TapAreas(parent, suffix, player, competition, x);
            Kit.Button("Jump" + suffix, parent, player, "JumpButton").transform.localPosition = new Vector3(x, -50f, 0f);
        });
        Parts.AttemptInfo(canvas);
        Parts.Camera<CameraTargetBehaviour>(competition, p1, p2, false);
    }

    private static PlayerController110Hurdles Runner(string name, bool isPlayer2, Transform meta, RuntimeAnimatorController controller)
    {
        PlayerController110Hurdles runner = Parts.Athlete<PlayerController110Hurdles, Hurdles110Animator>(name, isPlayer2, meta, controller);
        runner.accelerationFactor = 0.085f;
        runner.dragFactor = 0.7f;
        return runner;
    }
}
