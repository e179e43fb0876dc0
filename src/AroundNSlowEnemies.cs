/*
 * Tower behaviour that, every fireRate seconds, damages each non-null enemy inside its 2D trigger
 * and briefly slows it. OnTriggerEnter2D and OnTriggerExit2D keep enemiesInRange up to date, and
 * each enemy's destruction delegate removes an enemy that is destroyed while listed. Update scales
 * the damage by the tower's level index, calls Shoot on each listed enemy, lowers its speed and
 * starts a SlowSecEnemies coroutine that restores the speed 0.3 s later. Shoot subtracts health
 * and, on a kill, updates PlayerPrefs kill counters and the GameManagerBehavior's gold, score and
 * kill count. A particle effect and the level's Animator show whether the list is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AroundNSlowEnemies : MonoBehaviour
{
    /// <summary>
    /// Enemies currently overlapping the trigger, in entry order. Start replaces any serialized
    /// contents with an empty list.
    /// </summary>
    public List<GameObject> enemiesInRange;
    private ParticleSystem ParticleEF;
    /// <summary>
    /// Time of the last volley. Start sets it to Time.time, so the first volley comes one full
    /// fireRate after the tower starts.
    /// </summary>
    private float lastShotTime;
    private TowerData towerData;
    /// <summary>
    /// Base damage at level index 0. Update recomputes damageAttack from it before each volley, so
    /// a value written directly to damageAttack only lasts until then for indexes 0 to 2.
    /// </summary>
    public float damage;
    public float damageAttack;
    private GameManagerBehavior gameManager;
    // Use this for initialization
    void Start()
    {
        enemiesInRange = new List<GameObject>();
        lastShotTime = Time.time;
        towerData = gameObject.GetComponentInChildren<TowerData>();
        // Requires a scene object named GameManager that carries a GameManagerBehavior.
        gameManager =
                GameObject.Find("GameManager").GetComponent<GameManagerBehavior>();
    }
    /// <summary>
    /// ParticleEF is fetched in Awake, which runs before Start, so it is already set when trigger
    /// callbacks call PlayParticle. The first ParticleSystem on this object or its children is
    /// used.
    /// </summary>
    void Awake()
    {
        ParticleEF = GetComponentInChildren<ParticleSystem>();
    }
    void Update()
    {
        // The comparison is strict: with fireRate 0.5, a volley fires on the first frame that is
        // more than 0.5 s after the last one.
        if (Time.time - lastShotTime > towerData.CurrentLevel.fireRate)
        {
            // Index 0 uses damage as it is, index 1 multiplies it by 1.35 and index 2 by 1.7, so
            // damage 10 gives 10, 13.5 and 17. Any other index keeps the previous damageAttack.
            if (towerData.currentLevelIndex == 0)
            {
                damageAttack = damage;
            }
            else if (towerData.currentLevelIndex == 1)
            {
                damageAttack = damage * 1.35f;
            }
            else if (towerData.currentLevelIndex == 2)
            {
                damageAttack = damage * 1.7f;
            }
            // After game over no enemy is hit or slowed, but lastShotTime still advances below.
            if (gameManager.gameOver == false)
            {
                for (int i = 0; i < enemiesInRange.Count; i++)
                {
                    if (enemiesInRange[i] != null)
                    {
                        Shoot(enemiesInRange[i]);
                        // The new speed is the lower of the slowed speed and the current speed, so
                        // a lower speed already set is kept. With speedDefault 2 and SlowSpeed
                        // 0.5, speed 2 becomes 1.5, while speed 1 stays 1.
                        enemiesInRange[i].GetComponent<MoveEnemy>().speed =
                            Mathf.Min(enemiesInRange[i].GetComponent<MoveEnemy>().speedDefault - towerData.CurrentLevel.SlowSpeed,
                                               enemiesInRange[i].GetComponent<MoveEnemy>().speed);
                        // Each volley starts one coroutine per enemy. When fireRate is above 0.3
                        // s, the enemy moves at speedDefault for the rest of each interval.
                        StartCoroutine(SlowSecEnemies(enemiesInRange[i]));
                    }

                }
            }
            lastShotTime = Time.time;
        }
        // This check runs every frame, not only on volleys. An empty list turns particle looping
        // off, so the effect ends after its current cycle, and clears the Animator's Shot bool. A
        // non-empty list sets the Shot trigger every frame.
        if (enemiesInRange.Count == 0)
        {
            ParticleEF.loop = false;
            // The component is tested through Unity's object-to-bool conversion, so a level whose
            // visualization has no Animator skips animation.
            if (towerData.CurrentLevel.visualization.GetComponent<Animator>())
            {
                Animator anim = towerData.CurrentLevel.visualization.GetComponent<Animator>();
                anim.SetBool("Shot", false);
            }
        }
        else
        {
            if (towerData.CurrentLevel.visualization.GetComponent<Animator>())
            {
                Animator anim = towerData.CurrentLevel.visualization.GetComponent<Animator>();
                anim.SetTrigger("Shot");
            }
        }
    }

    /// <summary>
    /// Subscribed to each enemy's EnemyDestructionDelegate in OnTriggerEnter2D. It drops that enemy
    /// from the list when the delegate fires.
    /// </summary>
    void OnEnemyDestroy(GameObject enemy)
    {
        enemiesInRange.Remove(enemy);
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        // Only objects tagged Enemy are tracked, and each is expected to carry an
        // EnemyDestructionDelegate.
        if (other.gameObject.tag.Equals("Enemy"))
        {
            PlayParticle();
            enemiesInRange.Add(other.gameObject);
            EnemyDestructionDelegate del =
                       other.gameObject.GetComponent<EnemyDestructionDelegate>();
            del.enemyDelegate += OnEnemyDestroy;
        }

    }

    /// <summary>
    /// Unsubscribes, so an enemy that has left range and is destroyed later no longer calls back
    /// into this tower.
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

    void Shoot(GameObject target)
    {
        target.GetComponent<MoveEnemy>().timeUnhideHealth = 1.11f;
        // The target needs a direct child named HealthBar that carries a HealthBar component.
        Transform healthBarTransform = target.transform.FindChild("HealthBar");
        HealthBar healthBar =
                healthBarTransform.gameObject.GetComponent<HealthBar>();
        // Negative damageAttack is clamped to 0, so a shot never raises health. Health 5 hit for
        // 13.5 becomes -8.5, which counts as a kill.
        healthBar.currentHealth -= Mathf.Max(damageAttack, 0);
        if (healthBar.currentHealth <= 0)
        {
            // Kill counters are kept in PlayerPrefs under keys chosen by the exact object name.
            // GetInt returns 0 for a key not yet stored, so the first kill writes 1.
            if (target.gameObject.name.Equals("Robot(Clone)"))
            {
                PlayerPrefs.SetInt("KillRobot", PlayerPrefs.GetInt("KillRobot") + 1);
            }
            else
            if (target.gameObject.name.Equals("Tank(Clone)"))
            {
                PlayerPrefs.SetInt("KillTank", PlayerPrefs.GetInt("KillTank") + 1);
            }
            SoundManager.instance.RandomEnemySound(target.GetComponent<MoveEnemy>().indexSound);
            if (target.gameObject.name.Equals("OtoBoom(Clone)"))
            {
                target.GetComponent<OnDesTroyOtoBoom>().Killed = 1;
            }
            target.Recycle();
            // Gold and Score grow by the enemy's MoveEnemy value and scoreBonus. KillTotalEnemy
            // and KillInLevel count every kill, whatever its name.
            gameManager.Gold += target.GetComponent<MoveEnemy>().value;
            gameManager.Score += target.GetComponent<MoveEnemy>().scoreBonus;
            PlayerPrefs.SetInt("KillTotalEnemy", PlayerPrefs.GetInt("KillTotalEnemy") + 1);
            gameManager.KillInLevel++;
        }
    }

    /// <summary>
    /// Waits 0.3 s, then restores speedDefault unless the enemy has been destroyed. Unity's
    /// overloaded null check treats a destroyed object as null.
    /// </summary>
    IEnumerator SlowSecEnemies(GameObject enemy)
    {
        yield return new WaitForSeconds(0.3f);
        if (null != enemy)
        {
            enemy.GetComponent<MoveEnemy>().speed = enemy.GetComponent<MoveEnemy>().speedDefault;
        }
    }

    /// <summary>
    /// Called on each enemy entry. Looping stays on until Update finds the list empty.
    /// </summary>
    void PlayParticle()
    {
        ParticleEF.loop = true;
        ParticleEF.Play();			
    }
}
