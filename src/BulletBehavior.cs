/*
 * Single-target projectile that moves from startPosition to targetPosition over distance divided
 * by speed seconds and, on arrival, damages target once. A kill updates PlayerPrefs counters and
 * the game manager's gold, score and kill count. After the hit it spawns Prefab_BulletDestroy at
 * the target's current position, or at targetPosition if the target is gone, then recycles itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletBehavior : MonoBehaviour
{
    public float speed = 10f;
    public int damage;
    public GameObject target;
    public Vector3 startPosition;
    public Vector3 targetPosition;
    public GameObject Prefab_BulletDestroy;
    public GameObject Prefab_EnemyDestroy;
    float distance;
    float startTime;
    private GameManagerBehavior gameManager;
    /// <summary>
    /// Counts arrivals. Start sets it to 0, and the arrival branch raises it, so that branch runs
    /// once for this instance.
    /// </summary>
    int hit;
    // Use this for initialization
    void Start()
    {
        startTime = Time.time;
        // Computed once from the positions the spawner set before Start.
        distance = Vector3.Distance(startPosition, targetPosition);
        gameManager = GameObject.Find("GameManager").GetComponent<GameManagerBehavior>();
        hit = 0;
    }

    void Update()
    {
        float distCovered = (Time.time - startTime);
        // Vector3.Lerp clamps the fraction to 1. With distance 3 and speed 10, the projectile
        // arrives after 0.3 s.
        gameObject.transform.position = Vector3.Lerp(startPosition, targetPosition, distCovered * speed / distance);
        // == allows for rounding, since at t = 1 Lerp can land a little off targetPosition.
        if (gameObject.transform.position == targetPosition&&hit==0)
        {
            // If the target is gone on arrival, no damage is dealt, but the impact effect is still
            // spawned.
            if (target != null)
            {
                target.GetComponent<MoveEnemy>().timeUnhideHealth =0.8f;
                Transform healthBarTransform = target.transform.FindChild("HealthBar");
               HealthBar healthBar =
                    healthBarTransform.gameObject.GetComponent<HealthBar>();
                // Integer damage is clamped at 0. Health 4 hit for 5 ends at -1 and counts as a
                // kill.
                healthBar.currentHealth -= Mathf.Max(damage, 0);
                if (healthBar.currentHealth <= 0)
                {
                    // Per-type kill counters are keyed by exact object name in PlayerPrefs, where
                    // a missing key reads as 0.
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
                    gameManager.Gold += target.GetComponent<MoveEnemy>().value;
                    gameManager.Score += target.GetComponent<MoveEnemy>().scoreBonus;
                    PlayerPrefs.SetInt("KillTotalEnemy", PlayerPrefs.GetInt("KillTotalEnemy") + 1);
                    gameManager.KillInLevel++;
                }
            }
            // Set before recycling, so later frames of this instance skip the arrival branch.
            hit++;
            GameObject o = Prefab_BulletDestroy.Spawn();
            // The effect goes to the target's current position, which can differ from
            // targetPosition if the target kept moving.
            if (target != null)
            {
                o.transform.position = target.transform.position;
            }else
                o.transform.position = targetPosition;
            gameObject.Recycle();
        }
    }
    IEnumerator BulletEFDestroy()
    {
        yield return new WaitForSeconds(0.1f);
    }
    /// <summary>
    /// Spawns the impact prefab at targetPosition and recycles its ParticleSystem only if that
    /// system reports stopped at this moment.
    /// </summary>
    void PlayParticle()
    {    
        GameObject g = Prefab_BulletDestroy.Spawn();
        g.transform.position = targetPosition;
        ParticleSystem es = g.GetComponent<ParticleSystem>();
        if(es.isStopped)
            es.Recycle<ParticleSystem>();
    }
}
