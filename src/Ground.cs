using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A board tile. blocked is a wall; inEntity means the entity stands here; touched means the entity
/// has moved here before; check is the visited flag shared by all searches and reset by Entity.
/// </summary>
public class Ground : MonoBehaviour
{
    // Serializefield variables

    public bool touched;
    public bool blocked;
    public bool check;
    public bool inEntity;

    [Header("Check Nearby Grouds")]
    public RaycastHit2D[] groundsCols;
    public LayerMask groundLayer;
    public float radius;


    // groundNotBlocked is used to check the possibility of the best way for that ground (one of the enabled nearby grounds), each ground make a list and then activate GetFarInNoTouchedGrounds()
    // and return a best way (one of the nearby gruond)
    public List<Transform> groundNotBlocked;


    // allGroundsNear is used to save all grounds near in radius value
    private Transform[] allGroundsNear;

    // bestWay save the best way for that ground
    public Transform bestWay;

    // temporallyWay is where we saved all way for that ground to move on
    public List<Transform> temporallyWay;

    // isLast is to check that ground (enabled) has a connection with Final Grounds
    public bool isLast;



    /// <summary>
    /// Depth-first flood fill over free tiles within radius. The check flag prevents revisits, so
    /// recursion ends, and reaching a free Final Grounds tile clears Entity.confinement.
    /// </summary>
    public void CheckNearbyGrouds()
    {

        groundsCols = Physics2D.CircleCastAll(transform.position, radius, transform.forward, 0, groundLayer);
        foreach (RaycastHit2D cols in groundsCols)
        {
            if (!cols.transform.GetComponent<Ground>().check && !cols.transform.GetComponent<Ground>().blocked)
            {
                if (cols.transform.GetComponent<Ground>().tag == "Final Grounds" && !cols.transform.GetComponent<Ground>().blocked)
                {
                    Entity.entity.confinement = false;
                }
                cols.transform.GetComponent<Ground>().check = true;
                cols.transform.GetComponent<Ground>().CheckNearbyGrouds();
            }
        }
    }

    // Check the possibility of a best way to a final ground

    public void CheckingBestWayForEntity()
    {

        // Calling this on an already visited tile does nothing.
        if (check)
            return;

        check = true;

        groundsCols = Physics2D.CircleCastAll(transform.position, radius, transform.forward, 0, groundLayer);

        for (int nn = 0; nn < groundsCols.Length; nn++)
        {
            if (!groundsCols[nn].transform.GetComponent<Ground>().blocked && !groundsCols[nn].transform.GetComponent<Ground>().inEntity)
            {
                groundNotBlocked.Add(groundsCols[nn].transform);
            }
        }
        bestWay = GetFarInNoTouchedGrounds();
        bestWay.GetComponent<Ground>().CheckingBestWayForGround(this);
    }

    // Check the possibility of all way (from Initial Ground)

    public void CheckingBestWayForGround(Ground groundInitial)
    {
        if (check)
            return;

        check = true;
        groundsCols = Physics2D.CircleCastAll(transform.position, radius, transform.forward, 0, groundLayer);
        for (int nn = 0; nn < groundsCols.Length; nn++)
        {
            if (groundsCols[nn].transform.tag == "Final Grounds" && !groundsCols[nn].transform.GetComponent<Ground>().blocked)
            {
                // isLast ends the link-following loop in SendWayToEntity.
                isLast = true;
                bestWay = groundsCols[nn].transform;
                groundInitial.SendWayToEntity();
                print("Sending to Player");
                return;
            }
            if (!groundsCols[nn].transform.GetComponent<Ground>().blocked && !groundsCols[nn].transform.GetComponent<Ground>().inEntity)
            {
                groundNotBlocked.Add(groundsCols[nn].transform);
            }
        }

        bestWay = GetFarInNoTouchedGrounds();
        bestWay.GetComponent<Ground>().CheckingBestWayForGround(groundInitial);
    }

    // When the way is completed send to Entity to save in list, so you can calc all ways (form Initial Ground) and choose one of them

    public void SendWayToEntity()
    {
        temporallyWay.Add(transform);
        temporallyWay.Add(bestWay);

        while (!bestWay.GetComponent<Ground>().isLast)
        {
            bestWay = bestWay.GetComponent<Ground>().bestWay;
            temporallyWay.Add(bestWay);
        }


        if (bestWay.GetComponent<Ground>().isLast)
        {
            bestWay = bestWay.GetComponent<Ground>().bestWay;
            temporallyWay.Add(bestWay);
        }


        // Check for condition of saved way
        if (Entity.entity.bestWayList0.Count == 0)
        {
            for (int nn = 0; nn < temporallyWay.Count; nn++)
            {
                Entity.entity.bestWayList0.Add(temporallyWay[nn]);
            }
            temporallyWay.Clear();
            return;
        }
        if (Entity.entity.bestWayList1.Count == 0)
        {
            for (int nn = 0; nn < temporallyWay.Count; nn++)
            {
                Entity.entity.bestWayList1.Add(temporallyWay[nn]);
            }
            temporallyWay.Clear();
            return;
        }
        if (Entity.entity.bestWayList2.Count == 0)
        {
            for (int nn = 0; nn < temporallyWay.Count; nn++)
            {
                Entity.entity.bestWayList2.Add(temporallyWay[nn]);
            }
            temporallyWay.Clear();
            return;
        }
        if (Entity.entity.bestWayList3.Count == 0)
        {
            for (int nn = 0; nn < temporallyWay.Count; nn++)
            {
                Entity.entity.bestWayList3.Add(temporallyWay[nn]);
            }
            temporallyWay.Clear();
            return;
        }
        if (Entity.entity.bestWayList4.Count == 0)
        {
            for (int nn = 0; nn < temporallyWay.Count; nn++)
            {
                Entity.entity.bestWayList4.Add(temporallyWay[nn]);
            }
            temporallyWay.Clear();
            return;
        }
        if (Entity.entity.bestWayList5.Count == 0)
        {
            for (int nn = 0; nn < temporallyWay.Count; nn++)
            {
                Entity.entity.bestWayList5.Add(temporallyWay[nn]);
            }
            temporallyWay.Clear();
            return;
        }

    }

    // Get the Position of all grounds NotBlocked and choose the far in position that close to Last Ground (Can be the Last Ground also)
    private Transform GetFarInNoTouchedGrounds()
    {
        bestWay = null;
        float minDist = Mathf.NegativeInfinity;
        Vector3 currentPos = Entity.entity.transform.position;
        foreach (Transform t in groundNotBlocked)
        {
            Vector3 diff = t.position - currentPos;
            float curDist = diff.sqrMagnitude;
            if (curDist > minDist)
            {
                minDist = curDist;
                bestWay = t;
            }
        }
        groundNotBlocked.Clear();
        return bestWay;
    }

}
