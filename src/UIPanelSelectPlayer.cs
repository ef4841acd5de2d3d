/*
 * Lets one or two players pick a country, skin color and gender before a match. The six selections
 * live in private fields that Init loads from Prefs, and every change rewrites all six through
 * SaveValues. Each change is pushed to listeners through the three static events with an isPlayer2
 * flag, while the flag images and gender labels here are refreshed from ResourcesHolder and Prefs.
 * Init has to run before any button so that the fields hold the stored choices. Randomize drives
 * the same Next buttons on a timer and can end on a special easter-egg character.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using MovementEffects;
using TMPro;
using UnityRandom = UnityEngine.Random;

public class UIPanelSelectPlayer : MonoBehaviour
{

	public RectTransform lockersLeft;
	public RectTransform lockersRight;

	public GameObject singlePlayer;
	public GameObject doublePlayer;

	public Image flagImage;
	public Image flagImageP1;
	public Image flagImageP2;

	public TextMeshProUGUI maleFemale;
	public TextMeshProUGUI maleFemaleP1;
	public TextMeshProUGUI maleFemaleP2;

	/// <summary>
	/// The three delegates share the isPlayer2 flag so one handler can serve both players; false
	/// means player 1.
	/// </summary>
	public delegate void CountryChanged(Country country, bool isPlayer2 = false);

	public delegate void GenderChanged(Gender gender, bool isPlayer2 = false);

	public delegate void SkinColorChanged(SkinColor color, bool isPlayer2 = false);

	public static event SkinColorChanged OnSkinColorChanged;

	public static event CountryChanged OnCountryChanged;

	public static event GenderChanged OnGenderChanged;

	/// <summary>
	/// Player 1's choices; the P2 set below mirrors them for player 2. Both sets exist and are
	/// saved even in a one-player game.
	/// </summary>
	private Country selectedCountry;
	private SkinColor selectedSkinColor;
	private Gender selectedGender;

	private Country selectedCountryP2;
	private SkinColor selectedSkinColorP2;
	private Gender selectedGenderP2;

    public void Init()
	{
		if (GameState.Is2PlayerGame)
		{
			singlePlayer.SetActive(false);
			doublePlayer.SetActive(true);
			
			// The two-player layout pushes the lockers further out: -666 and 710, against -555 and
			// 620 for one player.
			lockersLeft.anchoredPosition = new Vector2(-666, -50f);
			lockersRight.anchoredPosition = new Vector2(710, -50f);
		}
		else
		{
			singlePlayer.SetActive(true);
			doublePlayer.SetActive(false);
			
			
			lockersLeft.anchoredPosition = new Vector2(-555f, -50f);
			lockersRight.anchoredPosition = new Vector2(620, -50f);
		}

		// Values are loaded first so that the events and the flag and label calls below show the
		// stored choices rather than the field defaults.
		LoadValues();
		SetMenuPlayers();
		SetFlag(true);
		SetFlag();
		SetGender(true);
		SetGender();
	}

    private void SetMenuPlayers()
	{
		// Each event is null-checked once and then raised twice, for player 1 and then player 2,
		// so a listener sees both players' loaded state.
		if (OnSkinColorChanged != null)
		{
			OnSkinColorChanged(selectedSkinColor);
			OnSkinColorChanged(selectedSkinColorP2, true);
		}

		if (OnGenderChanged != null)
		{
			OnGenderChanged(selectedGender);
			OnGenderChanged(selectedGenderP2, true);
		}

		if (OnCountryChanged != null)
		{
			OnCountryChanged(selectedCountry);
			OnCountryChanged(selectedCountryP2, true);
		}
	}

	public void ButtonBack()
	{
		// Saving before leaving keeps the choices when the panel opens again, since Init reloads
		// them from Prefs.
		SaveValues();
		UIMainMenu.Instance.ShowSelectMode();
	}

	public void ButtonConfirm()
	{
		SaveValues();
		UIMainMenu.Instance.ShowSelectDiscipline();
	}

	public void ButtonSkinPrev(bool isPlayer2)
	{
		if(isPlayer2)
		{
			// While the easter-egg country is chosen, any skin step leaves it for Independent and
			// rerolls instead; the return skips SaveValues here because Randomize saves when it
			// ends.
			if (selectedCountryP2 == Country.ZzzEasterEgg)
			{
				selectedCountryP2 = Country.Independent;
				ButtonRandomize(true);
				return;
			}
			
			// Stepping back wraps from White to Latino; any other color moves to the previous enum
			// value.
			switch (selectedSkinColorP2)
			{
				case SkinColor.White:
					selectedSkinColorP2 = SkinColor.Latino;
					break;
				default:
					selectedSkinColorP2 -= 1;
					break;
			}
			if (OnSkinColorChanged != null)
			{
				OnSkinColorChanged(selectedSkinColorP2, isPlayer2);
			}
		}
		else
		{
			if (selectedCountry == Country.ZzzEasterEgg)
			{
				selectedCountry = Country.Independent;
				ButtonRandomize(false);
				return;
			}
			
			switch (selectedSkinColor)
			{
				case SkinColor.White:
					selectedSkinColor = SkinColor.Latino;
					break;
				default:
					selectedSkinColor -= 1;
					break;
			}
			if (OnSkinColorChanged != null)
			{
				OnSkinColorChanged(selectedSkinColor, isPlayer2);
			}
		}


		SaveValues();
	}

	public void ButtonSkinNext(bool isPlayer2)
	{
		if(isPlayer2)
		{
			if (selectedCountryP2 == Country.ZzzEasterEgg)
			{
				selectedCountryP2 = Country.Independent;
				ButtonRandomize(true);
				return;
			}
			
			// Going forward wraps Latino, and the easter-egg color too, back to White; any other
			// color moves to the next enum value.
			if (selectedSkinColorP2 == SkinColor.Latino || selectedSkinColorP2 == SkinColor.EasterEgg)
			{
				selectedSkinColorP2 = SkinColor.White;
			}
			else
			{
				selectedSkinColorP2 += 1;
			}

			if (OnSkinColorChanged != null)
			{
				OnSkinColorChanged(selectedSkinColorP2, isPlayer2);
			}
		}
		else
		{
			if (selectedCountry == Country.ZzzEasterEgg)
			{
				selectedCountry = Country.Independent;
				ButtonRandomize(false);
				return;
			}
			
			if (selectedSkinColor == SkinColor.Latino || selectedSkinColor == SkinColor.EasterEgg)
			{
				selectedSkinColor = SkinColor.White;
			}
			else
			{
				selectedSkinColor += 1;
			}

			if (OnSkinColorChanged != null)
			{
				OnSkinColorChanged(selectedSkinColor, isPlayer2);
			}
		}


		SaveValues();
	}

	public void ButtonGenderPrev(bool isPlayer2)
	{
		if(isPlayer2)
		{
			// Prev and Next both toggle the gender. The saved value decides it, not the field: a
			// stored 0 becomes Female and anything else becomes Male.
			if (Prefs.GetInt("Gender_2") == 0)
			{
				selectedGenderP2 = Gender.Female;
			}
			else
			{
				selectedGenderP2 = Gender.Male;
			}

			if (OnGenderChanged != null)
			{
				OnGenderChanged(selectedGenderP2, isPlayer2);
			}
		}
		else
		{
			if (Prefs.GetInt("Gender") == 0)
			{
				selectedGender = Gender.Female;
			}
			else
			{
				selectedGender = Gender.Male;
			}

			if (OnGenderChanged != null)
			{
				OnGenderChanged(selectedGender, isPlayer2);
			}
		}

		// SaveValues has to run before SetGender, because SetGender reads the label from Prefs; in
		// the other order the label would show the old gender.
		SaveValues();
		SetGender(isPlayer2);
	}

	public void ButtonGenderNext(bool isPlayer2)
	{
		if(isPlayer2)
		{
			if (Prefs.GetInt("Gender_2") == 0)
			{
				selectedGenderP2 = Gender.Female;
			}
			else
			{
				selectedGenderP2 = Gender.Male;
			}

			if (OnGenderChanged != null)
			{
				OnGenderChanged(selectedGenderP2, isPlayer2);
			}
		}
		else
		{
			if (Prefs.GetInt("Gender") == 0)
			{
				selectedGender = Gender.Female;
			}
			else
			{
				selectedGender = Gender.Male;
			}

			if (OnGenderChanged != null)
			{
				OnGenderChanged(selectedGender, isPlayer2);
			}
		}

		SaveValues();
		SetGender(isPlayer2);
	}

	public void ButtonCountryPrev(bool isPlayer2)
	{
		if(isPlayer2)
		{
			if (selectedCountryP2 == Country.ZzzEasterEgg)
			{
				selectedCountryP2 = Country.Independent;
				ButtonRandomize(true);
				return;
			}
			
			// ResourcesHolder decides the order of the countries and how it wraps around.
			selectedCountryP2 = ResourcesHolder.Instance.GetPrevCountry(selectedCountryP2);

			if (OnCountryChanged != null)
			{
				OnCountryChanged(selectedCountryP2, isPlayer2);
			}
		}
		else
		{
			if (selectedCountry == Country.ZzzEasterEgg)
			{
				ButtonRandomize(false);
				return;
			}
			
			selectedCountry = ResourcesHolder.Instance.GetPrevCountry(selectedCountry);

			if (OnCountryChanged != null)
			{
				OnCountryChanged(selectedCountry, isPlayer2);
			}
		}
		
		// Only the flag of the player who changed is updated; SaveValues then stores both players.
		SetFlag(isPlayer2);
		SaveValues();
	}

	public void ButtonCountryNext(bool isPlayer2)
	{
		if(isPlayer2)
		{
			if (selectedCountryP2 == Country.ZzzEasterEgg)
			{
				selectedCountryP2 = Country.Independent;
				ButtonRandomize(true);
				return;
			}
			
			selectedCountryP2 = ResourcesHolder.Instance.GetNextCountry(selectedCountryP2);

			if (OnCountryChanged != null)
			{
				OnCountryChanged(selectedCountryP2, isPlayer2);
			}
		}
		else
		{
			if (selectedCountry == Country.ZzzEasterEgg)
			{
				selectedCountry = Country.Independent;
				ButtonRandomize(false);
				return;
			}
			
			selectedCountry = ResourcesHolder.Instance.GetNextCountry(selectedCountry);
			if (OnCountryChanged != null)
			{
				OnCountryChanged(selectedCountry, isPlayer2);
			}

		}
		
		SetFlag(isPlayer2);
		SaveValues();
	}

	/// <summary>
	/// Player 1's flag goes into two images, flagImage and flagImageP1, so both layouts show it;
	/// player 2 has only flagImageP2.
	/// </summary>
	private void SetFlag( bool isPlayer2 = false)
	{
		if (isPlayer2)
		{
			flagImageP2.sprite = ResourcesHolder.Instance.GetFlagForCountry(selectedCountryP2);
		}
		else
		{
			flagImage.sprite = ResourcesHolder.Instance.GetFlagForCountry(selectedCountry);
			flagImageP1.sprite = ResourcesHolder.Instance.GetFlagForCountry(selectedCountry);
		}
	}

	private void SetGender(bool isPlayer2 = false)
	{
		if (isPlayer2)
		{
			// A stored 0 reads as Male and any other value as Female, matching how the gender
			// buttons toggle.
			if (Prefs.GetInt("Gender_2") == 0)
			{
				maleFemaleP2.text = "Male";
			}
			else
			{
				maleFemaleP2.text = "Female";
			}
		}
		else
		{
			if (Prefs.GetInt("Gender") == 0)
			{
				maleFemale.text = "Male";
				maleFemaleP1.text = "Male";
			}
			else
			{
				maleFemale.text = "Female";
				maleFemaleP1.text = "Female";
			}
		}
	}

	public void ButtonRandomize(bool isPlayer2)
	{
		// Runs on the MovementEffects Timing scheduler, so the shuffle spreads over frames and
		// this call returns at once.
		Timing.RunCoroutine(Randomize(isPlayer2));
	}

	/// <summary>
	/// Sets random starting values, then steps through 9 to 24 rapid changes, 0.05 s apart, as a
	/// visible shuffle. For example, stepsLeft = 12 gives 12 country steps, 4 gender steps (at 9, 6, 3,
	/// 0) and 6 skin steps (at 10, 8, 6, 4, 2, 0).
	/// </summary>
	private IEnumerator<float> Randomize(bool isPlayer2)
	{
		if (isPlayer2)
		{
			// UnityEngine.Random.Range with ints excludes the upper bound: skin 0 to 3, gender 0
			// to 1, country 0 to 52, and the step count below 10 to 24.
			selectedSkinColorP2 = (SkinColor)UnityRandom.Range(0, 4);
			selectedGenderP2 = (Gender)UnityRandom.Range(0, 2);
			selectedCountryP2 = (Country)UnityRandom.Range(0, 53);
		}
		else
		{
			selectedSkinColor = (SkinColor)UnityRandom.Range(0, 4);
			selectedGender = (Gender)UnityRandom.Range(0, 2);
			selectedCountry = (Country)UnityRandom.Range(0, 53);
		}

		int stepsLeft = UnityRandom.Range(10, 25);

		while (stepsLeft > 0)
		{
			stepsLeft--;
			if (stepsLeft % 3 == 0)
			{
				ButtonGenderNext(isPlayer2);
			}
			if (stepsLeft % 2 == 0)
			{
				ButtonSkinNext(isPlayer2);
			}

			// Each step saves through the button methods, so Prefs follow the shuffle as it plays.
			ButtonCountryNext(isPlayer2);
			AudioController.Instance.PlayRandomSwipe();
			yield return Timing.WaitForSeconds(0.05f);
		}

		// About a 4% chance, rolled once after the shuffle.
		if (UnityRandom.value > 0.96f)
		{
			Debug.Log("Randomized Easter Egg");
			SetEasterEggCharacter(isPlayer2);
		}
		
		SaveValues();
	}

	private void SetEasterEggCharacter(bool isPlayer2)
	{
		// Both country and skin switch to the easter-egg values; the skin and country buttons
		// check the country to leave this state.
		AudioController.Instance.PlayAlienEasterEgg();
		
		if(isPlayer2)
		{
			selectedCountryP2 = Country.ZzzEasterEgg;
			selectedSkinColorP2 = SkinColor.EasterEgg;
			if (OnCountryChanged != null)
			{
				OnCountryChanged(selectedCountryP2, isPlayer2);
			}
			if (OnSkinColorChanged != null)
			{
				OnSkinColorChanged(selectedSkinColorP2, isPlayer2);
			}
		}
		else
		{
			selectedCountry = Country.ZzzEasterEgg;
			selectedSkinColor = SkinColor.EasterEgg;
			if (OnCountryChanged != null)
			{
				OnCountryChanged(selectedCountry, isPlayer2);
			}
			if (OnSkinColorChanged != null)
			{
				OnSkinColorChanged(selectedSkinColor, isPlayer2);
			}
		}
		SetFlag(isPlayer2);
	}

	private void LoadValues()
	{
		// Stored ints are cast straight to the enums without a range check.
		selectedCountry = (Country)Prefs.GetInt("Country");
		selectedSkinColor = (SkinColor)Prefs.GetInt("SkinColor");
		selectedGender = (Gender)Prefs.GetInt("Gender");

		selectedCountryP2 = (Country)Prefs.GetInt("Country_2");
		selectedSkinColorP2 = (SkinColor)Prefs.GetInt("SkinColor_2");
		selectedGenderP2 = (Gender)Prefs.GetInt("Gender_2");
	}

	private void SaveValues()
	{
		// All six values are written every time, whichever player changed.
		Prefs.SetInt("Country", (int)selectedCountry);
		Prefs.SetInt("SkinColor", (int)selectedSkinColor);
		Prefs.SetInt("Gender", (int)selectedGender);

		Prefs.SetInt("Country_2", (int)selectedCountryP2);
		Prefs.SetInt("SkinColor_2", (int)selectedSkinColorP2);
		Prefs.SetInt("Gender_2", (int)selectedGenderP2);
	}
}
