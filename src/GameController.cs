using UnityEngine;

/// <summary>
/// Turns clicks into blocked tiles and drives the entity's per-frame movement.
/// </summary>
public class GameController : MonoBehaviour
{
    public Color m_NewColor; //You assign this in the inspector


    // Static reference of GameController
    public static GameController gameController;

    // SerializeField variables

    [Header("Ground Detection via Raycasting")]
    public LayerMask groundDetection;

    [Header("Random Ground blocked")]
    public int number;
    public bool canStart;

    // Awake is called when the GameObjecf become active
    void Awake()
    {
        // Entity.entity and its allGrounds must already be set here, so Entity's Awake has to run
        // before this one.
        gameController = this;
        canStart = false;
        // Clicks are ignored for the first second.
        Invoke("ActivateStart", 1f);
        // Blocks number random tiles at start, tinted the same way as tiles the player blocks.
        for (int i = 0; i < number; i++)
        {
            int rnd = Random.Range(0, Entity.entity.allGrounds.Count);
            while (Entity.entity.allGrounds[rnd].blocked || Entity.entity.allGrounds[rnd].inEntity || Entity.entity.allGrounds[rnd].touched)
            {
                rnd = Random.Range(0, Entity.entity.allGrounds.Count);
            }
            Entity.entity.allGrounds[rnd].blocked = true;
            Entity.entity.allGrounds[rnd].GetComponent<SpriteRenderer>().color = m_NewColor;
        }
    }

    // Update is called once per frame
    // Handle the blocking of a ground and the movement of the Entity

    void Update()
    {

        // Raycast to detect a ground not blocked

        if (Input.GetButtonDown("Fire1") && !Entity.entity.wayAvailablePoint && !Entity.entity.gameOver && canStart)
        {
            // Clicks count only while the entity is idle and the game is not over. A 100-unit ray
            // picks the tile under the cursor on the groundDetection layers.
            RaycastHit2D hit = Physics2D.GetRayIntersection(Camera.main.ScreenPointToRay(Input.mousePosition), 100f, groundDetection);
            if (hit.collider && !hit.collider.GetComponent<Ground>().blocked && !hit.collider.GetComponent<Ground>().inEntity)
            {
                // The tile is blocked before SearchWay runs so the search already treats it as a
                // wall.
                hit.collider.GetComponent<Ground>().blocked = true;
                hit.collider.GetComponent<SpriteRenderer>().color = m_NewColor;
                Entity.entity.SearchWay();
            }
        }


        // Check the Entity's position if it's moving

        else if (Entity.entity.wayAvailablePoint)
            Entity.entity.MovingEntity();

    }

    void ActivateStart()
    {
        canStart = true;
    }
}
