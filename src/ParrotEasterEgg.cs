/*
 * Occasionally drops a falling parrot beside the camera when the thrown javelin climbs high.
 * OnUpdate waits until the javelin's y is at least one unit above the camera's ThresholdY, then
 * adds to a Prefs counter. When the base ManageEasterEgg returns true, the parrot spawns with a
 * squawk and the counter resets. The parrot falls for 2 s along a path fixed at spawn and is then
 * destroyed.
 */
using UnityEngine;
using MovementEffects;

public class ParrotEasterEgg : BaseEasterEgg
{
    float durationTime = 2f;
    Transform javelinTransform;
    CameraController cameraController;
    float cameraThresholdY;
    GameObject parrot;
    Vector3 cameraPosition;
    float startTime;
    float timeSinceStarted;
    float percentageProgress;

    protected override void Start()
    {
        base.Start();
        occurenceRate = 3;
    }
    public void FillData(Transform javelin)
    {
        javelinTransform = javelin;
        cameraController = CompetitionControllerTrack.Instance.cameraMan;
        isDataPrepared = true;
    }
    public override void OnUpdate()
    {
        if (isDataPrepared && !hasFulifiedConditions)
        {
            // Requires FillData first, which supplies the javelin and the camera.
            if (javelinTransform.position.y >= cameraController.ThresholdY + 1f)
            {
                ManageEasterEgg();
            }
        }
    }
    public override bool ManageEasterEgg()
    {
        hasFulifiedConditions = true;
        Prefs.AddInt("ParrotOccurenceNumber", 1);
        occurenceCounter = Prefs.GetInt("ParrotOccurenceNumber");
        Debug.Log(Prefs.GetInt("ParrotOccurenceNumber"));
        if (base.ManageEasterEgg())
        {
            SpawnParrot();
            Prefs.SetInt("ParrotOccurenceNumber", 0);
        }
        return true;
    }
    void SpawnParrot()
    {
        parrot = Instantiate(easterEggsController.Parrot, cameraPosition + new Vector3(0f, 5f, 0f), Quaternion.identity);
        AudioController.Instance.PlayParrotSquawk();
        // The camera position is captured once, so the fall path ignores later camera moves.
        cameraPosition = new Vector3(cameraController.transform.position.x, cameraController.transform.position.y, 0f);
        startTime = Time.time;
        Timing.CallContinuously(durationTime, () => ParrotFall(), () => Destroy(parrot));
        hasAppeared = true;
    }
    void ParrotFall()
    {
        timeSinceStarted = Time.time - startTime;
        percentageProgress = timeSinceStarted / durationTime;
        // Falls eight units straight down, 4 units right of the captured camera; after 1 s it is
        // level with the camera.
        parrot.transform.position = Vector3.Lerp(cameraPosition + new Vector3(4f, 4f, 0f), cameraPosition + new Vector3(4f, -4f, 0f), percentageProgress);
    }
}
