// Scene 6: the long jump.
using UnityEngine;

public static class LongJumpScene
{
    public static void Build()
    {
    }
}
