// Scene 0: the main menu, with the managers that live across scenes (each keeps itself with
// DontDestroyOnLoad; a second copy from a later load destroys itself).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Build is the only entry point, and its order matters. BuildManagers runs before the canvas
/// because BuildOptions reads the static social field that BuildManagers sets. The panels come
/// before the tutorial and the menu's unlockAllPopUp because both are taken from the discipline
/// panel once it exists.
/// </summary>
public static class MainMenuScene
{
    public static void Build()
    {
        // First, so the first-launch defaults stand before anything reads the prefs.
        Kit.Obj("FirstLaunchSettings").AddComponent<FirstLaunchSettings>();
        // Only the manager objects are made here; the menu UI below does not depend on them except
        // through the social field.
        BuildManagers();

        // UIMainMenu sits on the canvas object itself, so menu.transform is the canvas; the
        // discipline panel's pop-ups use that to parent themselves to the canvas.
        Transform canvas = Parts.Canvas("Canvas");
        UIMainMenu menu = canvas.gameObject.AddComponent<UIMainMenu>();
        menu.panels = Kit.Ui("Panels", canvas).GetComponent<RectTransform>();
        // The offsets 0, 1280 and 2560 place the mode, player and discipline panels side by side
        // in the Panels container, 1280 units apart. That is the same width given to the LittleMen
        // strip.
        menu.panelSelectMode = BuildModePanel(menu);
        menu.panelSelectPlayer = BuildPlayerPanel(menu.panels);
        menu.panelSelectDiscipline = BuildDisciplinePanel(menu);
        // This has to follow the discipline panel's build: the menu holds the same pop-up object
        // that the discipline panel created, not a second copy.
        menu.unlockAllPopUp = menu.panelSelectDiscipline.unlockAllPopUp;
        // The tutorial is made after the panels and the pop-ups under the canvas, and it gets a
        // back-reference to the discipline panel it serves.
        menu.panelSelectDiscipline.uiTutorial = BuildTutorial(canvas, menu.panelSelectDiscipline);
        // The button handler is named by a string that must match a method on the target exactly.
        // The compiler does not check it, and the same holds for every Kit.Button and Kit.Trigger
        // call below.
        Kit.Button("OptionsButton", canvas, menu, "ButtonShowOptions");
        // BuildOptions points the Close button at the menu, not at the pop-up, so closing goes
        // through UIMainMenu.ButtonCloseOptions.
        menu.optionsPopUp = BuildOptions(canvas, menu);
        GameObject quit = Kit.Ui("QuitPopUp", canvas, 0, 0, false);
        // The quit pop-up's component sits on the pop-up object, and both buttons call into it
        // rather than into the menu.
        menu.quitPopUp = quit.AddComponent<UIQuitPopUp>();
        Kit.Text("QuitText", quit.transform, "DO YOU WANT TO QUIT?");
        Kit.Button("Quit", quit.transform, menu.quitPopUp, "ButtonQuit");
        Kit.Button("QuitBack", quit.transform, menu.quitPopUp, "ButtonBack");
        // Index 0 is player 1 (isPlayer2 false) and index 1 is player 2, built at x -420 and 420.
        menu.playersMenu = new GameObject[] { BuildMenuPlayer(canvas, false), BuildMenuPlayer(canvas, true) };

        // The bar's returned transform is dropped here; the overlay scene keeps it as the target
        // for flying experience stars.
        Parts.LevelBar(canvas);

        // The two easter eggs come last, after all menu UI under the canvas.
        BuildLocker(canvas);
        BuildLittleMen(canvas);
    }

    /// <summary>
    /// Holds the SocialController made in BuildManagers. BuildOptions uses it only when
    /// SocialController.Instance is null, and being static it keeps pointing at the most recent one
    /// built.
    /// </summary>
    private static SocialController social;

