/*
 * Keeps a cloud key-value store, JCloudData, and the local Prefs store in step for the player's
 * level, the ads-removed flag, unlocked disciplines, per-discipline mastery levels and personal
 * bests. Keys are built as a prefix plus a discipline, such as "PB_", "MASTERY_" or "Discipline_",
 * joined with Discipline.Sprint, Hurdles, Swimming, LongJump, Javelin or Weightlifting. The save
 * helpers push local values to the cloud and the load helpers pull cloud values into Prefs, each
 * writing only when its comparison or flag check passes. FirstSave seeds starting bests, while the
 * public SaveProgress and LoadProgress only log a message on this platform.
 */
using UnityEngine;

public static class ICloudController {

	/// <summary>
	/// The sprint best alone decides whether this is a first run. A 0 there seeds sprint, hurdles
	/// and swimming with 999. Any nonzero sprint value writes nothing, even if hurdles or swimming
	/// read 0. Long jump, javelin and weightlifting are never seeded here.
	/// </summary>
	public static void FirstSave()
	{
		if(JCloudData.GetFloat("PB_" + Discipline.Sprint) == 0)
		{
			// if none of the results were saved -> it's the first install
			// because of some bugs, some people had the PB saved as 0
			// so we're using 999 instead.

			JCloudData.SetFloat("PB_" + Discipline.Sprint, 999);
			JCloudData.SetFloat("PB_" + Discipline.Hurdles, 999);
			JCloudData.SetFloat("PB_" + Discipline.Swimming, 999);
		}	
	}

	/// <summary>
	/// On this platform this only logs, and it reads or writes neither store.
	/// </summary>
	public static void SaveProgress()
	{	
		Debug.Log("iCloud not supported on this platform");
	}

	/// <summary>
	/// Like SaveProgress, this only logs and loads nothing into Prefs.
	/// </summary>
	public static void LoadProgress()
	{
		Debug.Log("iCloud not supported on this platform");
	}

	//Save current level
	private static void SaveLevel()
	{
		// The cloud level is only ever raised. With local 8 and cloud 7, 8 is written. With local
		// 5 and cloud 7, the cloud keeps 7.
		int level = Prefs.GetInt ("Level");
		int levelCloud = JCloudData.GetInt ("Level");
		if (level > levelCloud) {
			JCloudData.SetInt ("Level", level);
		}
	}

	//Save remove ads
	private static void SaveRemoveAds()
	{
		int remove_ads = 0;
		// Only a true flag is written, as 1. When ads are not removed locally, the cloud key is
		// left untouched, so a 1 stored earlier stays.
		if (Prefs.GetBool("AdsRemoved"))
		{
			remove_ads = 1;
			
			JCloudData.SetInt("AdsRemoved", remove_ads);
		}
	}

	//Save unlocked disciplines
	private static void SaveUnlockedDisciplines()
	{
		// A discipline is written as 1 only when it is unlocked locally. Locked ones are skipped
		// rather than written as 0, so this method never clears a cloud unlock. Resetting unlocked
		// to 0 does not change what is written.
		int unlocked = 0;
		if (Prefs.IsDisciplineUnlocked(Discipline.Sprint))
		{
			unlocked = 1;
			JCloudData.SetInt("Discipline_" + Discipline.Sprint, unlocked);
		}
		
		unlocked = 0;
		if (Prefs.IsDisciplineUnlocked(Discipline.Hurdles))
		{
			unlocked = 1;
			JCloudData.SetInt("Discipline_" + Discipline.Hurdles, unlocked);
		}
		
		unlocked = 0;
		if (Prefs.IsDisciplineUnlocked(Discipline.Swimming))
		{
			unlocked = 1;
			JCloudData.SetInt("Discipline_" + Discipline.Swimming, unlocked);
		}

		unlocked = 0;
		if (Prefs.IsDisciplineUnlocked(Discipline.Javelin))
		{
			unlocked = 1;
			JCloudData.SetInt("Discipline_" + Discipline.Javelin, unlocked);
		}

		unlocked = 0;
		if (Prefs.IsDisciplineUnlocked(Discipline.LongJump))
		{
			unlocked = 1;
			JCloudData.SetInt("Discipline_" + Discipline.LongJump, unlocked);
		}
		
		unlocked = 0;
		if (Prefs.IsDisciplineUnlocked(Discipline.Weightlifting))
		{
			unlocked = 1;
			JCloudData.SetInt("Discipline_" + Discipline.Weightlifting, unlocked);
		}
	}

