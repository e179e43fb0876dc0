using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene's manager, found as "GameManager" by the other scripts. On the map it shows the money;
/// in a level it keeps gold, score and lives, sends the level's enemies in turn and ends the level.
/// </summary>
public class GameManagerBehavior : MonoBehaviour
{
    /// <summary>
    /// 0 on the map, else the level's build index.
    /// </summary>
    public int scenesValue;
    public AudioClip SoundMap;
    public AudioClip SoundLevel;
    public Text goldLabel;
    public int startGold;
    public GameObject[] waypoints;
    public GameObject[] enemies;
    public float spawnInterval;
    public GameObject panel_Victory;
    public GameObject panel_Defeat;
    public GameObject GridMap;
    public int Score;
    public int KillInLevel;
    public bool gameOver;
    private int gold;
    private int health;
    private int spawned;
    private float lastSpawnTime;

    /// <summary>
    /// Setting the gold also shows it on the gold label.
    /// </summary>
    public int Gold
    {
        get { return gold; }
        set
        {
            gold = value;
            goldLabel.text = gold.ToString();
        }
    }

    /// <summary>
    /// Lives left; the last one lost ends the level in defeat.
    /// </summary>
    public int Health
    {
        get { return health; }
        set
        {
            health = value;
            if (health <= 0 && !gameOver)
            {
                gameOver = true;
                panel_Defeat.SetActive(true);
            }
        }
    }

    void Awake()
    {
        // A first start writes the same defaults as a reset.
        if (PlayerPrefs.GetInt("FirstOnApp") == 0)
        {
            PlayerPrefs.SetInt("Music", 1);
            PlayerPrefs.SetInt("Sound", 1);
            PlayerPrefs.SetInt("Grid", 1);
            PlayerPrefs.SetInt("Vibrate", 1);
            PlayerPrefs.SetInt("FirstOnApp", 1);
            PlayerPrefs.SetString("NumberGun", "10000");
            PlayerPrefs.SetInt("Money", 500);
            PlayerPrefs.Save();
        }
    }

    void Start()
    {
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            SoundManager.instance.musicSource.clip = scenesValue == 0 ? SoundMap : SoundLevel;
            SoundManager.instance.musicSource.Play();
        }
        if (scenesValue == 0)
        {
            LoadAchi();
        }
        else
        {
            Gold = startGold;
            lastSpawnTime = Time.time;
            if (PlayerPrefs.GetInt("Grid") == 2)
            {
                GridMap.SetActive(true);
            }
        }
    }

    void Update()
    {
        if (scenesValue == 0 || gameOver)
        {
            return;
        }
        if (spawned < enemies.Length)
        {
            if (Time.time - lastSpawnTime > spawnInterval)
            {
                GameObject enemy = enemies[spawned].Spawn(waypoints[0].transform.position, Quaternion.identity);
                enemy.GetComponent<MoveEnemy>().waypoints = waypoints;
                spawned++;
                lastSpawnTime = Time.time;
            }
        }
        else if (GameObject.FindGameObjectsWithTag("Enemy").Length == 0)
        {
            // Every enemy has been sent and none is left; Victory.OnEnable does the rest.
            gameOver = true;
            panel_Victory.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the saved money on the map's gold label again.
    /// </summary>
    public void LoadAchi()
    {
        goldLabel.text = PlayerPrefs.GetInt("Money") + "";
    }
}
