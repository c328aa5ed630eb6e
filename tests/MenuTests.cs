// One short test for each job of the Menu scene, run in the scene built by Scenes.BuildMenu().
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Looks up and opens the menu screens as the scripts and the UI do.</summary>
public abstract class MenuTest : EngineTest
{
    /// <summary>Opens the clash screen as the main menu does; Start runs in the next frame.</summary>
    protected static ClashModeMenuListener OpenClash(MenuScene menu)
    {
        // Callers read the bracket and PlayerPrefs only after this Tick, since Start writes them,
        // for example ClashModeStarted = 2 on a first visit.
        ClashModeMenuListener clash = Object.Instantiate(menu.container.clashModeMenu).GetComponent<ClashModeMenuListener>();
        Engine.Tick();
        return clash;
    }

    /// <summary>The three fighter sprites of a bracket row, e.g. "w_1,w_2,w_3".</summary>
    protected static string Row(GameObject team)
    {
        // The first three children of a row are taken as its fighter sprites, in child order.
        string[] names = new string[3];
        for (int j = 0; j < 3; j++)
        {
            names[j] = team.transform.GetChild(j).gameObject.GetComponent<UISprite>().spriteName;
        }
        // Empty sprite names join to ",,", which the bracket tests use for rounds not yet reached.
        return string.Join(",", names);
    }

    /// <summary>The opponents the versus screen put on its stage.</summary>
    protected static List<string> Opponents(GameObject versus)
    {
        // Only the direct children of the versus screen are scanned, in sibling order, so the list
        // order is the order the screen added the boxers.
        List<string> found = new List<string>();
        for (int i = 0; i < versus.transform.childCount; i++)
        {
            Transform box = versus.transform.GetChild(i);
            if (box.gameObject.name == "ParentBoxer(Clone)")
            {
                // Each boxer holder's first child is the opponent clone, named after its prefab
                // path.
                found.Add(box.GetChild(0).gameObject.name);
            }
        }
        return found;
    }

    /// <summary>
    /// NewTeams(3) gives "team0", "team1" and "team2". The lists differ in length, so each load can
    /// be matched to its own save.
    /// </summary>
    protected static ArrayList NewTeams(int count)
    {
        ArrayList teams = new ArrayList();
        for (int i = 0; i < count; i++)
        {
            teams.Add("team" + i);
        }
        return teams;
    }
}

