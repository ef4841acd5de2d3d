using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Persistent singleton of scene 0 holding the events', countries' and skins' data that the scene
/// fills in, and answering lookups on them.
/// </summary>
public class ResourcesHolder : MonoBehaviour
{
    public static ResourcesHolder Instance;

    public List<DisciplineScriptable> disciplines;
    public List<CountryScriptable> countries;

    /// <summary>
    /// Indexed by SkinColor, EasterEgg included.
    /// </summary>
    public Material[] bodyMaterials;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public DisciplineScriptable GetDisciplineData(Discipline discipline)
    {
        for (int i = 0; i < disciplines.Count; i++)
        {
            if (disciplines[i].Discipline == discipline)
            {
                return disciplines[i];
            }
        }
        return null;
    }

    /// <summary>
    /// The event unlocked on reaching the given level, or null when no event has that UnlockLevel.
    /// </summary>
    public DisciplineScriptable GetDisciplineForLevel(int level)
    {
        for (int i = 0; i < disciplines.Count; i++)
        {
            if (disciplines[i].UnlockLevel == level)
            {
                return disciplines[i];
            }
        }
        return null;
    }

    public CountryScriptable GetCountryScriptable(Country country)
    {
        for (int i = 0; i < countries.Count; i++)
        {
            if (countries[i].Country == country)
            {
                return countries[i];
            }
        }
        return null;
    }

    public Sprite GetFlagForCountry(Country country)
    {
        return GetCountryScriptable(country).Flag;
    }

    /// <summary>
    /// The next country in sort order, wrapping from the last to the first; the hidden character
    /// is skipped.
    /// </summary>
    public Country GetNextCountry(Country country)
    {
        List<CountryScriptable> sorted = GetSelectableCountries();
        for (int i = 0; i < sorted.Count; i++)
        {
            if (sorted[i].Country > country)
            {
                return sorted[i].Country;
            }
        }
        return sorted[0].Country;
    }

    /// <summary>
    /// The previous country in sort order, wrapping from the first to the last; the hidden
    /// character is skipped.
    /// </summary>
    public Country GetPrevCountry(Country country)
    {
        List<CountryScriptable> sorted = GetSelectableCountries();
        for (int i = sorted.Count - 1; i >= 0; i--)
        {
            if (sorted[i].Country < country)
            {
                return sorted[i].Country;
            }
        }
        return sorted[sorted.Count - 1].Country;
    }

    public Material GetBodyMaterial(SkinColor color)
    {
        return bodyMaterials[(int)color];
    }

    /// <summary>
    /// The countries a player can step through, sorted by CountryScriptable's order.
    /// </summary>
    private List<CountryScriptable> GetSelectableCountries()
    {
        List<CountryScriptable> sorted = new List<CountryScriptable>();
        for (int i = 0; i < countries.Count; i++)
        {
            if (countries[i].Country != Country.ZzzEasterEgg)
            {
                sorted.Add(countries[i]);
            }
        }
        sorted.Sort();
        return sorted;
    }
}
