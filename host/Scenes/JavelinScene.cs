// Scene 5: the javelin.
using UnityEngine;

public static class JavelinScene
{
    public static void Build()
    {
    }
}
