/*
 * Moves a cannonball along a parabola from startPosition toward targetPosition over 0.6 seconds,
 * then destroys itself and deals area damage. moveparabol turns the offset into starting
 * velocities, and Update applies a constant downward acceleration to them each frame. OnDestroy
 * subtracts damage from the HealthBar of every object tagged nonfly within range.
 */
using UnityEngine;

public class cannon : MonoBehaviour
{
    public float speed=10;
    
    public int damage;  // dame ban
    public float range; // ban kinh pha hoai
    public GameObject target;
    public Vector3 startPosition;
    public Vector3 targetPosition;

    GameObject[] enemiesrange;

    private float elapse_time;
    private float vx;
    private float vy;

    public GameObject explore;

    void Start()
    {
        elapse_time = 0f;
        moveparabol(startPosition, targetPosition, 0.6f);
    }

    void moveparabol(Vector3 start, Vector3 end, float t)
    {
        float x = end.x - start.x + 0.8f;
        float y = end.y - start.y;
        vx = x / t;
        // Adding 9.9·t² means that, with the 19.8 deceleration in Update, the height reached at
        // time t is vy·t − 9.9·t² = y. The horizontal offset already includes an extra 0.8.
        vy = (y + (9.9f * t * t)) / t;
    }

    // Update is called once per frame
    void Update()
    {
        GetComponent<Renderer>().enabled = true;
        // Translate moves in local space, and each step uses the vertical velocity at the start of
        // the frame.
        transform.Translate(vx * Time.deltaTime, (vy - 19.8f * elapse_time) * Time.deltaTime, 0);
        elapse_time += Time.deltaTime;
        if (elapse_time > 0.6f)
        {
            Destroy(gameObject);
        }
    }
    void OnDestroy()
    {
        
        enemiesrange = GameObject.FindGameObjectsWithTag("nonfly");
        foreach (GameObject enemy in enemiesrange)
        {
            float dis = Vector2.Distance(enemy.transform.position, transform.position);
            // Distance is measured in 2D. Each enemy hit needs a child named HealthBar that
            // carries a HealthBar component.
            if (dis < range)
            {
                Transform healthBarTransform = enemy.transform.FindChild("HealthBar");
                HealthBar healthBar = healthBarTransform.gameObject.GetComponent<HealthBar>();
                healthBar.currentHealth -= damage;//damage
            }
        }
    }
}
