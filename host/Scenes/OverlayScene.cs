// Scene 1: the overlay every event loads on top of itself: the results screen (GameOver and
// UIGameOver with the bonuses, the mastery pop-up, level-up, rate and the ads guy), the podium,
// the pause menu and the flag transition.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build fills the overlay from its UI camera outward, and a few steps have a fixed order.
/// BuildResults must run before BuildBonuses, because BuildBonuses reads ui.medals. The GameOver
/// object is wired last, once every piece it references exists.
/// </summary>
public static class OverlayScene
{
    public static void Build()
    {
        GameObject uiCamera = Kit.Obj("UICamera");
        // The game-over canvas is a child of the UI camera object, which GameOver later receives
        // as uiCamera.
        Transform canvas = Kit.Ui("GameOverCanvas", uiCamera.transform).transform;
        canvas.gameObject.AddComponent<Canvas>();
        GameObject screen = Kit.Ui("PanelGameOver", canvas);
        UIGameOver ui = screen.AddComponent<UIGameOver>();
        ui.panelGameOverAnim = screen.AddComponent<Animator>();
        // This must stay before BuildBonuses: that method sizes and fills medalFlyingTargets from
        // ui.medals, which is still null until this runs.
        BuildResults(ui, screen.transform);
        BuildBonuses(ui, canvas);
        // The buttons come with the panel's ShowButtons clip and go with HideButtons.
        Transform buttons = Kit.Ui("Buttons", screen.transform).transform;
        Kit.Button("Home", buttons, ui, "ButtonHome");
        Kit.Button("Retry", buttons, ui, "ButtonRetry");
        Kit.Button("Leaderboard", buttons, ui, "ButtonLeaderboard");
        Kit.Button("ShareScore", buttons, ui, "ButtonShare");
        Kit.Button("RemoveAdsOffer", buttons, ui, "ButtonRemoveAds");
        RuntimeAnimatorController panel = new RuntimeAnimatorController("game over panel");
        // Top is the first state and keeps the Buttons group hidden; Buttons shows it. Each
        // state's trigger leads to the other, so ShowButtons and HideButtons switch back and
        // forth.
        panel.AddState("Top", 1f, true).Shows(buttons.gameObject, false).OnTrigger("ShowButtons", "Buttons");
        panel.AddState("Buttons", 1f, true).Shows(buttons.gameObject, true).OnTrigger("HideButtons", "Top");
        ui.panelGameOverAnim.runtimeAnimatorController = panel;

        // The level bar's transform becomes the end point for flying experience stars.
        ui.expFlyingTarget = Parts.LevelBar(canvas);

        ui.uiRate = Kit.Ui("Rate", canvas, 0, 0, false).AddComponent<UIRate>();
        // The rate pop-up keeps a back-reference to the game-over UI.
        ui.uiRate.uiGameOver = ui;
        ui.uiRate.rateTextMesh = Kit.Text("RateText", ui.uiRate.transform);
        Kit.Button("RateNow", ui.uiRate.transform, ui.uiRate, "ButtonRate");
        Kit.Button("RateLater", ui.uiRate.transform, ui.uiRate, "ButtonLater");

        UILevelUp levelUp = Kit.Ui("LevelUp", canvas, 0, 0, false).AddComponent<UILevelUp>();
        ui.uiLevelUp = levelUp;
        // Level-up has two content blocks, each with its own level text: levelText for locked
        // content and levelText2 for unlocked. The logo and name sit outside both.
        levelUp.contentLocked = Kit.Ui("LevelUpLocked", levelUp.transform);
        levelUp.levelText = Kit.Text("LevelUpText", levelUp.contentLocked.transform);
        levelUp.contentUnlocked = Kit.Ui("LevelUpUnlocked", levelUp.transform);
        levelUp.levelText2 = Kit.Text("LevelUpText2", levelUp.contentUnlocked.transform);
        levelUp.discLogo = Kit.Image("LevelUpLogo", levelUp.transform);
        levelUp.discName = Kit.Text("LevelUpDiscipline", levelUp.transform);
        Kit.Button("LevelUpClose", levelUp.transform, levelUp, "ButtonClose");
        Kit.Button("LevelUpPlayNow", levelUp.transform, levelUp, "ButtonPlayNow");

        GameObject gameOverObject = Kit.Obj("GameOver");
        GameOver gameOver = gameOverObject.AddComponent<GameOver>();
        gameOver.uiCamera = uiCamera;
        gameOver.uiGameOver = ui;
        // The transition animator sits on its own object under the canvas, and the flag image is
        // its child.
        gameOver.transitionAnim = Kit.Obj("GameOverTransition", canvas).AddComponent<Animator>();
        gameOver.flagImage = Kit.Image("GameOverFlag", gameOver.transitionAnim.transform);
        gameOver.theAdsGuy = BuildAdsGuy(canvas);
        BuildPodium(gameOver);

        // Pause and the flag reload each get a canvas of their own rather than sharing the
        // game-over canvas.
        BuildPause();
        GameObject flagReload = Parts.Canvas("FlagReload").gameObject;
        flagReload.AddComponent<FlagReloadController>();
        Kit.Image("FlagReloadFlag", flagReload.transform).gameObject.AddComponent<Animator>();
    }

