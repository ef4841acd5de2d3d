// Scene 4: the 50 m swimming.
using UnityEngine;

public static class SwimmingScene
{
    public static void Build()
    {
    }
}
