/*
 * Asset for one selectable country: its enum value, display name, flag sprite and kit materials.
 * Assets sort by their Country enum value.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Country", menuName = "CountryScriptable", order = 1)]
public class CountryScriptable : ScriptableObject, System.IComparable<CountryScriptable>
{
    public Country Country;

    public string Name;

    public Sprite Flag;

    public Material ShirtMaterial;
    public Material ShortsMaterial;

    public int CompareTo(CountryScriptable item)
    {
        // A null item sorts before this asset.
        if (item == null)
        {
            return 1;
        }
        else
        {
            return Country.CompareTo(item.Country);
        }
    }
}