    private static void BuildResults(UIGameOver ui, Transform screen)
    {
        ui.discNameText = Kit.Text("ResultsDiscipline", screen);
        ui.discLogo = Kit.Image("ResultsLogo", screen);
        // Six medal images are placed at x = 100 * i - 250: i = 0 gives -250, i = 5 gives 250, 100
        // apart and centred on 0.
        ui.medals = new Image[6];
        for (int i = 0; i < ui.medals.Length; i++)
        {
            ui.medals[i] = Kit.Image("ResultsMedal" + (i + 1), screen, "medal " + (i + 1), 100f * i - 250f);
        }
        ui.medalOverlayGray = new Material("locked");
        ui.bestPanel = Kit.Ui("BestPanel", screen);
        ui.bestText = Kit.Text("Best", ui.bestPanel.transform);

        // There are two result layouts. ResultsRace has player 1 and player 2 panels with place,
        // flag and score, and ResultsTechnical holds the attempts table.
        ui.resultsNoTech = Kit.Ui("ResultsRace", screen);
        ui.resultsP1Panel = Kit.Ui("ResultP1", ui.resultsNoTech.transform);
        ui.resultsP1PositionText = Kit.Text("PlaceP1", ui.resultsP1Panel.transform);
        ui.resultsP1Flag = Kit.Image("FlagP1", ui.resultsP1Panel.transform);
        ui.resultsP1ScoreText = Kit.Text("ScoreP1", ui.resultsP1Panel.transform);
        ui.resultsP2Panel = Kit.Ui("ResultP2", ui.resultsNoTech.transform);
        ui.resultsP2PositionText = Kit.Text("PlaceP2", ui.resultsP2Panel.transform);
        ui.resultsP2Flag = Kit.Image("FlagP2", ui.resultsP2Panel.transform);
        ui.resultsP2ScoreText = Kit.Text("ScoreP2", ui.resultsP2Panel.transform);

        ui.resultsTech = Kit.Ui("ResultsTechnical", screen);
        ui.uiResults = ResultsTable(ui.resultsTech.transform);
    }

    /// <summary>The four-row table of the technical events (one row a competitor, three attempts).</summary>
    public static UIResultsController ResultsTable(Transform parent)
    {
        UIResultsController table = Kit.Ui("ResultsTable", parent).AddComponent<UIResultsController>();
        List<UIResultData> rows = new List<UIResultData>();
        for (int i = 1; i <= 4; i++)
        {
            // Row i sits at y = 150 - 100 * i: 50, -50, -150 and -250 for rows 1 to 4.
            UIResultData row = Kit.Ui("Row" + i, table.transform, 0, 150 - 100 * i, false).AddComponent<UIResultData>();
            row.Title = Kit.Text("Row" + i + "Name", row.transform);
            row.Flag = Kit.Image("Row" + i + "Flag", row.transform);
            row.Background = Kit.Image("Row" + i + "Background", row.transform);
            row.Results = new List<TextMeshProUGUI>();
            for (int j = 1; j <= 3; j++)
            {
                // Each row gets three attempt texts, each starting as "-".
                row.Results.Add(Kit.Text("Row" + i + "Attempt" + j, row.transform, "-"));
            }
            rows.Add(row);
        }
        // The rows go in by field name, in order Row1 to Row4, followed by the three background
        // sprites.
        Kit.Set(table, "resultsPrefabsData", rows);
        Kit.Set(table, "p1Background", Kit.Sprite("row player 1"));
        Kit.Set(table, "p2Background", Kit.Sprite("row player 2"));
        Kit.Set(table, "normalBackground", Kit.Sprite("row"));
        return table;
    }