	//Save Mastery levels
	private static void SaveMasteryLevels()
	{
		// Each discipline follows the same raise-only rule as the level. With local 3 and cloud 2,
		// 3 is written. With local 1 and cloud 2, nothing is written.
		int mastery = Prefs.GetMasteryLevel(Discipline.Sprint);
		int masteryCloud = JCloudData.GetInt("MASTERY_" + Discipline.Sprint);
		if (mastery > masteryCloud)
		{
			JCloudData.SetInt("MASTERY_" + Discipline.Sprint, mastery);
		}
		
		int mastery_hurdles = Prefs.GetMasteryLevel(Discipline.Hurdles);
		int masteryCloud_hurdles = JCloudData.GetInt("MASTERY_" + Discipline.Hurdles);
		if (mastery_hurdles > masteryCloud_hurdles)
		{
			JCloudData.SetInt("MASTERY_" + Discipline.Hurdles, mastery_hurdles);
		}
		
		int mastery_swimming = Prefs.GetMasteryLevel(Discipline.Swimming);
		int masteryCloud_swimming = JCloudData.GetInt("MASTERY_" + Discipline.Swimming);
		if (mastery_swimming > masteryCloud_swimming)
		{
			JCloudData.SetInt("MASTERY_" + Discipline.Swimming, mastery_swimming);
		}

		int mastery_javelin = Prefs.GetMasteryLevel(Discipline.Javelin);
		int masteryCloud_javelin = JCloudData.GetInt("MASTERY_" + Discipline.Javelin);
		if (mastery_javelin > masteryCloud_javelin)
		{
			JCloudData.SetInt("MASTERY_" + Discipline.Javelin, mastery_javelin);
		}

		int mastery_lj = Prefs.GetMasteryLevel(Discipline.LongJump);
		int masteryCloud_lj = JCloudData.GetInt("MASTERY_" + Discipline.LongJump);
		if (mastery_lj > masteryCloud_lj)
		{
			JCloudData.SetInt("MASTERY_" + Discipline.LongJump, mastery_lj);
		}
		
		int mastery_we = Prefs.GetMasteryLevel(Discipline.Weightlifting);
		int masteryCloud_we = JCloudData.GetInt("MASTERY_" + Discipline.Weightlifting);
		if (mastery_we > masteryCloud_we)
		{
			JCloudData.SetInt("MASTERY_" + Discipline.Weightlifting, mastery_we);
		}
	}