    private static void BuildManagers()
    {
        // The data lists come from JSON and are set straight onto the holder: events, countries
        // and skin materials.
        ResourcesHolder resources = Kit.Obj("ResourcesHolder").AddComponent<ResourcesHolder>();
        resources.disciplines = Data.Load<List<DisciplineScriptable>>("disciplines.json");
        resources.countries = Data.Load<List<CountryScriptable>>("countries.json");
        resources.bodyMaterials = Data.Load<Material[]>("skins.json");

        GameObject audio = Kit.Obj("AudioController");
        AudioController sounds = audio.AddComponent<AudioController>();
        sounds.musicIntro = Kit.Source("musicIntro", audio.transform, 8f);
        sounds.musicLoop = Kit.Source("musicLoop", audio.transform, 60f);
        // The experience sound gets a pool of three separate sources, expAdded1 to expAdded3,
        // instead of a single source.
        sounds.expAddedPool = new AudioSource[] { Kit.Source("expAdded1", audio.transform, 0.3f), Kit.Source("expAdded2", audio.transform, 0.3f), Kit.Source("expAdded3", audio.transform, 0.3f) };

        Kit.Obj("ExperienceController").AddComponent<ExperienceController>();
        // The result holder receives its behaviours object from Parts at build time.
        Kit.Obj("ResultHolder").AddComponent<ResultHolder>().BehavioursHolder = Parts.Behaviours();
        Kit.Obj("BonusController").AddComponent<BonusController>().bonusesData = Data.Load<List<BonusScriptable>>("bonuses.json");
        // What keeps no copy of itself lives under the DontDestroyOnLoad object.
        GameObject persistent = Kit.Obj("DontDestroyOnLoad");
        // EasterEggsController and the IAPLoader are parented below this object. The other
        // managers stay at the root and handle their own persistence.
        persistent.AddComponent<DontDestroyOnLoad>();
        EasterEggsController eggs = Kit.Obj("EasterEggsController", persistent.transform).AddComponent<EasterEggsController>();
        // Each egg prefab is a named object with a single SpriteRenderer whose sprite is looked up
        // by the second argument.
        eggs.Jaguar = EggPrefab("Jaguar", "jaguar");
        eggs.NakedMan = EggPrefab("NakedMan", "naked man");
        eggs.Shark = EggPrefab("Shark", "shark");
        eggs.Parrot = EggPrefab("Parrot", "parrot");
        // From here on the managers are plain root objects with just their component added. No
        // fields are set on them except that the SocialController is remembered in social.
        Kit.Obj("AdsController").AddComponent<AdsController>();
        Kit.Obj("AdsHeyzap").AddComponent<AdsHeyzap>();
        Kit.Obj("AdsTapdaqOnBootup").AddComponent<AdsTapdaqOnBootup>();
        social = Kit.Obj("SocialController").AddComponent<SocialController>();
        Kit.Obj("IAPController").AddComponent<IAPController>();
        Kit.Obj("Share").AddComponent<Share>();
        GameObject loader = Kit.Ui("IAPLoader", persistent.transform);
        // The loader is not under the main menu canvas, so it needs a Canvas of its own for its
        // text to be drawn at all.
        loader.AddComponent<Canvas>();
        loader.AddComponent<IAPLoaderController>();
        Kit.Text("LoaderText", loader.transform, "PLEASE WAIT...");
    }

    /// <summary>An easter egg's prefab: a sprite in the event's world.</summary>
    private static GameObject EggPrefab(string name, string sprite)
    {
        GameObject egg = Engine.NewPrefab(name);
        egg.AddComponent<SpriteRenderer>().sprite = Kit.Sprite(sprite);
        return egg;
    }

    private static UIPanelSelectMode BuildModePanel(UIMainMenu menu)
    {
        // At offset 0, the mode panel is the first one in view within Panels.
        GameObject panel = Kit.Ui("PanelSelectMode", menu.panels, 0, 0);
        UIPanelSelectMode mode = panel.AddComponent<UIPanelSelectMode>();
        mode.anim = panel.AddComponent<Animator>();
        // Tap to start plays the panel's Show clip.
        RuntimeAnimatorController modeAnim = new RuntimeAnimatorController("panel select mode");
        // TapToStart is added first and carries the trigger: firing Show moves the animator to the
        // Show state. Nothing leads back out of Show.
        modeAnim.AddState("TapToStart", 1f, true).OnTrigger("Show", "Show");
        modeAnim.AddState("Show", 0.5f);
        // The controller is built in code and assigned last, after both states and the transition
        // exist.
        mode.anim.runtimeAnimatorController = modeAnim;
        Kit.Button("TapToStart", panel.transform, mode, "ButtonTapToStart", sprite: "tap to start");
        Kit.Button("OnePlayer", panel.transform, mode, "Button1Player", sprite: "1 player");
        Kit.Button("TwoPlayers", panel.transform, mode, "Button2Player", sprite: "2 players");
        return mode;
    }

