using UnityEngine;

/// <summary>
/// An enemy's health, on its child "HealthBar". The bar's width follows currentHealth / maxHealth,
/// and it shows only while the enemy's timeUnhideHealth is above 0.
/// </summary>
public class HealthBar : MonoBehaviour
{
    public float maxHealth = 100;
    public float currentHealth = 100;
    private float originalScale;
    private MoveEnemy enemy;

    void Awake()
    {
        originalScale = transform.localScale.x;
        enemy = transform.parent.GetComponent<MoveEnemy>();
    }

    void OnEnable()
    {
        // A pooled enemy comes back at full health.
        currentHealth = maxHealth;
    }

    void Update()
    {
        transform.localScale = new Vector3(originalScale * currentHealth / maxHealth, transform.localScale.y, transform.localScale.z);
        GetComponent<Renderer>().enabled = enemy.timeUnhideHealth > 0;
    }
}
