/*
 * Drives the game through the same taps, drags, waits and key presses a player would use, one test
 * per job: first start, title, map, weapon picker, loading, building, the tower panel, upgrades,
 * selling, enemies, kills, victory and defeat, speed, pause, settings, reset, info, achievements,
 * free gold, ads, leaderboard, quit and clouds. Each test starts on the map from cleared
 * PlayerPrefs, so any saved progress a test needs is written before Map() or Level() reads it.
 * Assertions check either PlayerPrefs, the printed log, or which objects Host can find by name.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>One test for each of the game's jobs, through the player's scenes and commands.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void FirstStartWritesTheDefaultsOnce()
    {
        // The constructor's Game.Start has already run on empty prefs, so these are the
        // first-start defaults.
        Assert.Equal(500, PlayerPrefs.GetInt("Money"));
        Assert.Equal("10000", PlayerPrefs.GetString("NumberGun"));
        Assert.Equal(1, PlayerPrefs.GetInt("Music") & PlayerPrefs.GetInt("Sound") & PlayerPrefs.GetInt("Grid") & PlayerPrefs.GetInt("Vibrate"));
        // A second Start must leave the changed Money at 7; it is not reset to 500.
        PlayerPrefs.SetInt("Money", 7);
        Game.Start();
        Assert.Equal(7, PlayerPrefs.GetInt("Money"));
    }

    [Fact]
    public void TitleStartSlidesAwayAndShowsTheMap()
    {
        // At 0.5 s the title is still sliding and the map is hidden; by 1.1 s the map shows and
        // the title rests at y 350.
        Run("tap Start", "wait 0.5");
        Assert.False(Active("PanelMap"));
        Run("wait 0.6");
        Assert.True(Active("PanelMap"));
        Assert.Equal(350, Obj("PanelTitle").transform.localPosition.y);
    }

    [Fact]
    public void MapShowsProgressAndStoresLevelAndGrade()
    {
        // TotalLevelDone 2 unlocks panels up to LevelPanel3; StarLevel_1 is read by the second
        // panel, so star keys count from zero.
        PlayerPrefs.SetInt("TotalLevelDone", 2);
        PlayerPrefs.SetInt("StarLevel_1", 2);
        PlayerPrefs.SetInt("StarLeaderBoard", 2);
        Map();
        Assert.True(Active("LevelPanel3"));
        Assert.False(Active("LevelPanel4"));
        Transform stars = Obj("LevelPanel2").transform.FindChild("StarLevel");
        Assert.True(stars.FindChild("Star2").gameObject.activeSelf);
        Assert.False(stars.FindChild("Star3").gameObject.activeSelf);
        Assert.Equal("X 2", Label("TotalStar"));
        // Level2 is stored as Level 1 and Medium as Grade 2, again counting levels from zero.
        Run("tap Level2", "tap Medium");
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal(2, PlayerPrefs.GetInt("Grade"));
        Assert.True(Active("PanelPickGun"));
    }

    [Fact]
    public void WeaponPickerBuysPicksAndPlays()
    {
        Map();
        // The 0.1 s wait lets the picker open before its buttons are tapped. Buy2 costs 200 (500
        // to 300), and picking Gun2 puts a 2 in the second place of "10000".
        Run("tap Easy", "wait 0.1", "tap Buy2", "tap Gun2", "tap Play");
        Assert.Equal(300, PlayerPrefs.GetInt("Money"));
        Assert.Equal("12000", PlayerPrefs.GetString("NumberGun"));
        Assert.Equal(1, PlayerPrefs.GetInt("ScenesIDLoad"));
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LoadingOpensTheStoredSceneAfterASecondAndShowsAnAd()
    {
        // Loading reads ScenesIDLoad, here 3, and waits about one second: still Loading at 0.9 s,
        // Level3 by 1.1 s.
        PlayerPrefs.SetInt("ScenesIDLoad", 3);
        SceneManager.LoadScene("Loading");
        Run("wait 0.9");
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Run("wait 0.2");
        Assert.Equal("Level3", SceneManager.GetActiveScene().name);
        Assert.Contains("[ad] default", Printed);
    }

    [Fact]
    public void LevelStartShowsPickedWeaponsGoldAndGrid()
    {
        PlayerPrefs.SetInt("Grid", 2);
        // In "13a00" the picks are guns 1, 3 and 10, the zeros are empty places, so PlayGun2 is
        // absent. Grid 2 shows the grid from the start.
        Level(1, "13a00");
        Assert.True(Active("PlayGun1") && Active("PlayGun3") && Active("PlayGun10"));
        Assert.False(Active("PlayGun2"));
        Assert.Equal("600", Label("Gold"));
        Assert.True(Active("GridMap"));
        // With 250 gold after a short wait, tower 1 and gun 3 are shown as affordable while tower
        // 2 and gun 10 are not.
        Manager.Gold = 250;
        Run("wait 0.05");
        Assert.True(Active("Tower1On") && Active("Tower2Off"));
        Assert.True(Obj("PlayGun3").transform.FindChild("On").gameObject.activeSelf);
        Assert.False(Obj("PlayGun10").transform.FindChild("On").gameObject.activeSelf);
    }

    [Fact]
    public void BuildOnAFreeSlotWithGoldOnly()
    {
        Level();
        DragHandeler drag = Obj("PlayGun2").GetComponent<DragHandeler>();
        // Starting a drag shows the grid and ending it hides it again under the default Grid
        // setting of 1.
        drag.OnBeginDrag(null);
        Assert.True(Active("GridMap"));
        drag.OnEndDrag(null);
        Assert.False(Active("GridMap"));
        // Tower 1 costs 200, taking the level's 600 gold to 400, and sits on Slot1's Spot1.
        Run("drag PlayGun1 Slot1");
        Assert.Equal(Obj("Spot1").transform.position, Obj("Tower1(Clone)").transform.position);
        Assert.Equal(400, Manager.Gold);
        Assert.True(Obj("Slot1").transform.GetChild(0).GetComponent<ValueTower>().sideBlue.activeSelf);
        // Dragging onto the taken Slot1 leaves the dragged item marked red; the drag to Ground
        // then clears it before the next case.
        Run("drag PlayGun2 Slot1");
        Assert.True(DragHandeler.itemBeingDragged.GetComponent<ValueTower>().sideRed.activeSelf);
        Run("drag PlayGun2 Ground");
        // With 100 gold tower 2 is refused: nothing is built and no gold is taken.
        Manager.Gold = 100;
        Run("drag PlayGun2 Slot2");
        Assert.Null(Obj("Tower2(Clone)"));
        Assert.Equal(100, Manager.Gold);
    }

    [Fact]
    public void TowerPanelOpensAndCloses()
    {
        Level();
        Run("drag PlayGun1 Slot1");
        Assert.False(Active("ControlPanel"));
        // The panel lists 300$ to upgrade and 100$ on sale; the range marker's scale 2.5 is the
        // tower's range.
        Run("tap Spot1");
        Assert.Equal("300$", Label("Cost"));
        Assert.Equal("100$", Label("Value"));
        Assert.Equal(2.5f, Obj("Range marker(Clone)").transform.localScale.x);
        // Tapping the same spot again closes the panel, and so does tapping Ground.
        Run("tap Spot1");
        Assert.Null(Obj("Range marker(Clone)"));
        Run("tap Spot1", "tap Ground");
        Assert.Null(Obj("Range marker(Clone)"));
        Assert.False(Control.instance.delPrefabUpSell);
    }

    [Fact]
    public void UpgradePaysEachLevelUpToMax()
    {
        Level();
        Run("drag PlayGun1 Slot1", "tap Spot1");
        TowerData data = Obj("Tower1(Clone)").GetComponent<TowerData>();
        // 299 is one short of the 300 upgrade, so nothing changes.
        Manager.Gold = 299;
        Run("tap Upgrade");
        Assert.Equal(0, data.currentLevelIndex);
        Assert.Equal(299, Manager.Gold);
        Manager.Gold = 1000;
        // Two upgrades cost 300 then 400: 1000 minus 700 leaves 300. The third tap finds the tower
        // at its last level, shows Max and takes nothing.
        Run("tap Upgrade");
        Assert.Equal(1, data.currentLevelIndex);
        Assert.Equal("400$", Label("Cost"));
        Run("tap Upgrade", "tap Upgrade");
        Assert.Equal(2, data.currentLevelIndex);
        Assert.Equal("Max", Label("Cost"));
        Assert.Equal(300, Manager.Gold);
        // Only the current level's visualization is active.
        Assert.True(data.levels[2].visualization.activeSelf);
        Assert.False(data.levels[0].visualization.activeSelf);
    }

    [Fact]
    public void SellRefundsAndFreesTheSpot()
    {
        Level();
        // Selling refunds the 100 value: 400 back to 500, and the slot is left with no child.
        Run("drag PlayGun1 Slot1", "tap Spot1", "tap Sell");
        Assert.Equal(500, Manager.Gold);
        Assert.Null(Obj("Tower1(Clone)"));
        Assert.Equal(0, Obj("Slot1").transform.childCount);
        Manager.Gold = 100;
        // Upgrade with no tower selected builds nothing back.
        Run("tap Upgrade");
        Assert.Null(Obj("Tower1(Clone)"));
        Manager.Gold = 500;
        // A freed slot takes a new tower at the full 200.
        Run("drag PlayGun1 Slot1");
        Assert.NotNull(Obj("Tower1(Clone)"));
        Assert.Equal(300, Manager.Gold);
    }

    [Fact]
    public void EnemiesWalkTheWaypointsAndOneThatGetsThroughCostsALife()
    {
        Level(1, quiet: false);
        // The robot appears within 2.1 s; raising spawnInterval keeps further enemies from being
        // sent.
        Run("wait 2.1");
        // The rest are held back: the OtoBoom, sent 4 s later and faster, ends its walk with the robot.
        Manager.spawnInterval = 1e6f;
        GameObject robot = Obj("Robot(Clone)");
        Assert.Equal(Obj("Waypoint0").transform.position.y, robot.transform.position.y);
        Run("wait 1");
        Assert.True(robot.transform.position.x > -9);
        // The robot walking off the path's end takes one of 5 health and is deactivated.
        Until(() => Manager.Health < 5);
        Assert.Equal(4, Manager.Health);
        Assert.False(robot.activeSelf);
    }

    [Fact]
    public void KillsPayGoldAndScoreAndAreCounted()
    {
        Level();
        Run("drag PlayGun1 Slot1");
        // The robot stands still at x -6, inside Slot1's tower range.
        GameObject robot = Enemy(0, -6, 0.3f);
        Run("wait 1.3");
        // After 1.3 s it has lost 30, and its health bar is being shown.
        Assert.Equal(70, Health(robot));
        Assert.True(robot.GetComponent<MoveEnemy>().timeUnhideHealth > 0);
        Until(() => !robot.activeSelf);
        // The kill pays 50 gold (400 to 450), 100 score, and counts toward the level, the per-type
        // and the total kill counters.
        Assert.Equal(450, Manager.Gold);
        Assert.Equal(100, Manager.Score);
        Assert.Equal(1, Manager.KillInLevel);
        Assert.Equal(1, PlayerPrefs.GetInt("KillRobot"));
        Assert.Equal(1, PlayerPrefs.GetInt("KillTotalEnemy"));
        Assert.Contains("[sound] RobotDown", Printed);
        // Waiting for the robot's hit effect to go leaves the OtoBoom's kill alone on the field.
        Until(() => Obj("Hit effect(Clone)") == null);
        GameObject oto = Enemy(2, -6, 0.5f);
        Until(() => !oto.activeSelf);
        Assert.NotNull(Obj("Boom effect(Clone)"));
        // The OtoBoom ends in a boom effect, yet its own Killed count stays 0.
        Assert.Equal(0, oto.GetComponent<OnDesTroyOtoBoom>().Killed);
    }

    [Fact]
    public void VictoryAndDefeat()
    {
        PlayerPrefs.SetInt("Grade", 1);
        Level(1, quiet: false);
        // Health 10 and score 7200 are preset; X2 only speeds up the rest of the level.
        Manager.Health = 10;
        Manager.Score = 7200;
        Run("tap X2");
        Until(() => Active("PanelVictory"));
        // Grade 1 earns one star, finishes a first level and pays 200 (500 to 700), shown as
        // VictoryMoney.
        Assert.Equal(1, PlayerPrefs.GetInt("StarLevel_0"));
        Assert.Equal(1, PlayerPrefs.GetInt("TotalLevelDone"));
        Assert.Equal(700, PlayerPrefs.GetInt("Money"));
        Assert.Equal("200", Label("VictoryMoney"));
        // Finish goes back to Menu after about a second and counts the win.
        Run("wait 0.1", "tap Finish", "wait 1.1");
        Assert.Equal(1, PlayerPrefs.GetInt("VictoryTimes"));
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);

        Level(1, quiet: false);
        // With one health left the first enemy through ends the game.
        Manager.Health = 1;
        Until(() => Active("PanelDefeat"));
        Assert.True(Manager.gameOver);
        Manager.Gold = 1000;
        // After game over a new tower next to a standing robot leaves it at full 100 health.
        Run("drag PlayGun3 Slot3");
        GameObject robot = Enemy(0, -1.5f, 0.5f);
        Run("wait 2");
        Assert.Equal(100, Health(robot));
    }

    [Fact]
    public void SpeedButtons()
    {
        Level();
        // X2 and X1 set timeScale 2 and 1; Pause sets 0 and shows Play, which restores 1.
        Run("tap X2");
        Assert.Equal(2, Time.timeScale);
        Run("tap X1");
        Assert.Equal(1, Time.timeScale);
        Run("tap Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Active("Play"));
        Run("tap Play");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PauseMenuResumesOpensSettingsReplaysAndExits()
    {
        Level();
        // The menu stops time only once it has opened, after about 0.4 s; tapping Resume before
        // then leaves time running.
        Run("tap Menu", "wait 0.4");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("[ad] banner shown", Printed);
        Run("tap Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("PanelMenu"));
        Run("tap Menu", "tap Resume", "wait 0.4");
        Assert.Equal(1, Time.timeScale);
        Run("tap Menu", "wait 0.4", "tap MenuSetting");
        Assert.True(Active("PanelSetting"));
        Run("tap SettingBack", "tap Menu", "wait 0.4", "tap Replay");
        // Level1 is printed twice: once from Level() and once from Replay.
        Assert.Equal(2, Printed.Split("[scene] Level1").Length - 1);
        Run("tap Menu", "wait 0.4", "tap ExitGame", "wait 1.1");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SettingsToggleAndBackSaves()
    {
        Map();
        // Each On button turns its setting to 0; MusicOff turns music back to 1.
        Run("tap Setting", "wait 0.8", "tap MusicOn", "tap SoundOn", "tap VibrateOn", "tap GridOn");
        Assert.Equal(0, PlayerPrefs.GetInt("Music") + PlayerPrefs.GetInt("Sound") + PlayerPrefs.GetInt("Vibrate") + PlayerPrefs.GetInt("Grid"));
        Run("tap MusicOff");
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Run("tap SettingBack");
        // Back writes the prefs file, one line per key as name, type letter and value, separated
        // by tabs.
        Assert.Contains("Music\ti\t1", File.ReadAllText("playerprefs.txt"));
        Assert.True(Active("PanelMap"));

        Level();
        // The in-level settings panel stops time only after it has opened: still 1 at 0.5 s, 0 by
        // 0.8 s, and back to 1 on SettingBack.
        Run("tap GameSetting", "wait 0.5");
        Assert.Equal(1, Time.timeScale);
        Run("wait 0.3");
        Assert.Equal(0, Time.timeScale);
        Run("tap SettingBack");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ResetWipesProgressAndReloadsTheMap()
    {
        PlayerPrefs.SetInt("Money", 9999);
        PlayerPrefs.SetInt("StarLeaderBoard", 5);
        PlayerPrefs.SetString("Bought", "12");
        Map();
        // Confirming the reset restores the first-start defaults and loads Menu again, which makes
        // two Menu lines with the one from the start.
        Run("tap Setting", "wait 0.8", "tap Reset", "tap ResetOk", "wait 0.1");
        Assert.Equal(500, PlayerPrefs.GetInt("Money"));
        Assert.Equal(0, PlayerPrefs.GetInt("StarLeaderBoard"));
        Assert.Equal("", PlayerPrefs.GetString("Bought"));
        Assert.Equal("10000", PlayerPrefs.GetString("NumberGun"));
        Assert.Equal(1, PlayerPrefs.GetInt("FirstOnApp"));
        Assert.Equal(2, Printed.Split("[scene] Menu").Length - 1);
    }

    [Fact]
    public void InfoTabs()
    {
        Map();
        // Each tab shows its panel and its on marker and hides the other tab's.
        Run("tap Info", "tap TowerTab");
        Assert.True(Active("PanelTower") && Active("TowerTabOn"));
        Assert.False(Active("PanelEnemy") || Active("EnemyTabOn"));
        Run("tap EnemyTab");
        Assert.True(Active("PanelEnemy") && Active("EnemyTabOn"));
        Assert.False(Active("PanelTower") || Active("TowerTabOn"));
        Run("tap InfoBack");
        Assert.False(Active("PanelInfo"));
    }

    [Fact]
    public void AchievementRowsByStateAndASingleClaim()
    {
        // The Info text caps progress at the goal: 12 robots read as 10/10. Host.Find's second
        // argument picks the first and ninth rows.
        PlayerPrefs.SetInt("KillRobot", 12);
        PlayerPrefs.SetInt("KillTank", 5);
        PlayerPrefs.SetInt("Achi1", 1);
        Map();
        Run("tap Achievement", "wait 0.1");
        Transform first = Obj("AchievementItem(Clone)", 1).transform, last = Obj("AchievementItem(Clone)", 9).transform;
        Assert.Contains("10/10</color> robots", first.FindChild("Info").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Contains("tanks", last.FindChild("Info").GetComponent<UnityEngine.UI.Text>().text);
        Assert.True(last.FindChild("Done").gameObject.activeSelf);
        // The one claimable row pays 300 (500 to 800) and its Claim button is gone; the map's Gold
        // label shows it after Back.
        Run("tap Claim");
        Assert.Equal(800, PlayerPrefs.GetInt("Money"));
        Assert.Null(Obj("Claim"));
        Run("tap AchiBack");
        Assert.Equal("800", Label("Gold"));
    }

    [Fact]
    public void FreeGoldPaysAThousand()
    {
        Map();
        // Free gold pays 1000 and counts the video in VideoAndFace.
        Run("tap FreeGold");
        Assert.Equal(1500, PlayerPrefs.GetInt("Money"));
        Assert.Equal("1500", Label("Gold"));
        Assert.Equal(1, PlayerPrefs.GetInt("VideoAndFace"));
    }

    [Fact]
    public void AdsOnTheMapThePauseMenuQuitAndVictory()
    {
        // The map shows a banner; Exit and the victory panel each show a full-screen ad.
        Map();
        Assert.Contains("[ad] banner shown", Printed);
        Run("tap Exit");
        Assert.Contains("[ad] full-screen ad", Printed);
        Level();
        Manager.panel_Victory.SetActive(true);
        Assert.Equal(2, Printed.Split("[ad] full-screen ad").Length - 1);
    }

    [Fact]
    public void LeaderboardSignsInThenShowsTheStars()
    {
        PlayerPrefs.SetInt("StarLeaderBoard", 7);
        Map();
        // The first tap signs in and the second posts and shows StarLeaderBoard.
        Run("tap Leaderboard", "tap Leaderboard", "wait 0.2");
        Assert.Contains("[leaderboard] YOUR_LEADERBOARD_ID: 7", Printed);
    }

    [Fact]
    public void QuitDialog()
    {
        Map();
        Run("tap Exit");
        // Escape with the quit panel open sets Admob to 1.
        Assert.Equal(0, PlayerPrefs.GetInt("Admob"));
        Run("key Escape");
        Assert.Equal(1, PlayerPrefs.GetInt("Admob"));
        // QuitBack closes the panel after its 0.4 s slide; Quit ends the run and prints it.
        Run("tap QuitBack", "wait 0.4");
        Assert.False(Active("PanelQuit"));
        Run("tap Exit", "tap Quit");
        Assert.True(Host.HasQuit);
        Assert.Contains("[quit]", Printed);
    }

    [Fact]
    public void CloudsDrift()
    {
        // Nine seconds move Cloud1 between 110 and 130, allowing for the frame step.
        float x = Obj("Cloud1").transform.localPosition.x;
        Run("wait 9");
        float moved = Obj("Cloud1").transform.localPosition.x - x;
        Assert.InRange(moved, 110, 130);
    }
}