    private static UIPanelSelectPlayer BuildPlayerPanel(Transform panels)
    {
        // The player panel sits one 1280 step to the right of the mode panel.
        GameObject panel = Kit.Ui("PanelSelectPlayer", panels, 1280, 0);
        UIPanelSelectPlayer players = panel.AddComponent<UIPanelSelectPlayer>();
        players.lockersLeft = Kit.Ui("LockersLeft", panel.transform).GetComponent<RectTransform>();
        players.lockersRight = Kit.Ui("LockersRight", panel.transform).GetComponent<RectTransform>();
        players.singlePlayer = Kit.Ui("SinglePlayer", panel.transform);
        players.flagImage = Kit.Image("Flag", players.singlePlayer.transform);
        players.maleFemale = Kit.Text("Gender", players.singlePlayer.transform);
        // The single-player block has one flag, one gender text and one button set. These buttons
        // are sent with isPlayer2 false, so they drive player 1.
        AthleteButtons(players, players.singlePlayer.transform, false);
        players.doublePlayer = Kit.Ui("DoublePlayer", panel.transform);
        // In two-player mode the two athlete blocks sit at x -320 and 320, each with its own flag
        // and gender text.
        Transform p1 = Kit.Ui("Player1", players.doublePlayer.transform, -320, 0).transform;
        players.flagImageP1 = Kit.Image("FlagP1", p1);
        players.maleFemaleP1 = Kit.Text("GenderP1", p1);
        AthleteButtons(players, p1, false);
        Transform p2 = Kit.Ui("Player2", players.doublePlayer.transform, 320, 0).transform;
        players.flagImageP2 = Kit.Image("FlagP2", p2);
        players.maleFemaleP2 = Kit.Text("GenderP2", p2);
        // Only the second block passes true, so its seven buttons call the same handlers as player
        // 1's but for player 2.
        AthleteButtons(players, p2, true);
        Kit.Button("Confirm", panel.transform, players, "ButtonConfirm");
        Kit.Button("Back", panel.transform, players, "ButtonBack");
        return players;
    }

    private static void AthleteButtons(UIPanelSelectPlayer players, Transform parent, bool isPlayer2)
    {
        // There are seven handlers, and each becomes one button under the given parent. The object
        // names repeat under each parent, so they are unique only per parent.
        foreach (string handler in new[] { "ButtonCountryPrev", "ButtonCountryNext", "ButtonSkinPrev", "ButtonSkinNext", "ButtonGenderPrev", "ButtonGenderNext", "ButtonRandomize" })
        {
            // Substring(6) drops the six-letter "Button" prefix to name the object, e.g.
            // "ButtonCountryPrev" gives "CountryPrev" and "ButtonRandomize" gives "Randomize".
            Kit.Button(handler.Substring(6), parent, players, handler, isPlayer2);
        }
    }

