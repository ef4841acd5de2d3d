// Scene 3: the 110 m hurdles.
using UnityEngine;

public static class HurdlesScene
{
    public static void Build()
    {
    }
}
