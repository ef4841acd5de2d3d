// Unity's build settings: the scene of each build index, as builders (Unity's scene files are not
// part of the repository). 0 is the main menu, 1 the overlay each event loads on top of itself, then
// one scene per event (its sceneNumber in data/disciplines.json).
using UnityEngine.SceneManagement;

public static class Scenes
{
    public static void Register(string dataFolder)
    {
        Data.Folder = dataFolder;
        SceneManager.RegisterScene(0, "MainMenu", MainMenuScene.Build);
        SceneManager.RegisterScene(1, "Overlay", OverlayScene.Build);
        SceneManager.RegisterScene(2, "Sprint", SprintScene.Build);
        SceneManager.RegisterScene(3, "Hurdles", HurdlesScene.Build);
        SceneManager.RegisterScene(4, "Swimming", SwimmingScene.Build);
        SceneManager.RegisterScene(5, "Javelin", JavelinScene.Build);
        SceneManager.RegisterScene(6, "LongJump", LongJumpScene.Build);
        SceneManager.RegisterScene(7, "Weightlifting", WeightliftingScene.Build);
        SceneManager.RegisterScene(8, "Rowing", RowingScene.Build);
        SceneManager.RegisterScene(9, "MiddleDistanceRunning", MiddleDistanceScene.Build);
        SceneManager.RegisterScene(10, "PoleVault", PoleVaultScene.Build);
    }
}
