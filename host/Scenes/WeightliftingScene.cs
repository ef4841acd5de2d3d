// Scene 7: the weightlifting.
using UnityEngine;

public static class WeightliftingScene
{
    public static void Build()
    {
    }
}