    private static UIPanelSelectDiscipline BuildDisciplinePanel(UIMainMenu menu)
    {
        // At 2560 the discipline panel is the third, two 1280 steps right of the mode panel.
        GameObject panel = Kit.Ui("PanelSelectDiscipline", menu.panels, 2560, 0);
        UIPanelSelectDiscipline events = panel.AddComponent<UIPanelSelectDiscipline>();
        events.disciplineLogo = Kit.Image("Discipline", panel.transform);
        // The logo takes raw press and release events instead of a click, with separate handlers
        // for pointer down and pointer up.
        Kit.Trigger(events.disciplineLogo.gameObject, EventTriggerType.PointerDown, events, "DisciplineOnPointerDown");
        Kit.Trigger(events.disciplineLogo.gameObject, EventTriggerType.PointerUp, events, "DisciplineOnPointerUp");
        events.disciplineName = Kit.Text("DisciplineName", panel.transform);
        Kit.Button("NextDiscipline", panel.transform, events, "ButtonNextDiscipline");
        Kit.Button("PrevDiscipline", panel.transform, events, "ButtonPrevDiscipline");
        // The panel holds two info blocks, one for unlocked events with the best-result text and
        // one for locked events.
        events.unlockedInfo = Kit.Ui("UnlockedInfo", panel.transform);
        events.unlockedInfoText = Kit.Text("BestInfo", events.unlockedInfo.transform);
        events.lockedInfo = Kit.Ui("LockedInfo", panel.transform);
        events.lockedInfoText = Kit.Text("LockedInfoText", events.lockedInfo.transform);
        events.buttonInfo = Kit.Button("Info", panel.transform, events, "ButtonInfo").gameObject;
        events.buttonUnlocked = Kit.Ui("ButtonUnlocked", panel.transform);
        // The Play button lives inside the ButtonUnlocked container, so hiding that container
        // hides Play with it. The padlock and Unlock All buttons sit directly on the panel.
        events.playButton = Kit.Button("Play", events.buttonUnlocked.transform, events, "ButtonPlaySelectedDiscipline", sprite: "play");
        events.buttonLocked = Kit.Button("Padlock", panel.transform, events, "ButtonUnlockDiscipline", sprite: "padlock").gameObject;
        events.buttonUnlockAll = Kit.Button("UnlockAll", panel.transform, events, "ButtonUnlockAll", sprite: "unlock all").gameObject;
        Kit.Button("DisciplineBack", panel.transform, events, "ButtonBack");
        // The medals are part of an unlocked event's info (only an unlocked event sets them).
        events.masteryMedals = new Image[6];
        // Six medals are made: i = 0 gives object "Medal1" with sprite "medal 1", up to i = 5
        // giving "Medal6" with "medal 6".
        for (int i = 0; i < events.masteryMedals.Length; i++)
        {
            events.masteryMedals[i] = Kit.Image("Medal" + (i + 1), events.unlockedInfo.transform, "medal " + (i + 1));
        }
        // A material named "locked" is handed to the panel as its overlay.
        events.overlayMaterial = new Material("locked");

        // The pop-ups sit under the canvas, above the sliding panels.
        events.unlockAllPopUp = Kit.Ui("UnlockAllPopUp", menu.transform, 0, 0, false);
        // The unlock-all pop-up holds only a price text and the Buy and Close buttons.
        events.unlockAllPriceText = Kit.Text("UnlockAllPrice", events.unlockAllPopUp.transform);
        Kit.Button("BuyUnlockAll", events.unlockAllPopUp.transform, events, "ButtonBuyUnlockAll");
        Kit.Button("CloseUnlockAll", events.unlockAllPopUp.transform, events, "ButtonCloseUnlockAll");
        // The single-event unlock pop-up has a text, two price icons and a price text, and uses
        // the same menu.transform parent as the unlock-all pop-up.
        events.unlockDisciplinePopUp = Kit.Ui("UnlockDisciplinePopUp", menu.transform, 0, 0, false);
        Transform popUp = events.unlockDisciplinePopUp.transform;
        events.unlockDisciplineText = Kit.Text("UnlockDisciplineText", popUp);
        events.unlockDisciplinePriceIcon = Kit.Image("UnlockDisciplineIcon", popUp);
        events.unlockDisciplinePriceIcon2 = Kit.Image("UnlockDisciplineIcon2", popUp);
        events.unlockDisciplinePriceText = Kit.Text("UnlockDisciplinePrice", popUp);
        Kit.Button("BuyDiscipline", popUp, events, "ButtonBuySelectedDiscipline");
        Kit.Button("CloseUnlockDiscipline", popUp, events, "ButtonCloseUnlockDiscipline");
        return events;
    }