	//Save Best Records
	private static void SaveBestResults()
	{
		// For sprint, hurdles and swimming, a lower local value replaces the cloud one. Against a
		// seeded 999, a local 12.4 is written.
		float best = Prefs.GetBest(Discipline.Sprint);
		float bestCloud = JCloudData.GetFloat("PB_" + Discipline.Sprint);
		if (best < bestCloud)
		{
			JCloudData.SetFloat("PB_" + Discipline.Sprint, best);
		}
		
		float best_hurdles = Prefs.GetBest(Discipline.Hurdles);
		float bestCloud_hurdles = JCloudData.GetFloat("PB_" + Discipline.Hurdles);
		if (best_hurdles < bestCloud_hurdles)
		{
			JCloudData.SetFloat("PB_" + Discipline.Hurdles, best_hurdles);
		}
		
		float best_swimming = Prefs.GetBest(Discipline.Swimming);
		float bestCloud_swimming = JCloudData.GetFloat("PB_" + Discipline.Swimming);
		if (best_swimming < bestCloud_swimming)
		{
			JCloudData.SetFloat("PB_" + Discipline.Swimming, best_swimming);
		}
		
		// For long jump, javelin and weightlifting the comparison is greater-than. A local 7.1
		// beats a cloud 6.8 and is written, while an equal value writes nothing.
		float best_lj = Prefs.GetBest(Discipline.LongJump);
		float bestCloud_lj = JCloudData.GetFloat("PB_" + Discipline.LongJump);
		if (best_lj > bestCloud_lj)
		{
			JCloudData.SetFloat("PB_" + Discipline.LongJump, best_lj);
		}

		float best_javelin = Prefs.GetBest(Discipline.Javelin);
		float bestCloud_javelin = JCloudData.GetFloat("PB_" + Discipline.Javelin);
		if (best_javelin > bestCloud_javelin)
		{
			JCloudData.SetFloat("PB_" + Discipline.Javelin, best_javelin);
		}
		
		float best_we = Prefs.GetBest(Discipline.Weightlifting);
		float bestCloud_we = JCloudData.GetFloat("PB_" + Discipline.Weightlifting);
		if (best_we > bestCloud_we)
		{
			JCloudData.SetFloat("PB_" + Discipline.Weightlifting, best_we);
		}
	}

	/// LOADS  /////////////
	private static void LoadLevel()
	{
		// The local level is raised only when the cloud value is strictly higher.
		int level = Prefs.GetInt ("Level");
		int levelCloud = JCloudData.GetInt ("Level");
		if (levelCloud > level) {
			Prefs.SetInt ("Level", levelCloud);
			// AddExperience(0) adds no experience but runs after the level write.
			// ExperienceController.Instance must be non-null here, or this line throws.
			ExperienceController.Instance.AddExperience (0); // this is horrible, but it works
		}
	}

	//Load remove ads
	private static void LoadRemoveAds()
	{
		// Only a cloud value of exactly 1 sets the local flag. Any other value, including 0,
		// leaves local AdsRemoved as it was, so loading never clears it.
		int remove_ads = JCloudData.GetInt("AdsRemoved");
		if (remove_ads == 1)
		{
			Prefs.SetBool("AdsRemoved", true);
		}
	}

