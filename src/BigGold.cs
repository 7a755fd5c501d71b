/*
 * Gold that takes up to totalHit sword contacts; on each one, Utilities.GetDecision with dropRate
 * decides whether a small coin spawns within 2 units to either side and 1 unit above, and the last
 * contact recycles the object.
 */
using UnityEngine;

public class BigGold : MonoBehaviour
{
    [Range(0f, 100f)]
    public float dropRate;
    public GameObject smallGoldPrefab;
    [Range(0,20)]
    public int totalHit;

    void DropSmallGold()
    {
        Vector3 pos = new Vector3(transform.position.x + Random.Range(-2f, 2f), transform.position.y + 1f, transform.position.z);
        GameObject go = Instantiate(smallGoldPrefab, pos, Quaternion.identity);
        // The coin is parented under the game's drop-items transform rather than under this
        // object, so recycling this object does not take the coin with it.
        go.transform.parent = GameManager.Instance.DropItemsTran;
    }

    protected virtual void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.layer == LayerMask.NameToLayer("Sword"))
        {
            // This guard means that a totalHit of 0 set in the inspector gives no drops and never
            // recycles the object.
            if (totalHit > 0)
            {
                totalHit--;
                if (Utilities.GetDecision(dropRate))
                {
                    DropSmallGold();
                }

                if(totalHit <= 0)
                {
                    gameObject.Recycle();
                }
            }
        }
    }
}
