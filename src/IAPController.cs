using Billing;
using UnityEngine;

/// <summary>
/// Persistent singleton of scene 0 for in-app purchases: asks the store, shows the loader while it
/// waits, and on a paid answer writes the prefs the game reads (AdsRemoved, AllUnlocked, the
/// unlocked events).
/// </summary>
public class IAPController : MonoBehaviour
{
    public static IAPController Instance;

    private const string RemoveAdsId = "remove_ads";
    private const string UnlockAllId = "unlock_all";
    private const string UnlockDisciplinePrefix = "unlock_";

    /// <summary>
    /// Prices shown by the menu.
    /// </summary>
    public string removeAdsPrice = "$1.99";
    public string unlockAllPrice = "$2.99";
    public string unlockDisciplinePrice = "$0.99";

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

    public void BuyRemoveAds()
    {
        ShowLoader();
        AppStore.Purchase(RemoveAdsId, paid =>
        {
            HideLoader();
            if (paid)
            {
                ApplyRemoveAds();
            }
        });
    }

    public void BuyUnlockAll()
    {
        ShowLoader();
        AppStore.Purchase(UnlockAllId, paid =>
        {
            HideLoader();
            if (paid)
            {
                ApplyUnlockAll();
            }
        });
    }

    public void BuyDiscipline(Discipline discipline)
    {
        ShowLoader();
        AppStore.Purchase(UnlockDisciplinePrefix + discipline, paid =>
        {
            HideLoader();
            if (paid)
            {
                ApplyDiscipline(discipline);
            }
        });
    }

    /// <summary>
    /// Applies again whatever the store reports as owned.
    /// </summary>
    public void RestorePurchases()
    {
        ShowLoader();
        AppStore.Restore(owned =>
        {
            HideLoader();
            if (owned.Contains(RemoveAdsId))
            {
                ApplyRemoveAds();
            }
            if (owned.Contains(UnlockAllId))
            {
                ApplyUnlockAll();
            }
            foreach (Discipline discipline in System.Enum.GetValues(typeof(Discipline)))
            {
                if (discipline != Discipline.None && owned.Contains(UnlockDisciplinePrefix + discipline))
                {
                    ApplyDiscipline(discipline);
                }
            }
        });
    }

    private void ApplyRemoveAds()
    {
        Prefs.SetBool("AdsRemoved", true);
    }

    private void ApplyUnlockAll()
    {
        Prefs.SetBool("AllUnlocked", true);
        foreach (Discipline discipline in System.Enum.GetValues(typeof(Discipline)))
        {
            if (discipline != Discipline.None)
            {
                Prefs.UnlockDiscipline(discipline);
            }
        }
        UIPanelSelectDiscipline panel = GetDisciplinePanel();
        if (panel)
        {
            panel.SetUnlockAllButton();
            panel.ShowSelectedDiscipline();
            panel.unlockAllPopUp.SetActive(false);
        }
    }

    private void ApplyDiscipline(Discipline discipline)
    {
        Prefs.UnlockDiscipline(discipline);
        UIPanelSelectDiscipline panel = GetDisciplinePanel();
        if (panel)
        {
            panel.ShowSelectedDiscipline();
            panel.unlockDisciplinePopUp.SetActive(false);
        }
    }

    /// <summary>
    /// The events panel, or null when the menu is not loaded.
    /// </summary>
    private UIPanelSelectDiscipline GetDisciplinePanel()
    {
        if (UIMainMenu.Instance)
        {
            return UIMainMenu.Instance.panelSelectDiscipline;
        }
        return null;
    }

    private void ShowLoader()
    {
        if (IAPLoaderController.Instance)
        {
            IAPLoaderController.Instance.ShowLoader();
        }
    }

    private void HideLoader()
    {
        if (IAPLoaderController.Instance)
        {
            IAPLoaderController.Instance.HideLoader();
        }
    }
}