	//Load unlocked disciplines
	private static void LoadUnlockedDisciplines()
	{
		// A discipline is unlocked locally when its cloud key holds exactly 1. Any other value
		// leaves it alone, so nothing is ever locked by loading.
		if ((int)JCloudData.GetInt("Discipline_" + Discipline.Sprint) == 1)
		{
			Prefs.UnlockDiscipline(Discipline.Sprint);
		}
		
		if ((int)JCloudData.GetInt("Discipline_" + Discipline.Hurdles) == 1)
		{
			Prefs.UnlockDiscipline(Discipline.Hurdles);
		}
		
		if ((int)JCloudData.GetInt("Discipline_" + Discipline.Swimming) == 1)
		{
			Prefs.UnlockDiscipline(Discipline.Swimming);
		}

		if ((int)JCloudData.GetInt("Discipline_" + Discipline.LongJump) == 1)
		{
			Prefs.UnlockDiscipline(Discipline.LongJump);
		}
		
		if ((int)JCloudData.GetInt("Discipline_" + Discipline.Javelin) == 1)
		{
			Prefs.UnlockDiscipline(Discipline.Javelin);
		}
		
		if ((int)JCloudData.GetInt("Discipline_" + Discipline.Weightlifting) == 1)
		{
			Prefs.UnlockDiscipline(Discipline.Weightlifting);
		}
	}
	//Load Mastery levels
	private static void LoadMasteryLevels()
	{
		// Mastery is copied from the cloud only when it is strictly higher. With cloud 4 and local
		// 2, mastery becomes 4. Equal or lower cloud values leave local mastery unchanged.
		int mastery = Prefs.GetMasteryLevel(Discipline.Sprint);
		int masteryCloud = JCloudData.GetInt("MASTERY_" + Discipline.Sprint);
		if (masteryCloud > mastery)
		{
			Prefs.SetMasteryLevel(Discipline.Sprint, masteryCloud);
		}
		
		int mastery_hurdles = Prefs.GetMasteryLevel(Discipline.Hurdles);
		int masteryCloud_hurdles = JCloudData.GetInt("MASTERY_" + Discipline.Hurdles);
		if (masteryCloud_hurdles > mastery_hurdles)
		{
			Prefs.SetMasteryLevel(Discipline.Hurdles, masteryCloud_hurdles);
		}
		
		int mastery_swimming = Prefs.GetMasteryLevel(Discipline.Swimming);
		int masteryCloud_swimming = JCloudData.GetInt("MASTERY_" + Discipline.Swimming);
		if (masteryCloud_swimming > mastery_swimming)
		{
			Prefs.SetMasteryLevel(Discipline.Swimming, masteryCloud_swimming);
		}

		int mastery_lj = Prefs.GetMasteryLevel(Discipline.LongJump);
		int masteryCloud_lj = JCloudData.GetInt("MASTERY_" + Discipline.LongJump);
		if (masteryCloud_lj > mastery_lj)
		{
			Prefs.SetMasteryLevel(Discipline.LongJump, masteryCloud_lj);
		}

		int mastery_javelin = Prefs.GetMasteryLevel(Discipline.Javelin);
		int masteryCloud_javelin = JCloudData.GetInt("MASTERY_" + Discipline.Javelin);
		if (masteryCloud_javelin > mastery_javelin)
		{
			Prefs.SetMasteryLevel(Discipline.Javelin, masteryCloud_javelin);
		}
		
		int mastery_we = Prefs.GetMasteryLevel(Discipline.Weightlifting);
		int masteryCloud_we = JCloudData.GetInt("MASTERY_" + Discipline.Weightlifting);
		if (masteryCloud_we > mastery_we)
		{
			Prefs.SetMasteryLevel(Discipline.Weightlifting, masteryCloud_we);
		}
	}
	
	//Load Best Records
	private static void LoadBestResults()
	{
		// For all six disciplines, the cloud best is copied into Prefs only when it is strictly
		// greater than the local best. Equal values change nothing.
		float best = Prefs.GetBest(Discipline.Sprint);
		float bestCloud = JCloudData.GetFloat("PB_" + Discipline.Sprint);
		if (bestCloud > best)
		{
			Prefs.SetBest(Discipline.Sprint, bestCloud);
		}
		
		float best_hurdles = Prefs.GetBest(Discipline.Hurdles);
		float bestCloud_hurdles = JCloudData.GetFloat("PB_" + Discipline.Hurdles);
		if (bestCloud_hurdles > best_hurdles)
		{
			Prefs.SetBest(Discipline.Hurdles, bestCloud_hurdles);
		}
		
		float best_swimming = Prefs.GetBest(Discipline.Swimming);
		float bestCloud_swimming = JCloudData.GetFloat("PB_" + Discipline.Swimming);
		if (bestCloud_swimming > best_swimming)
		{
			Prefs.SetBest(Discipline.Swimming, bestCloud_swimming);
		}
		
		float best_lj = Prefs.GetBest(Discipline.LongJump);
		float bestCloud_lj = JCloudData.GetFloat("PB_" + Discipline.LongJump);
		if (bestCloud_lj > best_lj)
		{
			Prefs.SetBest(Discipline.LongJump, bestCloud_lj);
		}

		float best_javelin = Prefs.GetBest(Discipline.Javelin);
		float bestCloud_javelin = JCloudData.GetFloat("PB_" + Discipline.Javelin);
		if (bestCloud_javelin > best_javelin)
		{
			Prefs.SetBest(Discipline.Javelin, bestCloud_javelin);
		}
		
		float best_we = Prefs.GetBest(Discipline.Weightlifting);
		float bestCloud_we = JCloudData.GetFloat("PB_" + Discipline.Weightlifting);
		if (bestCloud_we > best_we)
		{
			Prefs.SetBest(Discipline.Weightlifting, bestCloud_we);
		}
	}
}
