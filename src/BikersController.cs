/*
 * Scatters three groups of animated biker sprites before the finish line and brings them to life
 * when player one starts moving. Awake places each group at a random x within its third of the
 * finish distance and fills it with four to nine instanced bikers. The first group's animators
 * start frozen. Update unfreezes that group once and keeps sliding this object right while player
 * one moves.
 */
using UnityEngine;

public class BikersController : MonoBehaviour
{
    int numberOfBikers;
    public GameObject bikersPrefab;
    public GameObject[] bikersGroup;
    public Transform finishLine;
    public float[] bikersPositionY;
    float bikersPositionX;
    /// <summary>
    /// Biker count of group 0, used to unfreeze exactly its first children.
    /// </summary>
    int firstBikersGroupNumber;
    bool activeBikers;
    public PlayerControllerRowing playerP1;
    private void Awake()
    {
        for (int i = 0; i < 3; i++)
        {
            // Integer Random.Range excludes 10, so each group gets 4 to 9 bikers.
            numberOfBikers = Random.Range(4, 10);
            // Group i lands one to two units past i thirds of the finish x; with the finish at 30,
            // group 1 sits between 11 and 12.
            float randomGroupPositionXrange = Random.Range(((finishLine.position.x / 3) * i) + 1f, ((finishLine.position.x / 3) * i) + 2f);
            bikersGroup[i].transform.position = new Vector3(randomGroupPositionXrange, bikersGroup[i].transform.position.y, bikersGroup[i].transform.position.z);
            SetBikers(numberOfBikers, i);
            if (i == 0)
            {
                firstBikersGroupNumber = numberOfBikers;
            }
        }
    }
    void SetBikers(int numberOfBikers, int numberOfBikersGroup)
    {
        for (int i = 0; i < numberOfBikers; i++)
        {
            // Yields -2 to 1. The offset is never reset, so it keeps drifting across all three
            // groups; each biker's local x is half of it.
            bikersPositionX += Random.Range(-2, 2);
            GameObject biker = Instantiate(bikersPrefab, Vector3.zero, Quaternion.Euler(0, 0, 0));
            biker.transform.parent = bikersGroup[numberOfBikersGroup].transform;
            biker.transform.localPosition = new Vector3(bikersPositionX / 2f, bikersPositionY[Random.Range(0, bikersPositionY.Length)], 0f);
            int randomBikerAnimation = Random.Range(0, 3);
            if (randomBikerAnimation == 0)
            {
                biker.GetComponent<Animator>().Play("Biker01");
            }
            else if (randomBikerAnimation == 1)
            {
                biker.GetComponent<Animator>().Play("Biker02");
            }
            else
            {
                biker.GetComponent<Animator>().Play("Biker03");
            }
            // Group 0 bikers hold still until Update starts them.
            if (numberOfBikersGroup == 0)
            {
                biker.GetComponent<Animator>().speed = 0f;
            }
        }
    }
    void Update()
    {
        // This branch runs every frame above the threshold, but activeBikers limits the unfreeze
        // to once.
        if (playerP1.playerSpeed > 0.1f)
        {
            if (!activeBikers)
            {
                for (int i = 0; i < firstBikersGroupNumber; i++)
                {
                    bikersGroup[0].gameObject.transform.GetChild(i).GetComponent<Animator>().speed = 1f;
                }
                activeBikers = true;
            }
            // Slides at 0.2 units per second of frame time.
            transform.position += new Vector3(0.2f * Time.deltaTime, 0, 0);
        }
    }
}
