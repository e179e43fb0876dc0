/*
 * Area projectile that travels in a straight line from startPosition to targetPosition at speed
 * units per second. On arrival it damages every enemy inside its own 2D trigger. Its trigger
 * callbacks and the enemy destruction delegate keep enemiesInRange current during flight. The
 * spawner sets startPosition, targetPosition, target and damage before Start, because Start fixes
 * the travel distance from them. On arrival the projectile recycles itself whether or not anything
 * was hit.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletArea : MonoBehaviour
{
    /// <summary>
    /// Enemies overlapping this projectile's trigger during flight. Start replaces any serialized
    /// contents with an empty list.
    /// </summary>
    public List<GameObject> enemiesInRange;
    public float speed = 10f;

    public int damage;
    /// <summary>
    /// Only checked against null on arrival. Movement follows targetPosition, not this object.
    /// </summary>
    public GameObject target;
    public Vector3 startPosition;
    public Vector3 targetPosition;
    float distance;
    float startTime;
    private GameManagerBehavior gameManager;

    // Use this for initialization
    void Start()
    {
        enemiesInRange = new List<GameObject>();
        startTime = Time.time;
        // Computed once, so moving startPosition or targetPosition afterwards does not change the
        // travel time.
        distance = Vector3.Distance(startPosition, targetPosition);
        gameManager = GameObject.Find("GameManager").GetComponent<GameManagerBehavior>();

    }

    void Update()
    {
        float distCovered = (Time.time - startTime);
        // The Lerp fraction is elapsed time times speed divided by distance, and Vector3.Lerp
        // clamps it to 1. With distance 5 and speed 10, the projectile reaches the target after
        // 0.5 s and stays there.
        gameObject.transform.position = Vector3.Lerp(startPosition, targetPosition, distCovered * speed / distance);
        // == allows for rounding, since at t = 1 Lerp can land a little off targetPosition.
        if (gameObject.transform.position == targetPosition)
        {
            // Area damage applies only if target still exists at arrival. If it does not, the
            // projectile is recycled without hitting anything.
            if (target != null)
            {
                // Every enemy overlapping the trigger at that moment takes the full damage, not
                // only target.
                for (int i =0;i<enemiesInRange.Count;i++)
                {
                    enemiesInRange[i].GetComponent<MoveEnemy>().timeUnhideHealth = 0.8f;
                    Transform healthBarTransform = enemiesInRange[i].transform.FindChild("HealthBar");
                    HealthBar healthBar =
                        healthBarTransform.gameObject.GetComponent<HealthBar>();
                    // Integer damage is clamped at 0, so a negative value never heals.
                    healthBar.currentHealth -= Mathf.Max(damage, 0);
                    if (healthBar.currentHealth <= 0)
                    {
                        // A kill updates the per-name PlayerPrefs counters, where a missing key
                        // reads as 0. It also plays the enemy's sound and adds its value and
                        // scoreBonus to gold and score.
                        if (enemiesInRange[i].gameObject.name.Equals("Robot(Clone)"))
                        {
                            PlayerPrefs.SetInt("KillRobot", PlayerPrefs.GetInt("KillRobot") + 1);
                        }
                        else
                        if (enemiesInRange[i].gameObject.name.Equals("Tank(Clone)"))
                        {
                            PlayerPrefs.SetInt("KillTank", PlayerPrefs.GetInt("KillTank") + 1);
                        }
                        SoundManager.instance.RandomEnemySound(enemiesInRange[i].GetComponent<MoveEnemy>().indexSound);
                        if (enemiesInRange[i].gameObject.name.Equals("OtoBoom(Clone)"))
                        {
                            enemiesInRange[i].GetComponent<OnDesTroyOtoBoom>().Killed = 1;
                        }
                        enemiesInRange[i].Recycle(); 
                        gameManager.Gold += enemiesInRange[i].GetComponent<MoveEnemy>().value;
                        gameManager.Score += enemiesInRange[i].GetComponent<MoveEnemy>().scoreBonus;
                        PlayerPrefs.SetInt("KillTotalEnemy", PlayerPrefs.GetInt("KillTotalEnemy") + 1);
                        gameManager.KillInLevel++;
                    }
                }
            }
            // Runs on arrival whether or not target was null.
            gameObject.Recycle();
        }
    }
    /// <summary>
    /// Called through an enemy's EnemyDestructionDelegate. It removes that enemy from this
    /// projectile's list.
    /// </summary>
    void OnEnemyDestroy(GameObject enemy)
    {
        enemiesInRange.Remove(enemy);
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        // Enemy-tagged objects entering during flight are listed, and the projectile subscribes to
        // their destruction delegate.
        if (other.gameObject.tag.Equals("Enemy"))
        {
            enemiesInRange.Add(other.gameObject);
            EnemyDestructionDelegate del =
                       other.gameObject.GetComponent<EnemyDestructionDelegate>();
            del.enemyDelegate += OnEnemyDestroy;
        }

    }

    /// <summary>
    /// Unsubscribes when the enemy leaves, so later destruction does not reach this projectile.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag.Equals("Enemy"))
        {
            enemiesInRange.Remove(other.gameObject);
            EnemyDestructionDelegate del =
                      other.gameObject.GetComponent<EnemyDestructionDelegate>();
            del.enemyDelegate -= OnEnemyDestroy;
        }
    }
}
