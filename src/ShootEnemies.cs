/*
 * Keeps a list of the enemies inside the tower's trigger collider and shoots the first one still
 * present. An enemy leaves the list when it exits the trigger or when its EnemyDestructionDelegate
 * calls OnEnemyDestroy. Each frame the tower fires only if the game is not over and more than the
 * current level's fireRate seconds have passed since the last shot. Shoot instantiates the level's
 * bullet at the tower and gives the target and both positions to whichever bullet component the
 * bullet carries. It then flips the level's visualization toward the target. Start looks up
 * towerData in a child and gameManager on the object named GameManager.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shooting tower. Like AroundShotEnemies it keeps the enemies in its trigger range; every fire-rate
/// tick it fires a new CurrentLevel.bullet from itself at one of them.
/// </summary>
public class ShootEnemies : MonoBehaviour
{
    public List<GameObject> enemiesInRange;
    private float lastShotTime;
    private TowerData towerData;
    private GameManagerBehavior gameManager;

    void Start()
    {
        enemiesInRange = new List<GameObject>();
        // Starting the clock here makes the first shot wait a full fireRate interval instead of
        // firing at once.
        lastShotTime = Time.time;
        towerData = gameObject.GetComponentInChildren<TowerData>();
        gameManager = GameObject.Find("GameManager").GetComponent<GameManagerBehavior>();
    }

    void Update()
    {
        GameObject target = null;
        foreach (GameObject enemy in enemiesInRange)
        {
            if (enemy != null)
            {
                target = enemy;
                break;
            }
        }
        // The comparison is strict: with fireRate 1 and a shot at 10.0 s, the next shot comes on
        // the first frame after 11.0 s.
        if (target != null && gameManager.gameOver == false && Time.time - lastShotTime > towerData.CurrentLevel.fireRate)
        {
            Shoot(target);
            lastShotTime = Time.time;
        }
    }

    void OnEnemyDestroy(GameObject enemy)
    {
        enemiesInRange.Remove(enemy);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag.Equals("Enemy"))
        {
            enemiesInRange.Add(other.gameObject);
            // Subscribing lets a destroyed enemy take itself out of enemiesInRange; the exit
            // handler unsubscribes so the tower stops hearing about enemies it no longer tracks.
            other.gameObject.GetComponent<EnemyDestructionDelegate>().enemyDelegate += OnEnemyDestroy;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag.Equals("Enemy"))
        {
            enemiesInRange.Remove(other.gameObject);
            other.gameObject.GetComponent<EnemyDestructionDelegate>().enemyDelegate -= OnEnemyDestroy;
        }
    }

    /// <summary>
    /// Each shot is a fresh instance, because the bullets set themselves up in Start.
    /// </summary>
    void Shoot(GameObject target)
    {
        Vector3 startPosition = transform.position;
        Vector3 targetPosition = target.transform.position;
        GameObject newBullet = Instantiate(towerData.CurrentLevel.bullet);
        newBullet.transform.position = startPosition;
        BulletBehavior bullet = newBullet.GetComponent<BulletBehavior>();
        if (bullet)
        {
            bullet.target = target;
            bullet.startPosition = startPosition;
            bullet.targetPosition = targetPosition;
        }
        BulletArea shell = newBullet.GetComponent<BulletArea>();
        if (shell)
        {
            shell.target = target;
            shell.startPosition = startPosition;
            shell.targetPosition = targetPosition;
        }
        cannon mortar = newBullet.GetComponent<cannon>();
        if (mortar)
        {
            mortar.target = target;
            mortar.startPosition = startPosition;
            mortar.targetPosition = targetPosition;
        }
        // A target left of the tower gives -1; any other target, including one at the same x,
        // gives 1.
        Rotation_gun(targetPosition.x < startPosition.x ? -1 : 1);
    }

    /// <summary>
    /// Turns the current visualization to face left (-1) or right (1).
    /// </summary>
    public void Rotation_gun(int direction)
    {
        Transform visualization = towerData.CurrentLevel.visualization.transform;
        Vector3 scale = visualization.localScale;
        // Mathf.Max(x, -x) is the absolute x, so only direction sets the sign: scale x -2 with
        // direction 1 becomes 2.
        visualization.localScale = new Vector3(direction * Mathf.Max(scale.x, -scale.x), scale.y, scale.z);
    }
}
