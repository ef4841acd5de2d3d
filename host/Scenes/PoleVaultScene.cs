// Scene 10: the pole vault.
using UnityEngine;

public static class PoleVaultScene
{
    public static void Build()
    {
    }
}
