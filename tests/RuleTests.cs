/*
 * Checks the rules the player-facing jobs depend on: weapon-slot limits, buying costs, tower
 * damage, slows, splash, mortar targeting, victory payouts, free-gold limits and the grid's three
 * settings. Each test sets up prefs or gold first, builds towers by drag and places still or
 * walking enemies through the shared helpers. Expected numbers are checked against enemy health,
 * tower fields and PlayerPrefs.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void WeaponSlotsWarnWhenFullOrPickedKeepTheLastAndWriteTenAsA()
    {
        // Owning guns 1 to 9 lets any of them be picked; tapping a picked gun or a tenth pick
        // opens the warning.
        PlayerPrefs.SetString("Bought", "123456789");
        Map();
        Run("tap Easy", "wait 0.1", "tap Chosen1", "wait 0.3");
        Assert.True(Active("Chosen1"));
        Run("tap Gun1");
        Assert.True(Active("PanelWarning"));
        Run("tap WarningBack", "wait 0.4", "tap Gun2", "tap Gun3", "tap Gun4", "tap Gun5");
        Assert.False(Active("Empty1"));
        Run("tap Gun6");
        Assert.True(Active("PanelWarning"));
        // Removing the third pick frees exactly one place, and Gun10 fills it as "a", giving
        // "12a45".
        Run("tap WarningBack", "wait 0.4", "tap Chosen3", "wait 0.3");
        Assert.True(Active("Empty1"));
        Assert.False(Active("Empty2"));
        Run("tap Gun10", "tap Play");
        Assert.Equal("12a45", PlayerPrefs.GetString("NumberGun"));
    }

    [Fact]
    public void BuyingNeedsEnoughMoney()
    {
        Map();
        // Buy3 costs 300 (500 to 200), shows Gun3 and is saved in Bought as "2".
        Run("tap Easy", "wait 0.1", "tap Buy3");
        Assert.Equal(200, PlayerPrefs.GetInt("Money"));
        Assert.True(Active("Gun3"));
        Assert.Equal("2", PlayerPrefs.GetString("Bought"));
        // With 200 left Buy4 is refused: money stays, its button stays and the refusal sound
        // plays.
        Run("tap Buy4");
        Assert.Equal(200, PlayerPrefs.GetInt("Money"));
        Assert.True(Active("Buy4"));
        Assert.Contains("[sound] DontClick", Printed);
    }

    [Fact]
    public void AuraDamageGrowsWithTheLevel()
    {
        Level();
        Manager.Gold = 5000;
        Run("drag PlayGun3 Slot3", "tap Spot3");
        AroundShotEnemies aura = Obj("Tower3(Clone)").GetComponent<AroundShotEnemies>();
        GameObject tank = Enemy(1, -1.5f, 0.5f);
        // Each hit waits for a health drop, checks it, then upgrades: the aura deals 20, 28, then
        // 36, growing by 8 a level.
        foreach (float damage in new[] { 20f, 28f, 36f })
        {
            float before = Health(tank);
            Until(() => Health(tank) < before);
            Assert.Equal(damage, before - Health(tank), 3);
            Assert.Equal(damage, aura.damageAttack, 3);
            Run("tap Upgrade");
        }
    }

    [Fact]
    public void SlowsDoNotStackAndAreUndone()
    {
        Level();
        Manager.Gold = 5000;
        // Two slowing towers stand by the robot's path, which walks up from y 0 to y 100.
        Run("drag PlayGun5 Slot3", "drag PlayGun4 Slot4");
        GameObject robot = Enemy(0, 0, 0, 100);
        Run("wait 1.5");
        // Inside both ranges the speed is 1, not slowed twice; past y 5 and 0.4 s later it is back
        // at 1.5.
        Assert.Equal(1f, robot.GetComponent<MoveEnemy>().speed, 3);
        Until(() => robot.transform.position.y > 5);
        Run("wait 0.4");
        Assert.Equal(1.5f, robot.GetComponent<MoveEnemy>().speed, 3);
    }

    [Fact]
    public void SplashHurtsOnArrivalOnlyWhatIsInsideTheShell()
    {
        Level();
        Run("drag PlayGun2 Slot3");
        GameObject target = Enemy(1, -1.5f, 0.3f), near = Enemy(1, -1.5f, 0.9f), passed = Enemy(1, -1.5f, 2.4f);
        // While the shell flies the target keeps 200; on arrival it and the tank 0.6 above lose 40
        // each, and the one 2.1 above loses nothing.
        Until(() => Obj("Shell2(Clone)") != null);
        Assert.Equal(200, Health(target));
        Until(() => Obj("Shell2(Clone)") == null);
        Assert.Equal(160, Health(target));
        Assert.Equal(160, Health(near));
        Assert.Equal(200, Health(passed));
    }

    [Fact]
    public void MortarShellHurtsOnlyNonflyObjectsInRange()
    {
        Level(1, "16000");
        Manager.Gold = 1000;
        Run("drag PlayGun6 Slot3");
        GameObject target = Enemy(1, -1.5f, 0), near = Enemy(0, -0.7f, 0), far = Enemy(0, 3, 0);
        // Only near and far are tagged nonfly; near, 0.8 from the target, loses 50, far keeps 100
        // and the untagged target keeps 200.
        near.tag = far.tag = "nonfly";
        Until(() => Obj("Mortar6(Clone)") != null);
        Until(() => Obj("Mortar6(Clone)") == null);
        Assert.Equal(50, Health(near));
        Assert.Equal(100, Health(far));
        Assert.Equal(200, Health(target));
    }

    [Fact]
    public void VictoryStarsPayByGradeAndUnlockOnlyFromTheFurthestLevel()
    {
        // Grade 3 over a saved one star raises the level to three stars, the leaderboard by the
        // two gained, and pays 360.
        PlayerPrefs.SetInt("Grade", 3);
        PlayerPrefs.SetInt("StarLevel_0", 1);
        PlayerPrefs.SetInt("StarLeaderBoard", 1);
        Level();
        Manager.Score = 7200;
        Manager.panel_Victory.SetActive(true);
        Assert.Equal(3, PlayerPrefs.GetInt("StarLevel_0"));
        Assert.Equal(3, PlayerPrefs.GetInt("StarLeaderBoard"));
        Assert.Equal(1, PlayerPrefs.GetInt("TotalLevelDone"));
        Assert.Equal(860, PlayerPrefs.GetInt("Money"));
        Assert.Equal(1, PlayerPrefs.GetInt("WinHard"));

        // A lower grade on a finished level keeps its three stars and TotalLevelDone 5, and pays
        // 257.
        PlayerPrefs.SetInt("Grade", 2);
        PlayerPrefs.SetInt("TotalLevelDone", 5);
        Level();
        Manager.Score = 7200;
        Manager.panel_Victory.SetActive(true);
        Assert.Equal(3, PlayerPrefs.GetInt("StarLevel_0"));
        Assert.Equal(5, PlayerPrefs.GetInt("TotalLevelDone"));
        Assert.Equal(860 + 257, PlayerPrefs.GetInt("Money"));
    }

    [Fact]
    public void FreeGoldOnlyOnAnEvenCountAndUpToTheLimit()
    {
        // An odd VideoAndFace count pays nothing; at 2 the button hides until TotalLevelDone is
        // raised, then pays 1000.
        PlayerPrefs.SetInt("VideoAndFace", 1);
        Map();
        Run("tap FreeGold");
        Assert.Equal(500, PlayerPrefs.GetInt("Money"));
        PlayerPrefs.SetInt("VideoAndFace", 2);
        Run("wait 0.05");
        Assert.False(Active("FreeGold"));
        PlayerPrefs.SetInt("TotalLevelDone", 1);
        Run("wait 0.05", "tap FreeGold");
        Assert.Equal(1500, PlayerPrefs.GetInt("Money"));
    }

    [Fact]
    public void GridHasThreeStates()
    {
        Level();
        // AlwaysOff sets Grid 2 and shows it; GridOff sets 1 and hides it; AlwaysOn sets 0 and
        // hides it, each time hiding the button just used.
        Run("tap GameSetting", "wait 0.8", "tap AlwaysOff");
        Assert.Equal(2, PlayerPrefs.GetInt("Grid"));
        Assert.True(Active("GridMap"));
        Run("tap GridOff");
        Assert.Equal(1, PlayerPrefs.GetInt("Grid"));
        Assert.False(Active("GridMap") || Active("AlwaysOn"));
        Run("tap AlwaysOff", "tap AlwaysOn");
        Assert.Equal(0, PlayerPrefs.GetInt("Grid"));
        Assert.False(Active("GridMap") || Active("GridOn"));
    }
}
