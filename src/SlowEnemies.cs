/*
 * Slows enemies inside a 2D trigger. Enter and exit callbacks keep enemiesInRange, and Update
 * resets each listed enemy's speed every frame to its default speed minus the current level's
 * SlowSpeed. Each enemy that enters has OnEnemyDestroy subscribed to its destruction delegate, so
 * a destroyed enemy leaves the list, and on exit the handler is unsubscribed. The particle loops
 * once an enemy enters and stops looping when the list empties.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlowEnemies : MonoBehaviour {

    public List<GameObject> enemiesInRange;
    ParticleSystem slowParticle;
    TowerData towerData;
    public bool shot;

	// Use this for initialization
	void Awake () {
        slowParticle = GetComponentInChildren<ParticleSystem>();
    }

    void Start() {
        enemiesInRange = new List<GameObject>();
        towerData = gameObject.GetComponentInChildren<TowerData>();
    }

    void Update()
    {
        for (int i = 0; i < enemiesInRange.Count; ++i)
        {
            // Speed is rebuilt from speedDefault each frame rather than reduced step by step, so
            // the slow never builds up; e.g. speedDefault 3 and SlowSpeed 1 give speed 2 on every
            // frame.
            enemiesInRange[i].GetComponent<MoveEnemy>().speed = enemiesInRange[i].GetComponent<MoveEnemy>().speedDefault - towerData.CurrentLevel.SlowSpeed;
        }
        if (enemiesInRange.Count == 0)
        {
            // Turning off loop lets the current emission finish instead of cutting it off.
            slowParticle.loop = false;
            if (towerData.CurrentLevel.visualization.GetComponent<Animator>())
            {
                Animator animator = towerData.CurrentLevel.visualization.GetComponent<Animator>();
                animator.SetBool("Shot", false);
            }
        }
        else
        {

           if (towerData.CurrentLevel.visualization.GetComponent<Animator>())
            {
                Animator animator = towerData.CurrentLevel.visualization.GetComponent<Animator>();
                // This trigger fires on every frame while any enemy is in range.
                animator.SetTrigger("Shot");
            }

            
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
            PlayParticle();
            enemiesInRange.Add(other.gameObject);
            EnemyDestructionDelegate del = other.gameObject.GetComponent<EnemyDestructionDelegate>();
            // The entering enemy must have an EnemyDestructionDelegate, or this line throws.
            del.enemyDelegate += OnEnemyDestroy;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag.Equals("Enemy"))
        {
            enemiesInRange.Remove(other.gameObject);
            EnemyDestructionDelegate del = other.gameObject.GetComponent<EnemyDestructionDelegate>();
            del.enemyDelegate -= OnEnemyDestroy;
            // SlowSpeed is added to the current speed here instead of resetting it to
            // speedDefault.
            other.GetComponent<MoveEnemy>().speed = other.GetComponent<MoveEnemy>().speed + towerData.CurrentLevel.SlowSpeed;
        }
    }

    void PlayParticle()
    {
        slowParticle.loop = true;
        slowParticle.Play();
    }

}
