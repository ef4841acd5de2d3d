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
        Buy(RemoveAdsId, ApplyRemoveAds);
    }

    public void BuyUnlockAll()
    {
        Buy(UnlockAllId, ApplyUnlockAll);
    }

    public void BuyDiscipline(Discipline discipline)
    {
        Buy(UnlockDisciplinePrefix + discipline, () => ApplyDiscipline(discipline));
    }

    /// <summary>
    /// Asks the store for the product behind the loader, and applies it when paid.
    /// </summary>
    private void Buy(string productId, System.Action apply)
    {
        ShowLoader();
        AppStore.Purchase(productId, paid =>
        {
            HideLoader();
            if (paid)
            {
                apply();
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
