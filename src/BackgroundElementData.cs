/*
 * Holds per-tile data: a prefab, the banner parent and the width BackgroundController steps by.
 */
using UnityEngine;

public class BackgroundElementData : MonoBehaviour
{
    public GameObject BackgroundPrefab;
    public GameObject BannerHolders;
    public float ElementWidth;
}
