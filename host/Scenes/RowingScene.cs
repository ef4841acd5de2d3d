// Scene 8: the rowing.
using UnityEngine;

public static class RowingScene
{
    public static void Build()
    {
    }
}