    private static void BuildBonuses(UIGameOver ui, Transform canvas)
    {
        ui.panelBonuses = Kit.Ui("Bonuses", canvas, 0, -150, false);
        // The bonus card is a prefab, not a scene object. It carries its image, animator, button
        // and text, and UIGameOver gets it as bonusPrefab.
        GameObject card = Engine.NewPrefab("Bonus");
        card.AddComponent<RectTransform>();
        card.AddComponent<Image>().sprite = Kit.Sprite("bonus card");
        UIBonus bonus = card.AddComponent<UIBonus>();
        bonus.anim = card.AddComponent<Animator>();
        bonus.button = card.AddComponent<Button>();
        bonus.bonusText = Kit.Text("BonusText", card.transform);
        ui.bonusPrefab = card;
        ui.expFlyingPrefab = FlyingItem("ExperienceStar", "experience star");
        ui.medalFlyingPrefab = FlyingItem("FlyingMedal", "medal");
        // Stars and medals start from points inside the bonuses panel. The ad-reward stars start
        // at (400, -200) on the canvas, next to the ads guy at (450, -200).
        ui.expFlyingStart = Kit.Ui("ExperienceStart", ui.panelBonuses.transform).transform;
        ui.expAdRewardFlyingStart = Kit.Ui("AdRewardStart", canvas, 400, -200).transform;
        ui.medalFlyingStart = Kit.Ui("MedalStart", ui.panelBonuses.transform).transform;
        ui.medalFlyingTargets = new Transform[ui.medals.Length];
        // There is one target per results medal, at the same index: a flying medal for index 2
        // goes to ResultsMedal3.
        for (int i = 0; i < ui.medalFlyingTargets.Length; i++)
        {
            ui.medalFlyingTargets[i] = ui.medals[i].transform;
        }
        ui.masteryGainedInfo = Kit.Ui("Mastery", canvas, 0, 0, false).AddComponent<UIMastery>();
        ui.masteryGainedInfo.anim = ui.masteryGainedInfo.gameObject.AddComponent<Animator>();
        ui.masteryGainedInfo.button = ui.masteryGainedInfo.gameObject.AddComponent<Button>();
        ui.masteryGainedInfo.bonusText = Kit.Text("MasteryText", ui.masteryGainedInfo.transform, "NEW MASTERY MEDAL!");
    }

    private static GameObject FlyingItem(string name, string sprite)
    {
        GameObject item = Engine.NewPrefab(name);
        UIFlyingItem flying = item.AddComponent<UIFlyingItem>();
        flying.rect = item.AddComponent<RectTransform>();
        item.AddComponent<Image>().sprite = Kit.Sprite(sprite);
        // The movement curve is a straight line from (0, 0) to (1, 1).
        flying.moveCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        // Both flying prefabs receive the medal and trophy sprites, whichever item they are.
        flying.medal = Kit.Sprite("medal");
        flying.trophy = Kit.Sprite("trophy");
        return item;
    }

    private static UITheAdsGuy BuildAdsGuy(Transform canvas)
    {
        GameObject guy = Kit.Ui("AdsGuy", canvas, 450, -200);
        UITheAdsGuy adsGuy = guy.AddComponent<UITheAdsGuy>();
        // The ads guy comes in two versions, each a button with its own animator. Only V2 is given
        // the "ads guy" sprite here.
        adsGuy.v1 = Kit.Button("AdsGuyV1", guy.transform, adsGuy, "ButtonAdsGuyV1").gameObject;
        adsGuy.v1.AddComponent<Animator>();
        adsGuy.v2 = Kit.Button("AdsGuyV2", guy.transform, adsGuy, "ButtonAdsGuyV2", sprite: "ads guy").gameObject;
        adsGuy.v2.AddComponent<Animator>();
        adsGuy.requestPopUp = Kit.Ui("AdsGuyRequest", guy.transform, 0, 0, false);
        adsGuy.requestText = Kit.Text("AdsGuyRequestText", adsGuy.requestPopUp.transform);
        Kit.Button("AdsGuyWatch", adsGuy.requestPopUp.transform, adsGuy, "ButtonWatchAdFromPopUp");
        Kit.Button("AdsGuyClose", adsGuy.requestPopUp.transform, adsGuy, "ButtonCloseRequestPopUp");
        // Two request lines are stored for the pop-up text.
        adsGuy.requestStrings = new[] { "WATCH A VIDEO FOR 75 XP?", "FANCY 75 XP FOR A SHORT VIDEO?" };
        return adsGuy;
    }

