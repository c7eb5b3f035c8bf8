/*
 * Moves a single character across a field of Ground tiles, one tile per turn, re-planning each
 * time a click blocks a tile. GameController calls SearchWay after each click and calls
 * MovingEntity every frame while wayAvailablePoint is set. SearchWay picks the next tile, turns
 * the character through DetermineAngle and PlayAnim, and schedules MoveEntity, which snaps onto
 * the tile and clears wayAvailablePoint so the next click is accepted. Candidate routes come from
 * Ground.CheckingBestWayForEntity, which writes bestWayList0 to bestWayList5 through the static
 * entity reference. The Ground flags check, blocked, inEntity and touched are shared state that
 * both classes read and write.
 */
using System.Collections.Generic;
using DragonBones;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Entity : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; Ground and GameController reach the one Entity through it, and a second Entity
    /// waking later would overwrite it.
    /// </summary>
    public static Entity entity;


    // Variables to activate and desactivate entities

    public GameObject[] desactivarUno;
    /// <summary>
    /// Switched by maloUno, which MoveEntity schedules two seconds after arriving while gameOver is
    /// set.
    /// </summary>
    public GameObject[] activarUno;

    public GameObject[] desactivarDos;
    /// <summary>
    /// Switched by maloDos, which SearchWay invokes when no free tile is adjacent.
    /// </summary>
    public GameObject[] activarDos;

    [Header("Detection Values")]
    public RaycastHit2D[] groundsCols;
    public LayerMask groundLayer;
    /// <summary>
    /// Radius of the zero-distance circle casts that find the tiles adjacent to the entity.
    /// </summary>
    public float radius;

    [Header("Movement Values")]
    public float speed;
    /// <summary>
    /// Remaining distance to the target, refreshed by MovingEntity each frame.
    /// </summary>
    public float pointDistance;
    /// <summary>
    /// Rounded degrees from DetermineAngle; PlayAnim chooses the facing from it.
    /// </summary>
    public float angle;


    /// <summary>
    /// Tile being walked to; non-null means a move is under way, which makes GameController ignore
    /// clicks and keep calling MovingEntity.
    /// </summary>
    [Header("Way Available")]
    public Transform wayAvailablePoint;
    /// <summary>
    /// Tile the entity stands on; its inEntity flag is cleared whenever a new target is chosen.
    /// </summary>
    private Transform lastWay;

    /// <summary>
    /// SearchWay sets this true and the flood fill clears it only when a free Final Grounds tile is
    /// reachable; while true, the entity wanders and plays Shake.
    /// </summary>
    public bool confinement;

    public Transform farGround;

    public List<Ground> allGrounds;
    /// <summary>
    /// Adjacent tiles that are neither blocked nor occupied, rebuilt by SearchWay and emptied by
    /// MoveEntity.
    /// </summary>
    public List<Ground> notBlockedGrounds;
    /// <summary>
    /// Adjacent free tiles never stepped on; wandering prefers these over any free tile.
    /// </summary>
    public List<Ground> notTouchedGrounds;

    [Header("Search best Way Available")]
    public int numberOfWay;
    public int numberOfBestay;
    public int randomNumberOfBestay;
    /// <summary>
    /// Route being followed, copied from one bestWayList; dropped when any tile still ahead becomes
    /// blocked.
    /// </summary>
    public List<Transform> selectedBestWay;
    /// <summary>
    /// Candidate routes filled in order by Ground.SendWayToEntity, each starting at a tile adjacent
    /// to the entity and ending at a free Final Grounds tile.
    /// </summary>
    public List<Transform> bestWayList0;
    public List<Transform> bestWayList1;
    public List<Transform> bestWayList2;
    public List<Transform> bestWayList3;
    public List<Transform> bestWayList4;
    public List<Transform> bestWayList5;


    [Header("DragonBones Component")]
    public string characterName;
    /// <summary>
    /// Slot in Progress.entitiesCaptured set when this character is trapped.
    /// </summary>
    public int characterNumber;
    public UnityArmatureComponent armature;
    /// <summary>
    /// Delay between choosing a target and MoveEntity snapping onto it, during which MovingEntity
    /// walks there.
    /// </summary>
    public float timeToResetAnim;

    [Header("GameOver UI")]
    public GameObject gameOverObj;
    public Text gameOverText;
    /// <summary>
    /// Set when the entity heads for a Finish Grounds tile; GameController then ignores clicks.
    /// </summary>
    public bool gameOver;


    void Awake()
    {
        // Throws if no object carries the Initial Ground tag, since the lookup result is
        // dereferenced directly.
        lastWay = GameObject.FindGameObjectWithTag("Initial Ground").transform;
        entity = this;
    }

    public void maloUno()
    {
        foreach (GameObject obj in activarUno)
        {
            obj.SetActive(true);
        }
        foreach (GameObject obj in desactivarUno)
        {
            obj.SetActive(false);
        }
    }
    public void maloDos()
    {
        foreach (GameObject obj in activarDos)
        {
            obj.SetActive(true);
        }
        foreach (GameObject obj in desactivarDos)
        {
            obj.SetActive(false);
        }
    }

    void Start()
    {

        // Play count 0 loops the standing animation until another Play replaces it.
        armature.animation.Play(characterName + "Standing", 0);
        // Each free adjacent tile traces a greedy route, and each completed route lands in the
        // first empty bestWayList.
        groundsCols = Physics2D.CircleCastAll(transform.position, radius, transform.forward, 0, groundLayer);
        foreach (RaycastHit2D col in groundsCols)
        {
            if (!col.transform.GetComponent<Ground>().blocked && !col.transform.GetComponent<Ground>().inEntity)
            {
                col.transform.GetComponent<Ground>().CheckingBestWayForEntity();
            }
        }

        // Integer Random.Range excludes its maximum, so randomBestWay is 0 to 4. If the chosen list
        // is empty, selectedBestWay stays empty and SearchWay builds a fresh route later.
        int randomBestWay = Random.Range(0, 5);
        if (randomBestWay == 0)
        {
            for (int kk = 0; kk < bestWayList0.Count; kk++)
            {
                selectedBestWay.Add(bestWayList0[kk]);
            }
        }
        if (randomBestWay == 1)
        {
            for (int kk = 0; kk < bestWayList1.Count; kk++)
            {
                selectedBestWay.Add(bestWayList1[kk]);
            }
        }
        if (randomBestWay == 2)
        {
            for (int kk = 0; kk < bestWayList2.Count; kk++)
            {
                selectedBestWay.Add(bestWayList2[kk]);
            }
        }
        if (randomBestWay == 3)
        {
            for (int kk = 0; kk < bestWayList3.Count; kk++)
            {
                selectedBestWay.Add(bestWayList3[kk]);
            }
        }
        if (randomBestWay == 4)
        {
            for (int kk = 0; kk < bestWayList4.Count; kk++)
            {
                selectedBestWay.Add(bestWayList4[kk]);
            }
        }
        if (randomBestWay == 5)
        {
            for (int kk = 0; kk < bestWayList5.Count; kk++)
            {
                selectedBestWay.Add(bestWayList5[kk]);
            }
        }

    }

    /// <summary>
    /// MoveTowards caps each step at speed times deltaTime, so the entity never passes the target;
    /// the exact landing is done by MoveEntity.
    /// </summary>
    public void MovingEntity()
    {
        if (wayAvailablePoint)
        {
            transform.position = Vector3.MoveTowards(transform.position, wayAvailablePoint.position, Time.deltaTime * speed);
            pointDistance = Vector3.Distance(transform.position, wayAvailablePoint.position);
        }
    }

    void MoveEntity()
    {
        // gameOver was set on the previous step toward a Finish Grounds tile, so this call is the
        // arrival there.
        if (gameOver)
        {
            Invoke("maloUno", 2f);
        }
        notBlockedGrounds.Clear();
        notTouchedGrounds.Clear();

        transform.position = wayAvailablePoint.position;
        wayAvailablePoint.GetComponent<Ground>().inEntity = true;
        lastWay = wayAvailablePoint;
        wayAvailablePoint = null;
        // Undoes any horizontal flip PlayAnim applied for the walk.
        armature.transform.localScale = new Vector3(0.7f, 0.72f, 0.7f);
        if (confinement)
        {
            armature.animation.Play(characterName + "Shake", 0);
        }
        else if (!gameOver)
        {
            armature.animation.Play(characterName + "Standing", 0);
        }
        else
        {
            armature.animation.Play("Fuera", 1);

        }
        // Ground's recursive searches return early on checked tiles, so every flag must be reset
        // before the next search.
        foreach (Ground ground in allGrounds)
        {
            if (ground.check)
            {
                ground.check = false;
            }
        }

        // Search all near ground and check its list
        groundsCols = Physics2D.CircleCastAll(transform.position, radius, transform.forward, 0, groundLayer);
        foreach (RaycastHit2D cols in groundsCols)
        {
            // A free adjacent Finish Grounds tile ends the game: the entity takes one more
            // scheduled step without waiting for a click, and gameOver keeps the arrival call from
            // looping.
            if (cols.transform.gameObject.tag == "Finish Grounds" && !cols.transform.GetComponent<Ground>().blocked && !gameOver)
            {

                lastWay.GetComponent<Ground>().inEntity = false;
                wayAvailablePoint = cols.transform;
                DetermineAngle();
                gameOver = true;
                Invoke("MoveEntity", timeToResetAnim);
                break;
            }
        }
    }

    /// <summary>
    /// Chooses the next step after a click has blocked a tile: follow the route, wander, or be
    /// captured when nothing adjacent is free.
    /// </summary>
    public void SearchWay()
    {
        confinement = true;

        // Search all near ground and check its list
        groundsCols = Physics2D.CircleCastAll(transform.position, radius, transform.forward, 0, groundLayer);
        // Flood fill through CheckNearbyGrouds marks every reachable free tile as checked and
        // clears confinement if a Final Grounds tile is reachable.
        foreach (RaycastHit2D cols in groundsCols)
        {
            if (!cols.transform.GetComponent<Ground>().blocked)
            {
                if (cols.transform.GetComponent<Ground>().tag == "Final Grounds")
                {
                    confinement = false;
                }
                cols.transform.GetComponent<Ground>().check = true;
                cols.transform.GetComponent<Ground>().CheckNearbyGrouds();
            }
        }

        // Fill notBlockedGrounds list
        foreach (RaycastHit2D cols in groundsCols)
        {
            if (!cols.transform.GetComponent<Ground>().blocked && !cols.transform.GetComponent<Ground>().inEntity)
            {
                notBlockedGrounds.Add(cols.collider.GetComponent<Ground>());
            }
            if (!cols.transform.GetComponent<Ground>().blocked && !cols.transform.GetComponent<Ground>().touched)
            {
                notTouchedGrounds.Add(cols.collider.GetComponent<Ground>());
            }
        }

        // Verificar si el camino esta bloqueado
        if (selectedBestWay.Count > 0 && !confinement)
        {
            // Only tiles still ahead, from numberOfWay on, are tested; one block drops the whole
            // route so it is rebuilt below.
            for (int nn = numberOfWay; nn < selectedBestWay.Count; nn++)
            {
                if (selectedBestWay[nn].GetComponent<Ground>().blocked)
                {
                    print("Way Blocked!, Searching New Way");
                    selectedBestWay.Clear();
                    break;
                }
            }
        }

        // Search best way to go to Final ground

        if (selectedBestWay.Count == 0 && !confinement)
        {
            print("Searching New Way");
            // SendWayToEntity fills the first empty list, so clearing them all makes new routes
            // start at bestWayList0.
            bestWayList0.Clear();
            bestWayList1.Clear();
            bestWayList2.Clear();
            bestWayList3.Clear();
            bestWayList4.Clear();
            bestWayList5.Clear();
            // The flood fill above left flags set; without this reset CheckingBestWayForEntity
            // would return immediately and build nothing.
            foreach (Ground ground in allGrounds)
            {
                if (ground.check)
                {
                    ground.check = false;
                }
            }
            foreach (Ground ground in notBlockedGrounds)
            {
                ground.CheckingBestWayForEntity();
            }

            // Values run from 0 to 4. The empty-list checks run in order 1 to 5, so a reroll to a
            // lower index is not checked again. Example: 3 is drawn, bestWayList3 is empty, the
            // reroll gives 1, and with bestWayList1 empty its branch copies bestWayList0 instead.
            randomNumberOfBestay = Random.Range(0, 5);
            if (randomNumberOfBestay == 1 && bestWayList1.Count == 0)
            {
                randomNumberOfBestay = Random.Range(1, 5);
            }
            if (randomNumberOfBestay == 2 && bestWayList2.Count == 0)
            {
                randomNumberOfBestay = Random.Range(0, 5);
            }
            if (randomNumberOfBestay == 3 && bestWayList3.Count == 0)
            {
                randomNumberOfBestay = Random.Range(0, 5);
            }
            if (randomNumberOfBestay == 4 && bestWayList4.Count == 0)
            {
                randomNumberOfBestay = Random.Range(0, 5);
            }
            if (randomNumberOfBestay == 5 && bestWayList5.Count == 0)
            {
                randomNumberOfBestay = Random.Range(0, 4);
            }

            if (randomNumberOfBestay == 0)
            {
                for (int kk = 0; kk < bestWayList0.Count; kk++)
                {
                    selectedBestWay.Add(bestWayList0[kk]);
                }
                numberOfBestay = 0;
                print("Select 0");
            }
            if (randomNumberOfBestay == 1)
            {
                for (int kk = 0; kk < bestWayList1.Count; kk++)
                {
                    selectedBestWay.Add(bestWayList1[kk]);
                }
                if (bestWayList1.Count == 0)
                {
                    for (int qq = 0; qq < bestWayList0.Count; qq++)
                    {
                        selectedBestWay.Add(bestWayList0[qq]);
                    }
                }
                numberOfBestay = 1;
                print("Select 1");
            }
            if (randomNumberOfBestay == 2)
            {
                for (int kk = 0; kk < bestWayList2.Count; kk++)
                {
                    selectedBestWay.Add(bestWayList2[kk]);
                }
                if (bestWayList2.Count == 0)
                {
                    for (int qq = 0; qq < bestWayList0.Count; qq++)
                    {
                        selectedBestWay.Add(bestWayList0[qq]);
                    }
                }
                numberOfBestay = 2;
                print("Select 2");
            }
            if (randomNumberOfBestay == 3)
            {
                for (int kk = 0; kk < bestWayList3.Count; kk++)
                {
                    selectedBestWay.Add(bestWayList3[kk]);
                }
                if (bestWayList3.Count == 0)
                {
                    for (int qq = 0; qq < bestWayList0.Count; qq++)
                    {
                        selectedBestWay.Add(bestWayList0[qq]);
                    }
                }
                numberOfBestay = 3;
                print("Select 3");
            }
            if (randomNumberOfBestay == 4)
            {
                for (int kk = 0; kk < bestWayList4.Count; kk++)
                {
                    selectedBestWay.Add(bestWayList4[kk]);
                }
                if (bestWayList4.Count == 0)
                {
                    for (int qq = 0; qq < bestWayList0.Count; qq++)
                    {
                        selectedBestWay.Add(bestWayList0[qq]);
                    }
                }
                numberOfBestay = 4;
                print("Select 4");
            }
            if (randomNumberOfBestay == 5)
            {
                for (int kk = 0; kk < bestWayList5.Count; kk++)
                {
                    selectedBestWay.Add(bestWayList5[kk]);
                }
                if (bestWayList5.Count == 0)
                {
                    for (int qq = 0; qq < bestWayList0.Count; qq++)
                    {
                        selectedBestWay.Add(bestWayList0[qq]);
                    }
                }
                numberOfBestay = 5;
                print("Select 5");
            }

            // The new route's first tile is one of the adjacent free tiles.
            numberOfWay = 0;
        }


        // Follow the route when one exists; once numberOfWay passes its end, the wander branch
        // below runs instead.
        if (selectedBestWay.Count > 0 && !confinement && numberOfWay < selectedBestWay.Count)
        {
            lastWay.GetComponent<Ground>().inEntity = false;
            wayAvailablePoint = selectedBestWay[numberOfWay];

            // Any adjacent free Final Grounds tile overrides the route step.
            foreach (Ground ground in notBlockedGrounds)
            {
                if (ground.transform.tag == "Final Grounds")
                {
                    wayAvailablePoint = ground.transform;
                }
            }
            wayAvailablePoint.GetComponent<Ground>().touched = true;
            print(wayAvailablePoint.name + " Selected to Move");
            DetermineAngle();

            Invoke("MoveEntity", timeToResetAnim);
            numberOfWay++;
        }

        else
        {
            // Activate the not blocked ground and not touched
            if (notBlockedGrounds.Count > 0)
            {
                // Wander step: a random adjacent tile never stepped on, or else any free adjacent
                // tile. Marking it touched spreads later wandering.
                if (notTouchedGrounds.Count > 0)
                {
                    lastWay.GetComponent<Ground>().inEntity = false;
                    wayAvailablePoint = notTouchedGrounds[Random.Range(0, notTouchedGrounds.Count)].transform;
                    wayAvailablePoint.GetComponent<Ground>().touched = true;
                    DetermineAngle();
                    Invoke("MoveEntity", timeToResetAnim);
                }
                else if (notBlockedGrounds.Count > 0)
                {
                    lastWay.GetComponent<Ground>().inEntity = false;
                    wayAvailablePoint = notBlockedGrounds[Random.Range(0, notBlockedGrounds.Count)].transform;
                    wayAvailablePoint.GetComponent<Ground>().touched = true;
                    DetermineAngle();
                    Invoke("MoveEntity", timeToResetAnim);
                }
            }
            else
            {
                // Nothing adjacent is free, so the entity counts as captured and the Progress
                // object, if present, records this character.
                print("No way available!");
                Invoke("maloDos", 0f);
                if (GameObject.FindGameObjectWithTag("Progress"))
                {
                    GameObject.FindGameObjectWithTag("Progress").GetComponent<Progress>().entitiesCaptured[characterNumber] = true;
                }
            }
        }
    }


    public void DetermineAngle()
    {
        // The vector points from the target back to the entity, so Atan2(x, y) measures clockwise
        // from up. A target directly left gives dir (1, 0) and 90 degrees; one directly below
        // gives (0, 1) and 0.
        Vector2 dir = transform.position - wayAvailablePoint.position;
        dir.Normalize();
        angle = Mathf.Atan2(dir.x, dir.y) * Mathf.Rad2Deg;
        angle = Mathf.Round(angle);
        PlayAnim();

    }

    /// <summary>
    /// Only narrow angle bands select an animation, and the sign of the X scale mirrors it for the
    /// opposite side. An angle outside every band, such as 0, leaves the current animation playing.
    /// </summary>
    public void PlayAnim()
    {

        if (angle > 88 && angle < 92)
        {
            armature.transform.localScale = new Vector3(-0.7f, 0.72f, 0.7f);
            armature.animation.Play(characterName + "LadoDerecha", 1);
        }
        else if (angle < -88 && angle > -92)
        {
            armature.transform.localScale = new Vector3(0.7f, 0.72f, 0.7f);
            armature.animation.Play(characterName + "LadoDerecha", 1);
        }
        else if (angle > 24 && angle < 33)
        {
            armature.transform.localScale = new Vector3(0.7f, 0.72f, 0.7f);
            armature.animation.Play(characterName + "AbajoIzquierda", 1);
        }
        else if (angle < -24 && angle > -33)
        {
            armature.transform.localScale = new Vector3(-0.7f, 0.72f, 0.7f);
            armature.animation.Play(characterName + "AbajoIzquierda", 1);
        }
        else if (angle > 147 && angle < 155)
        {
            armature.transform.localScale = new Vector3(0.7f, 0.72f, 0.7f);
            armature.animation.Play(characterName + "ArribaIzquierda", 1);
        }
        else if (angle < -147 && angle > -155)
        {
            armature.transform.localScale = new Vector3(-0.7f, 0.72f, 0.7f);
            armature.animation.Play(characterName + "ArribaIzquierda", 1);
        }
    }


    public void ChangeScene(int valor)
    {
        // valor is a build index; loading unloads this scene along with this Entity.
        SceneManager.LoadScene(valor);
    }

    public void ReloadScene()
    {
        // Reloading rebuilds the scene, so Awake reassigns entity and every tile flag returns to
        // its scene value.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
