// Scene 9: the 800 m.
using UnityEngine;

public static class MiddleDistanceScene
{
    public static void Build()
    {
    }
}