    private static UITutorial BuildTutorial(Transform canvas, UIPanelSelectDiscipline events)
    {
        GameObject panel = Kit.Ui("Tutorial", canvas, 0, 0, false);
        UITutorial tutorial = panel.AddComponent<UITutorial>();
        // The tutorial needs the discipline panel, so it must be built after BuildDisciplinePanel
        // has returned.
        tutorial.uiSelectDiscipline = events;
        tutorial.titleText = Kit.Text("TutorialTitle", panel.transform);
        tutorial.infoText = Kit.Text("TutorialInfo", panel.transform);
        // There is one image per event with its own sprite. The 800 m uses the sprite "tutorial
        // 800 m", not a name built from the field.
        tutorial.tutSprint = Kit.Image("TutorialSprint", panel.transform, "tutorial sprint").gameObject;
        tutorial.tutHurdles = Kit.Image("TutorialHurdles", panel.transform, "tutorial hurdles").gameObject;
        tutorial.tutSwimming = Kit.Image("TutorialSwimming", panel.transform, "tutorial swimming").gameObject;
        tutorial.tutJavelin = Kit.Image("TutorialJavelin", panel.transform, "tutorial javelin").gameObject;
        tutorial.tutLongJump = Kit.Image("TutorialLongJump", panel.transform, "tutorial long jump").gameObject;
        tutorial.tutWeightlifting = Kit.Image("TutorialWeightlifting", panel.transform, "tutorial weightlifting").gameObject;
        tutorial.tutRowing = Kit.Image("TutorialRowing", panel.transform, "tutorial rowing").gameObject;
        tutorial.tutMiddleDistanceRunning = Kit.Image("TutorialMiddleDistanceRunning", panel.transform, "tutorial 800 m").gameObject;
        tutorial.tutPoleVault = Kit.Image("TutorialPoleVault", panel.transform, "tutorial pole vault").gameObject;
        // Of the nine images only pole vault is switched off here; the other eight start active.
        tutorial.tutPoleVault.SetActive(false);
        tutorial.play = Kit.Button("TutorialPlay", panel.transform, tutorial, "ButtonPlay", sprite: "play").gameObject;
        Kit.Button("TutorialClose", panel.transform, tutorial, "ButtonClose");
        tutorial.bgRect = Kit.Ui("TutorialBackground", panel.transform).GetComponent<RectTransform>();
        // posPlay is (0, 40) and posClose is (0, 0); both are only stored on the tutorial.
        tutorial.posPlay = new Vector2(0, 40);
        tutorial.posClose = new Vector2(0, 0);
        return tutorial;
    }

    private static UIOptionsPopUp BuildOptions(Transform canvas, UIMainMenu menu)
    {
        GameObject panel = Kit.Ui("Options", canvas, 0, 0, false);
        UIOptionsPopUp options = panel.AddComponent<UIOptionsPopUp>();
        // The sound button's own Image is kept so its sprite can be swapped between the on and off
        // sprites loaded next. This relies on Kit.Button giving the button an Image.
        options.soundImage = Kit.Button("Sound", panel.transform, options, "ButtonSoundToggle").GetComponent<Image>();
        options.soundOnSprite = Kit.Sprite("sound on");
        options.soundOffSprite = Kit.Sprite("sound off");
        GameObject notifications = Kit.Ui("Notifications", panel.transform);
        // The notifications icon is a button inside its own Notifications container, and its Image
        // is kept on the pop-up.
        options.notifImage = Kit.Button("NotificationsIcon", notifications.transform, options, "ButtonNotifications").GetComponent<Image>();
        options.achievementsOption = Kit.Button("Achievements", panel.transform, options, "ButtonAchievements").gameObject;
        Kit.Button("Leaderboards", panel.transform, options, "ButtonLeaderboards");
        // Sign-in and sign-out call the Play Games controller that lives across scenes.
        SocialController signIn = SocialController.Instance != null ? SocialController.Instance : social;
        // The login target is decided once, at build time. If SocialController.Instance is not
        // null it is used; otherwise the controller made in this build's BuildManagers, held in
        // social, is used.
        Kit.Button("LogIn", panel.transform, signIn, "LogIn");
        Kit.Button("LogOut", panel.transform, signIn, "LogOut");
        options.iCloudLoadOption = Kit.Button("ICloudLoad", panel.transform, options, "ButtonICloudLoad").gameObject;
        options.privacyOption = Kit.Button("Privacy", panel.transform, options, "ButtonPrivacy").gameObject;
        options.removeAdsOption = Kit.Button("RemoveAds", panel.transform, options, "ButtonShowRemoveAds", sprite: "remove ads").gameObject;
        options.rateOption = Kit.Button("Rate", panel.transform, options, "ButtonRate", sprite: "rate").gameObject;
        Kit.Button("MoreGames", panel.transform, options, "ButtonMoreGames");
        Kit.Button("Like", panel.transform, options, "ButtonLike");
        Kit.Button("Restore", panel.transform, options, "ButtonRestorePurchases");
        // Close calls the menu's handler, unlike every other button here, which targets the
        // options pop-up.
        Kit.Button("CloseOptions", panel.transform, menu, "ButtonCloseOptions");
        // The remove-ads pop-up is a child of the options panel, not of the canvas.
        options.removeAdsPopUp = Kit.Ui("RemoveAdsPopUp", panel.transform, 0, 0, false);
        options.removeAdsPriceText = Kit.Text("RemoveAdsPrice", options.removeAdsPopUp.transform);
        Kit.Button("BuyRemoveAds", options.removeAdsPopUp.transform, options, "ButtonBuyRemoveAds");
        Kit.Button("CloseRemoveAds", options.removeAdsPopUp.transform, options, "ButtonCloseRemoveAds");
        return options;
    }

