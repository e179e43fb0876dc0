using UnityEngine;

/// <summary>
/// Walks an enemy along its waypoints. One that reaches the last waypoint costs a life and goes back
/// to the pool.
/// </summary>
public class MoveEnemy : MonoBehaviour
{
    public GameObject[] waypoints;
    public float speed;
    public float speedDefault;
    public int value;
    public int scoreBonus;
    public int indexSound;
    public float timeUnhideHealth;
    private int currentWaypoint;
    private GameManagerBehavior gameManager;

    void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManagerBehavior>();
    }

    void OnEnable()
    {
        // The pool brings enemies back, so each enable starts the walk again at full speed.
        currentWaypoint = 0;
        speed = speedDefault;
        timeUnhideHealth = 0;
    }

    void Update()
    {
        if (timeUnhideHealth > 0)
        {
            timeUnhideHealth -= Time.deltaTime;
        }
        Vector3 end = waypoints[currentWaypoint + 1].transform.position;
        float length = Vector3.Distance(transform.position, end);
        transform.position = length > 0 ? Vector3.Lerp(transform.position, end, speed * Time.deltaTime / length) : end;
        if (transform.position == end)
        {
            if (currentWaypoint < waypoints.Length - 2)
            {
                currentWaypoint++;
            }
            else
            {
                gameManager.Health -= 1;
                gameObject.Recycle();
            }
        }
    }
}