    /// <summary>
    /// The podium and its figures: four for one player, two for two, each with its flag.
    /// </summary>
    private static void BuildPodium(GameOver gameOver)
    {
        gameOver.backgroundCamera = Kit.Obj("BackgroundCamera");
        // The podium is a child of the background camera. The two-player winners are parented to
        // the camera directly.
        gameOver.podium = Kit.Obj("Podium", gameOver.backgroundCamera.transform);
        gameOver.playersSingle = new PlayerGameOver[4];
        gameOver.flagsSingle = new SpriteRenderer[4];
        for (int i = 0; i < 4; i++)
        {
            // Single-player figures are named Podium1 to Podium4, each with a matching flag in
            // flagsSingle at the same index.
            gameOver.playersSingle[i] = PodiumFigure("Podium" + (i + 1), gameOver.podium.transform, out gameOver.flagsSingle[i]);
        }
        gameOver.playersDouble = new PlayerGameOver[2];
        gameOver.flagsDouble = new SpriteRenderer[2];
        for (int i = 0; i < 2; i++)
        {
            gameOver.playersDouble[i] = PodiumFigure("Winner" + (i + 1), gameOver.backgroundCamera.transform, out gameOver.flagsDouble[i]);
        }
    }

    private static PlayerGameOver PodiumFigure(string name, Transform parent, out SpriteRenderer flag)
    {
        GameObject go = Kit.Obj(name, parent);
        PlayerGameOver figure = go.AddComponent<PlayerGameOver>();
        figure.animator = go.AddComponent<Animator>();
        figure.p1MarkSprite = Kit.Sprite("P1");
        figure.p2MarkSprite = Kit.Sprite("P2");
        // The flag is a sibling of the figure under the same parent, not its child, and is named
        // after it, e.g. "Podium1Flag".
        flag = Kit.Obj(name + "Flag", parent).AddComponent<SpriteRenderer>();
        return figure;
    }

    private static void BuildPause()
    {
        Transform canvas = Parts.Canvas("PauseCanvas");
        GameObject panel = Kit.Ui("Pause", canvas);
        UIPause pause = panel.AddComponent<UIPause>();
        pause.canvasGroup = panel.AddComponent<CanvasGroup>();
        pause.soundImage = Kit.Button("PauseSound", panel.transform, pause, "ButtonAudio").GetComponent<Image>();
        pause.soundOnSprite = Kit.Sprite("sound on");
        pause.soundOffSprite = Kit.Sprite("sound off");
        Kit.Button("PauseResume", panel.transform, pause, "ButtonClose");
        Kit.Button("PauseRetry", panel.transform, pause, "ButtonRetry");
        Kit.Button("PauseHome", panel.transform, pause, "ButtonHome");
        Kit.Button("PauseTutorial", panel.transform, pause, "ButtonTutorial");
        pause.tutorialPopUp = Kit.Ui("PauseTutorialPopUp", panel.transform, 0, 0, false);
        pause.tutorialTitle = Kit.Text("PauseTutorialTitle", pause.tutorialPopUp.transform);
        Kit.Button("PauseTutorialClose", pause.tutorialPopUp.transform, pause, "ButtonCloseTutorial");
        string[] names = System.Enum.GetNames(typeof(Discipline));
        // The array is one shorter than the Discipline names, so it covers names[0] to
        // names[Length - 2] in declaration order; the last name gets no image.
        pause.tutorialDisciplines = new GameObject[names.Length - 1];
        for (int i = 0; i < pause.tutorialDisciplines.Length; i++)
        {
            // The sprite is "tutorial " followed by the enum name exactly as declared.
            pause.tutorialDisciplines[i] = Kit.Image("PauseTutorial" + names[i], pause.tutorialPopUp.transform, "tutorial " + names[i]).gameObject;
            pause.tutorialDisciplines[i].SetActive(false);
        }
    }
}
