// Scene 2: the 100 m sprint. The track runs along x: 100 m are 100 * inGameMeter units to the
// finish line (meta); four lanes start at x = 0.
using UnityEngine;

public static class SprintScene
{
    public static void Build()
    {
        GameObject root = Kit.Obj("CompetitionController");
        CompetitionController100Run competition = root.AddComponent<CompetitionController100Run>();
        // The finish marker is created before the runners, which receive competition.meta in
        // Runner below; building the runners first would hand them a null target.
        competition.meta = Kit.Obj("Meta").transform;
        // The component's own inGameMeter is used here because this scene does not set it, so the
        // finish sits 100 of those units along x.
        competition.meta.position = new Vector3(100f * competition.inGameMeter, 0f, 0f);
        competition.StartPositions = Parts.Lanes();
        Kit.Obj("Background").AddComponent<SpriteRenderer>().sprite = Kit.Sprite("stadium");

        PlayerController100Run p1 = Runner("Player1", false, competition.meta);
        PlayerController100Run p2 = Runner("Player2", true, competition.meta);
        Parts.Players(competition, p1, p2);
        Parts.Rivals<GhostController100Run>(competition);

        Transform canvas = Parts.Canvas("Canvas");
        Parts.Judge(competition, canvas);
        // RaceUI calls this once per player with that player's parent, suffix and x; the lambda
        // passes the competition on to the tap areas.
        Parts.RaceUI<UI100M>(competition, canvas, p1, p2, (parent, suffix, player, x) => Parts.TapAreas(parent, suffix, player, competition, x));
        Parts.AttemptInfo(canvas);
        Parts.Camera<CameraTargetBehaviour>(competition, p1, p2, false);
    }

    private static PlayerController100Run Runner(string name, bool isPlayer2, Transform meta)
    {
        PlayerController100Run runner = Parts.Athlete<PlayerController100Run, Run100Animator>(name, isPlayer2, meta);
        // These values are set after Parts.Athlete returns, so they replace whatever it gave the
        // runner.
        runner.accelerationFactor = 0.13f;
        runner.dragFactor = 1f;
        return runner;
    }
}
