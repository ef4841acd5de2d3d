// Scene 4: the 50 m swimming. The pool runs along x at half a unit a metre: 50 m are 25 units to the
// finish wall (meta), so a swimmer at speed factor 1 swims about 2 m a second; four lanes start at
// x = 0. Each swimmer is driven by a swipe strip: a finger goes down on its first element and runs
// across the others in order.
using UnityEngine;

public static class SwimmingScene
{
    /// <summary>Elements in a strip: the first (finger down) and four more for the four boosts, and
    /// one past them, where a finger that runs on finds the strip blocked.</summary>
    private const int StripElements = 6;

    public static void Build()
    {
        GameObject root = Kit.Obj("CompetitionController");
        CompetitionController50Swimming competition = root.AddComponent<CompetitionController50Swimming>();
        competition.inGameMeter = 0.5f;
        competition.meta = Kit.Obj("Meta").transform;
        competition.meta.position = new Vector3(50f * competition.inGameMeter, 0f, 0f);
        competition.StartPositions = Parts.Lanes();
        Kit.Obj("Background").AddComponent<SpriteRenderer>().sprite = Kit.Sprite("pool");

        PlayerControllerSwimming50 p1 = Swimmer("Player1", false, competition.meta);
        PlayerControllerSwimming50 p2 = Swimmer("Player2", true, competition.meta);
        Parts.Players(competition, p1, p2);
        Parts.Rivals<GhostControllerSwimming50>(competition);

        Transform canvas = Parts.Canvas("Canvas");
        Parts.Judge(competition, canvas);
        Parts.RaceUI<UISwimming>(competition, canvas, p1, p2, (parent, suffix, player, x) => Strip(parent, suffix, (PlayerControllerSwimming50)player, x));
        Parts.AttemptInfo(canvas);
        Parts.Camera<CameraTargetBehaviour>(competition, p1, p2, false);
    }

    /// <summary>
    /// A swimmer. A full stroke (boosts 3, 2, 1, 0) adds 0.36 to the speed factor: three strokes a
    /// second hold about 1.1, some 23 s for the 50 m, two about 0.7 (35 s); with no stroke the
    /// swimmer drifts at minSpeed 0.5 (50 s).
    /// </summary>
    private static PlayerControllerSwimming50 Swimmer(string name, bool isPlayer2, Transform meta)
    {
        PlayerControllerSwimming50 swimmer = Parts.Athlete<PlayerControllerSwimming50, SwimmingAnimator>(name, isPlayer2, meta);
        swimmer.accelerationFactor = 0.06f;
        swimmer.dragFactor = 1f;
        return swimmer;
    }

    /// <summary>
    /// One player's swipe strip (objects `Strip{suffix}` and its elements `Stroke1{suffix}` to
    /// `Stroke6{suffix}`, left to right): the supervisor holds the frame whose image and scale the
    /// strip animates, the frame holds the strip, the strip its elements in sibling order.
    /// </summary>
    private static void Strip(Transform parent, string suffix, PlayerControllerSwimming50 player, float x)
    {
        GameObject group = Kit.Ui("Swim" + suffix, parent, x, -220);
        group.AddComponent<SwimmingPanelSupervisor>().playerController = player;
        GameObject frame = Kit.Image("StripFrame" + suffix, group.transform, "swipe strip").gameObject;
        GameObject strip = Kit.Ui("Strip" + suffix, frame.transform);
        strip.AddComponent<SwimmingSwipingPanelController>();
        for (int i = 0; i < StripElements; i++)
        {
            Kit.Image("Stroke" + (i + 1) + suffix, strip.transform, "swipe arrow", (i - (StripElements - 1) / 2f) * 80f, 0).gameObject
                .AddComponent<SwimmingSwipingPanelElementController>();
        }
    }
}
