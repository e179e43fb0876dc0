/*
 * TowerLevel holds the settings for one tower level, and TowerData keeps an ordered list of them
 * plus the active one. Setting CurrentLevel finds its index, shows that level's visualization and
 * hides all the others. OnEnable resets the tower to the first level. getNextLevel reports the
 * following level without changing anything, and increaseLevel moves up one step and stops at the
 * last.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class TowerLevel
{
	public int cost;
	public int sell;
	
	public GameObject visualization;
	public GameObject bullet;
	public float fireRate ;

    public float SlowSpeed;
    public int levelCurrent;
}

public class TowerData : MonoBehaviour
{
	public List<TowerLevel> levels;
	private TowerLevel currentLevel;
    public int currentLevelIndex;
    public float radius;

	public TowerLevel CurrentLevel
	{
		get { return currentLevel; }
		set {
            currentLevel = value;
            // The assigned value must be an element of levels; otherwise IndexOf returns -1 and
            // the next line's index is out of range.
            currentLevelIndex = levels.IndexOf(currentLevel);
            GameObject levelVisualization = levels[currentLevelIndex].visualization;
            for (int i = 0; i < levels.Count; i++)
            {
                // The loop does nothing if the chosen level has no visualization. When it has one,
                // every level in the list needs a visualization too.
                if (levelVisualization != null)
                {
                    if (i == currentLevelIndex)
                    {
                        levels[i].visualization.SetActive(true);
                    }
                    else
                    {
                        levels[i].visualization.SetActive(false);
                    }
                }
            }
        }
	}

	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}

	void OnEnable()
	{
		CurrentLevel = levels[0];
	}
	
	public TowerLevel getNextLevel()
	{
		currentLevelIndex = levels.IndexOf(currentLevel);
		int maxLevelIndex = levels.Count - 1;
		
		if (currentLevelIndex < maxLevelIndex)
		{
			return levels[currentLevelIndex + 1];
		}
		
		// null means the tower is already at its last level; with three levels, index 2 gives
		// null.
		return null;
	}
	
	public void increaseLevel()
	{
        currentLevelIndex = levels.IndexOf(currentLevel);
		
		// At the last level nothing changes, so calling it again leaves the tower where it is.
		if (currentLevelIndex < levels.Count - 1)
		{
			CurrentLevel = levels[currentLevelIndex + 1];
		}
	}

}