/// <summary>
/// Each test builds the menu, drives one screen through its public handlers and checks PlayerPrefs,
/// statics and the scene's objects afterwards.
/// </summary>
public class MenuTests : MenuTest
{
    [Fact]
    public void FirstClashVisitPicksAndShowsRivalTeams()
    {
        // The player's fighters are 7, 8 and 9, which no rival may use.
        for (int i = 0; i < 3; i++)
        {
            PlayerPrefs.SetInt("SelectedPlayer_" + i, 7 + i);
        }
        ClashModeMenuListener clash = OpenClash(Scenes.BuildMenu());

        // The first visit marks the tournament as started and switches the game to clash mode.
        Assert.Equal(2, PlayerPrefs.GetInt("ClashModeStarted"));
        Assert.Equal(GameConstants.GameMode.CLASHMODE, GameConstants.mode);
        Assert.Equal("w_7,w_8,w_9", Row(clash.S16[0]));
        for (int i = 1; i < 16; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                int p = PlayerPrefs.GetInt("ClashPlayers_" + i + "_" + j);
                // Every rival fighter lies in the range 1 to 18, is never one of the player's, and
                // is both stored and shown.
                Assert.InRange(p, 1, 18);
                Assert.DoesNotContain(p, new int[] { 7, 8, 9 });
                Assert.Equal("w_" + p, clash.S16[i].transform.GetChild(j).gameObject.GetComponent<UISprite>().spriteName);
            }
        }
        for (int j = 0; j < 3; j++)
        {
            // The first opponent after a first visit is team 1.
            Assert.Equal(PlayerPrefs.GetInt("ClashPlayers_1_" + j), GameConstants.GetSelectedEnemy(j));
        }
    }

    [Fact]
    public void ClashWinAdvancesAndNextOpensVersusMenu()
    {
        MenuScene menu = Scenes.BuildMenu();
        ClashModeMenuListener clash = OpenClash(menu);
        // The clash screen hides the header while it is open; leaving it shows the header again.
        Assert.False(menu.headerMenu.activeSelf);

        // Winning raises the match count to 1 and sets ClashWinner, so next goes on to a versus
        // screen rather than an alert.
        clash.WinMatch();
        clash.nextButtonClicked();

        Assert.Equal(1, PlayerPrefs.GetInt("clashMatchNumber"));
        Assert.Equal(1, PlayerPrefs.GetInt("ClashWinner"));
        // Two versus screens: one from building the menu and one opened by next.
        Assert.Equal(2, Named("VersusMenu(Clone)").Count); // the clash screen opened the versus screen
        Assert.True(menu.headerMenu.activeSelf);
        Assert.True(clash == null);
    }

    [Fact]
    public void ClashTeamListsRoundTripThroughTheirFiles()
    {
        // Each list is saved with a different length, so a load that fills the wrong list changes
        // a count below.
        ClashGameStorage.clashSave(NewTeams(1));
        ClashGameStorage.clashS16Save(NewTeams(2));
        ClashGameStorage.clashS8Save(NewTeams(3));
        ClashGameStorage.clashS4Save(NewTeams(4));
        ClashGameStorage.clashFinalSave(NewTeams(5));
        foreach (string file in new string[] { "clashTeamInfo.dat", "clashSuper16TeamInfo.dat", "clashSuper8TeamInfo.dat", "clashSFTeamInfo.dat", "clashfinalTeamInfo.dat" })
        {
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, file)), file);
        }
        // The lists are emptied so that the counts can come only from the files.
        ClashConstants.clashPlayingTeams = new ArrayList();
        ClashConstants.clashQuarterFinalTeams = new ArrayList();
        ClashConstants.clashKOTeams = new ArrayList();
        ClashConstants.clashSFTeams = new ArrayList();
        ClashConstants.clashFinalTeams = new ArrayList();

        ClashGameStorage.clashLoad();
        ClashGameStorage.clashS16Load();
        ClashGameStorage.clashS8Load();
        ClashGameStorage.clashSFLoad();
        ClashGameStorage.clashFinalLoad();

        Assert.Single(ClashConstants.clashPlayingTeams);
        Assert.Equal(2, ClashConstants.clashQuarterFinalTeams.Count); // the load once filled another list
        Assert.Equal(3, ClashConstants.clashKOTeams.Count);
        Assert.Equal(4, ClashConstants.clashSFTeams.Count);
        Assert.Equal(5, ClashConstants.clashFinalTeams.Count);
        // The last loaded entry of the final list checks order as well as count.
        Assert.Equal("team4", ClashConstants.clashFinalTeams[4]);
    }

    [Fact]
    public void PlayDailyChallengeStoresDateAndOpensVersusMenu()
    {
        MenuScene menu = Scenes.BuildMenu();
        DailyChallengeScript daily = Object.Instantiate(menu.dailyChallengeScreen).GetComponent<DailyChallengeScript>();
        Engine.Tick();

        daily.playDailyChallengeButton();

        Assert.Equal(GameConstants.GameMode.DAILY_CHALLENGE, GameConstants.mode);
        // Both daily opponents fall in the range 1 to 9.
        Assert.InRange(ControllerScript.team2, 1, 9);
        Assert.InRange(ControllerScript.secTeam2, 1, 9);
        TimeSpan sincePlay = DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("PlayDate"));
        // PlayDate has to be written at the moment of play, within five seconds of now.
        Assert.InRange(sincePlay.TotalSeconds, 0, 5);
        Assert.Equal(2, Named("VersusMenu(Clone)").Count);
        // The versus screen opened by the daily challenge shows team2 as its rank.
        Assert.Equal("" + ControllerScript.team2, SelectEnemyPlayerScript.Share.RankLabel.text);
        Assert.True(daily == null);
    }

    [Fact]
    public void DailyCashPopupCountsAndSlidesInAndOut()
    {
        // The cash popup is active in the ring only in daily challenge mode.
        GameConstants.mode = GameConstants.GameMode.DAILY_CHALLENGE;
        Ring();
        CashScript cash = CashScript.instance;
        Assert.True(cash.gameObject.activeSelf);
        // The background is moved off to y = -200 so the slide can be measured.
        cash.cashBg.transform.localPosition = new Vector3(0, -200, 0);

        cash.enableNow();
        // After 0.6 s the popup shows a value of 1 and has slid to y = 0.
        Engine.Run(0.6f);
        Assert.Equal("1", cash.valueLabel.text);
        Assert.Equal(0, cash.cashBg.transform.localPosition.y, 2);

        // About 4.1 s in all after enableNow, it has slid back to -200.
        Engine.Run(3.5f);
        Assert.Equal(-200, cash.cashBg.transform.localPosition.y, 2);
    }

    [Fact]
    public void VersusScreenShowsOpponentsAndStartsTheMatch()
    {
        // The opponents, name and flag are preset so the labels can be traced: team2 7 gives
        // "Player_7", "flag_7" and rank "7".
        ControllerScript.team2 = 7;
        ControllerScript.secTeam2 = 9;
        PlayerPrefs.SetString("PlayerName", "Max");
        PlayerPrefs.SetInt("mySelectedTeam", 25);
        MenuScene menu = Scenes.BuildMenu();
        SelectEnemyPlayerScript versus = menu.versusScreen.GetComponent<SelectEnemyPlayerScript>();

        List<string> opponents = Opponents(menu.versusScreen);
        Assert.Equal(3, opponents.Count);
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal("Prefabs/Opponent/Opponent_" + GameConstants.GetSelectedEnemy(i) + "(Clone)", opponents[i]);
        }
        Assert.Equal("Max", versus.team1Name.text);
        Assert.Equal("flag_25", versus.team1Flag.spriteName); // it once showed another flag
        Assert.Equal("Player_7", versus.team2Name.text);
        Assert.Equal("flag_7", versus.team2Flag.spriteName);
        Assert.Equal("7", versus.RankLabel.text);

        versus.startMatchButtonClicked();

        // Starting loads GamePlay, the level registered in the EngineTest constructor, and keeps
        // both opponents. That level holds an object tagged MyPlayer.
        Assert.Equal("GamePlay", Engine.loadedLevel);
        Assert.Equal(7, ControllerScript.team2);
        Assert.Equal(9, ControllerScript.secTeam2);
        Assert.NotNull(GameObject.FindGameObjectWithTag("MyPlayer"));
    }

    [Fact]
    public void PlayerStatsShowGymValuesRefreshAndOpenLineUp()
    {
        // Stamina 45 and strength 60 become slider values of 0.45 and 0.6, one hundredth of the
        // stored value. Defence is also shown as text.
        PlayerPrefs.SetInt("PLAYER_STAMINA_VALUE", 45);
        PlayerPrefs.SetInt("PLAYER_DEFENCE_VALUE", 30);
        PlayerPrefs.SetInt("PLAYER_STRENGTH_VALUE", 60);
        MenuScene menu = Scenes.BuildMenu();
        SetupMyPlayerValues stats = Object.Instantiate(menu.statsScreen).GetComponent<SetupMyPlayerValues>();
        Engine.Tick();
        Assert.Equal(0.45f, stats.PlayerStamina.value, 4);
        Assert.Equal("30", stats.PlayerDefenceVal.text);
        Assert.Equal(0.6f, stats.PlayerStrength.value, 4);

        // Changing the PlayerPrefs value alone does not refresh the screen; LoadGymValues reads
        // the values again.
        PlayerPrefs.SetInt("PLAYER_DEFENCE_VALUE", 50);
        stats.LoadGymValues();
        Assert.Equal("50", stats.PlayerDefenceVal.text);
        Assert.Equal(0.5f, stats.PlayerDefence.value, 4);

        // The gym button opens the line-up menu and destroys the stats screen.
        stats.playerGymButton();
        Assert.Single(Named("PlayerLineUpMenu(Clone)"));
        Assert.True(stats == null);
    }

    [Fact]
    public void WatchedVideoUnlocksTheNextMapLevel()
    {
        // Levels 1 and 2 have stars, so the current level is 3 and level 4 stays locked.
        PlayerPrefs.SetInt("LevelStars_1", 3);
        PlayerPrefs.SetInt("LevelStars_2", 2);
        MenuScene menu = Scenes.BuildMenu();
        WatchVideo button = Object.Instantiate(menu.watchVideoButton).GetComponent<WatchVideo>();
        Engine.Tick();
        Assert.Equal(3, WatchVideo.currentLevelNumber);
        Assert.True(WatchVideo.IsLevelLocked(4));

        // The click gives level 3 three stars, which unlocks level 4 and hides the button.
        button.OnMouseDown();

        Assert.Equal(3, PlayerPrefs.GetInt("LevelStars_3"));
        Assert.False(WatchVideo.IsLevelLocked(4));
        Assert.False(button.gameObject.activeSelf);
    }

    [Fact]
    public void UniformScreenStartsTheSpeedSliderAtZero()
    {
        MenuScene menu = Scenes.BuildMenu();
        // Both the prefab's slider and the static are set away from zero, so each reset by Start
        // shows.
        menu.uniformScreen.GetComponent<UniformColorChange>().speedSet.value = 0.5f;
        UniformColorChange.speedVal = 0.7f;
        UniformColorChange uniform = Object.Instantiate(menu.uniformScreen).GetComponent<UniformColorChange>();
        Engine.Tick();

        Assert.Equal(0f, uniform.speedSet.value);
        Assert.Equal(0f, UniformColorChange.speedVal);
    }
}
