/*
 * Recycles one tile of a scrolling row of background sprites. When a tile leaves the camera view,
 * the tile at the trailing end of its parent's child list jumps ahead by the width of the whole
 * row, so the parent's children form an endless strip. Sibling order doubles as left-to-right
 * order: OnBecameInvisible reads it and Move keeps it current. The sign of
 * cameraMan.cameraDirection on CompetitionControllerTrack.Instance picks which end is recycled and
 * which way it moves.
 */
using UnityEngine;

public class BGElementController : MonoBehaviour
{
    /// <summary>
    /// When set, Move swaps between baseSprite and extraSprite depending on which side of
    /// extraPoint the tile lands.
    /// </summary>
    [SerializeField]
    bool extraSpriteEnabled;
    [SerializeField]
    Sprite baseSprite;
    [SerializeField]
    Sprite extraSprite;
    [SerializeField]
    Transform extraPoint;
    SpriteRenderer spriteRenderer;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void Move()
    {
        int childrenCount = transform.parent.childCount;
        // The jump equals the row width: 5 children of width 2 move the tile 10 units, in the
        // direction given by the sign of cameraDirection.
        float elementWidth = spriteRenderer.bounds.size.x;
        transform.position += CompetitionControllerTrack.Instance.cameraMan.cameraDirection * Vector3.right * elementWidth * childrenCount;
        // Re-sorting keeps child order matching the new position, so the next recycle picks the
        // correct end.
        if (gameObject.activeInHierarchy)
        {
            if (CompetitionControllerTrack.Instance.cameraMan.cameraDirection > 0)
            {
                transform.SetAsLastSibling();
            }
            else
            {
                transform.SetAsFirstSibling();
            }
        }
        if (extraSpriteEnabled)
        {
            // Tiles right of extraPoint use extraSprite and the rest use baseSprite; the inner
            // checks skip reassigning an unchanged sprite.
            if (transform.position.x > extraPoint.position.x)
            {
                if (spriteRenderer.sprite != extraSprite)
                {
                    spriteRenderer.sprite = extraSprite;
                }
            }
            else
            {
                if (spriteRenderer.sprite != baseSprite)
                {
                    spriteRenderer.sprite = baseSprite;
                }
            }
        }
    }

    void OnBecameInvisible()
    {
        // Moves the first child when the camera heads right and the last child otherwise, which
        // need not be this tile.
        if (CompetitionControllerTrack.Instance.cameraMan.cameraDirection > 0)
        {
            transform.parent.GetChild(0).GetComponent<BGElementController>().Move();
        }
        else
        {
            transform.parent.GetChild(transform.parent.childCount - 1).GetComponent<BGElementController>().Move();
        }
    }
}
