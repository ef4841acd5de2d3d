// Scene 9: the 800 m. The track runs along x: 800 m are 800 * inGameMeter units to the finish line
// (meta); four lanes start at x = 0. Three environments, one shown a race in turn.
using UnityEngine;
using UnityEngine.UI;

public static class MiddleDistanceScene
{
    public static void Build()
    {
        GameObject root = Kit.Obj("CompetitionController");
        CompetitionControllerMiddleDistanceRunning competition = root.AddComponent<CompetitionControllerMiddleDistanceRunning>();
        competition.meta = Kit.Obj("Meta").transform;
        competition.meta.position = new Vector3(800f * competition.inGameMeter, 0f, 0f);
        Kit.Obj("FinishLine", competition.meta).AddComponent<SpriteRenderer>().sprite = Kit.Sprite("finish line");
        competition.StartPositions = Parts.Lanes();
        string[] environments = { "stadium day", "stadium sunset", "stadium night" };
        competition.Environment = new GameObject[environments.Length];
        for (int i = 0; i < environments.Length; i++)
        {
            competition.Environment[i] = Kit.Obj("Environment" + (i + 1));
            competition.Environment[i].AddComponent<SpriteRenderer>().sprite = Kit.Sprite(environments[i]);
        }

        PlayerControllerMiddleDistanceRunning p1 = Runner("Player1", false, competition.meta);
        PlayerControllerMiddleDistanceRunning p2 = Runner("Player2", true, competition.meta);
        Parts.Players(competition, p1, p2);
        GhostControllerMiddleDistanceRunning[] rivals = Parts.Rivals<GhostControllerMiddleDistanceRunning>(competition);

        Transform canvas = Parts.Canvas("Canvas");
        Parts.Judge(competition, canvas);
        Parts.RaceUI<UI100M>(competition, canvas, p1, p2, (parent, suffix, player, x) => Parts.TapAreas(parent, suffix, player, competition, x));
        MiniMap(canvas, competition.meta, p1, p2, rivals);
        Parts.AttemptInfo(canvas);
        Camera(competition, p1, p2);
    }

    /// <summary>
    /// A runner: an 800 m is about 114 units; ten taps a second hold a speed of about 1 unit a
    /// second (a race of about two minutes), and an idle runner drifts at a third of that.
    /// </summary>
    private static PlayerControllerMiddleDistanceRunning Runner(string name, bool isPlayer2, Transform meta)
    {
        PlayerControllerMiddleDistanceRunning runner = Parts.Athlete<PlayerControllerMiddleDistanceRunning, Run100Animator>(name, isPlayer2, meta);
        runner.accelerationFactor = 0.1f;
        runner.dragFactor = 1f;
        runner.minSpeed = 0.3f;
        return runner;
    }

    /// <summary>The race's progress bar: player 1 on the bar, player 2 or the rivals on their own.</summary>
    private static void MiniMap(Transform canvas, Transform meta, BasePlayerController p1, BasePlayerController p2, GhostControllerMiddleDistanceRunning[] rivals)
    {
        GameObject map = Kit.Ui("MiniMap", canvas, 0, 250);
        map.AddComponent<Slider>();
        MiniMapController controller = map.AddComponent<MiniMapController>();
        controller.player1Transform = p1.transform;
        controller.player2Transform = p2.transform;
        controller.ghost1Transform = rivals[0].transform;
        controller.ghost2Transform = rivals[1].transform;
        controller.ghost3Transform = rivals[2].transform;
        controller.startLinePosition = Kit.Obj("StartLine").transform;
        controller.finishLinePosition = meta;
        controller.sliderP2 = Kit.Ui("MiniMapP2", map.transform).AddComponent<Slider>();
        controller.sliderB1 = Kit.Ui("MiniMapRival1", map.transform).AddComponent<Slider>();
        controller.sliderB2 = Kit.Ui("MiniMapRival2", map.transform).AddComponent<Slider>();
        controller.sliderB3 = Kit.Ui("MiniMapRival3", map.transform).AddComponent<Slider>();
    }

    /// <summary>
    /// The camera with the 800 m's target, which also scales the P1 and P2 marks over the players'
    /// heads with the zoom.
    /// </summary>
    private static void Camera(CompetitionControllerTrack competition, BasePlayerController p1, BasePlayerController p2)
    {
        CameraController camera = Parts.Camera<MiddleDistanceRunningCameraTargetBehaviour>(competition, p1, p2, false);
        MiddleDistanceRunningCameraTargetBehaviour target = camera.cameraTarget.GetComponent<MiddleDistanceRunningCameraTargetBehaviour>();
        target.markerP1 = Marker("MarkerP1", p1.transform, "P1");
        target.markerP2 = Marker("MarkerP2", p2.transform, "P2");
    }

    private static GameObject Marker(string name, Transform player, string sprite)
    {
        GameObject marker = Kit.Obj(name, player);
        marker.transform.localPosition = new Vector3(0f, 0.35f, 0f);
        marker.AddComponent<SpriteRenderer>().sprite = Kit.Sprite(sprite);
        return marker;
    }
}