    private static GameObject BuildMenuPlayer(Transform canvas, bool isPlayer2)
    {
        string suffix = isPlayer2 ? "P2" : "P1";
        // Player 1 stands at (-420, -100) and player 2 at (420, -100). The suffix P1 or P2 tags
        // every child name.
        GameObject figure = Kit.Ui("MenuPlayer" + suffix, canvas, isPlayer2 ? 420 : -420, -100);
        PlayerMainMenu player = figure.AddComponent<PlayerMainMenu>();
        player.isPlayer2 = isPlayer2;
        // The body, shirt and shorts are separate images made in that order, with sprites "body",
        // "shirt" and "shorts".
        player.bodyRenderer = Kit.Image("Body" + suffix, figure.transform, "body");
        player.shirtRenderer = Kit.Image("Shirt" + suffix, figure.transform, "shirt");
        player.shortsRenderer = Kit.Image("Shorts" + suffix, figure.transform, "shorts");
        player.animator = figure.AddComponent<Animator>();
        // Both controllers are stored on the player, and the Animator gets neither of them here.
        player.animMale = new RuntimeAnimatorController("menu male");
        player.animFemale = new RuntimeAnimatorController("menu female");
        return figure;
    }

    private static void BuildLocker(Transform canvas)
    {
        // The locker is placed at (-560, -50) on the canvas.
        GameObject locker = Kit.Ui("Locker", canvas, -560, -50);
        LockerEasterEgg egg = locker.AddComponent<LockerEasterEgg>();
        Image doors = Kit.Image("LockerDoors", locker.transform, "locker doors");
        // Kit.Set fills fields by name string. The names must match LockerEasterEgg's fields
        // exactly, including their case.
        Kit.Set(egg, "doorsAC", doors.gameObject.AddComponent<Animator>());
        Kit.Set(egg, "lockerRectTransform", locker.GetComponent<RectTransform>());
        // The normal-doors sprite is read back from the image just made with "locker doors", so
        // both always agree.
        Kit.Set(egg, "DoorsNormal", doors.sprite);
        Kit.Set(egg, "DoorsKnocked", Kit.Sprite("locker doors knocked"));
        // The jaguar image is hidden as soon as it is made, then handed to the egg.
        GameObject jaguar = Kit.Image("LockerJaguar", locker.transform, "jaguar").gameObject;
        jaguar.SetActive(false);
        Kit.Set(egg, "jaguar", jaguar);
        Kit.Set(egg, "nakedMan", Kit.Ui("LockerNakedMan", locker.transform, 0, 0, false));
    }

    private static void BuildLittleMen(Transform canvas)
    {
        GameObject group = Kit.Ui("LittleMen", canvas, 0, -300);
        // The group is a 1280 by 100 strip at y -300.
        group.GetComponent<RectTransform>().sizeDelta = new Vector2(1280, 100);
        group.AddComponent<LittleMansGroupEasterEgg>();
        // The men start active (the group's Start collects only active ones), waiting off the
        // right edge where the sweep begins; each run places them and hides them at its end.
        for (int i = 1; i <= 6; i++)
        {
            // Six men are built: LittleMan1 to LittleMan6, all on the "little man" sprite with
            // 1280 as their start.
            GameObject man = Kit.Image("LittleMan" + i, group.transform, "little man", 1280).gameObject;
            man.AddComponent<Animator>();
            man.AddComponent<LittleManController>();
        }
    }
}
