// The rules and branches the Menu scene jobs rest on, and the checks for the faults mended in them.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Each test sets PlayerPrefs or GameConstants statics before Scenes.BuildMenu() or before opening
/// a screen, and then reads what the screens wrote back.
/// </summary>
public class MenuRuleTests : MenuTest
{
    /// <summary>A clash tournament under way: team i holds fighters 10 i, 10 i + 1, 10 i + 2.</summary>
    static void StoreClash(int matches, bool wonLast)
    {
        // The value 2 is what a first visit leaves behind (see
        // FirstClashVisitPicksAndShowsRivalTeams), so the clash screen reads the teams below
        // instead of picking new rivals.
        PlayerPrefs.SetInt("ClashModeStarted", 2);
        // Teams 1 to 15 are stored here; slot 0 of the round of sixteen is the player's own row,
        // filled from the SelectedPlayer keys.
        for (int i = 1; i < 16; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                // Team 6, for example, gets fighters 60, 61 and 62, so TeamRow(6) reads
                // "w_60,w_61,w_62".
                PlayerPrefs.SetInt("ClashPlayers_" + i + "_" + j, 10 * i + j);
            }
        }
        // This is the count of clash matches already played; the bracket tests cover 0 to 4, and 4
        // means the final is over.
        PlayerPrefs.SetInt("clashMatchNumber", matches);
        // ClashWinner tells the screen whether the last match was won (1) or lost (0).
        PlayerPrefs.SetInt("ClashWinner", wonLast ? 1 : 0);
    }

    static string TeamRow(int team)
    {
        // Builds the row in the form Row() returns, so the two strings can be compared directly.
        return "w_" + 10 * team + ",w_" + (10 * team + 1) + ",w_" + (10 * team + 2);
    }

    static void AssertNextOpponent(int team)
    {
        for (int j = 0; j < 3; j++)
        {
            // All three of the team's fighters must be the selected enemies, in slot order.
            Assert.Equal(10 * team + j, GameConstants.GetSelectedEnemy(j));
        }
    }

    // ---- clash bracket ----

    [Theory]
    [InlineData(0, 1)]
    [InlineData(1, 2)]
    [InlineData(2, 6)] // the next opponent after two wins once was another team
    [InlineData(3, 14)]
    [InlineData(4, 14)]
    public void ClashBracketFillsRoundByRoundAfterWins(int matches, int opponent)
    {
        // Traced through the data rows, the next opponent goes from team 1 (0 wins) to team 2, 6
        // and 14. Team 2 is the row that fills qualifiers[1], team 6 fills semiFinalist[1], and
        // team 14 fills Finalist[1]. After the final, team 14 stays selected.
        StoreClash(matches, true);
        ClashModeMenuListener clash = OpenClash(Scenes.BuildMenu());

        // The last round-of-sixteen row shows team 15 at every match count, so a stored tournament
        // is read back in full.
        Assert.Equal(TeamRow(15), Row(clash.S16[15]));
        // A slot for a round not yet reached reads ",,", because all three sprite names are empty.
        Assert.Equal(matches >= 1 ? TeamRow(2) : ",,", Row(clash.qualifiers[1]));
        // After a win, the player's slot shows the same row that the Winner slot shows under the
        // label "YOU".
        Assert.Equal(matches >= 1 ? "w_1,w_2,w_3" : ",,", Row(clash.qualifiers[0]));
        Assert.Equal(matches >= 2 ? TeamRow(6) : ",,", Row(clash.semiFinalist[1]));
        Assert.Equal(matches >= 3 ? TeamRow(14) : ",,", Row(clash.Finalist[1]));
        Assert.Equal(matches >= 4 ? "w_1,w_2,w_3" : ",,", Row(clash.Winner));
        Assert.Equal(matches >= 4 ? "YOU" : "", clash.WinnerLabel.text);
        // Unity's == makes a destroyed nextBtn compare equal to null, so the button is present
        // only until the fourth match.
        Assert.Equal(matches < 4, clash.nextBtn != null);
        AssertNextOpponent(opponent);
    }

    [Fact]
    public void ClashBracketAfterLosingTheFinalShowsTheAiWinner()
    {
        // This is the same stored tournament, but the final (the fourth match) was lost.
        StoreClash(4, false);
        ClashModeMenuListener clash = OpenClash(Scenes.BuildMenu());

        // When the last match was lost, team 1 fills the rows that the player's line would fill,
        // and team 14 takes the winner slot under the label "AI".
        Assert.Equal(TeamRow(1), Row(clash.qualifiers[0]));
        Assert.Equal(TeamRow(1), Row(clash.Finalist[0]));
        Assert.Equal(TeamRow(14), Row(clash.Winner));
        Assert.Equal("AI", clash.WinnerLabel.text);
        // With the tournament over, the next button is gone in this branch too.
        Assert.True(clash.nextBtn == null);
    }

    // ---- clash progress ----

    [Fact]
    public void ClashKnockedOutAlertConfirmResetsAndOpensMainMenu()
    {
        MenuScene menu = Scenes.BuildMenu();
        ClashModeMenuListener clash = OpenClash(menu);
        // No tournament was stored, so the loss takes the match count from 0 to 1 and sets
        // ClashWinner to 0.
        ClashConstants.looseClashMatch();
        Assert.Equal(1, PlayerPrefs.GetInt("clashMatchNumber"));
        Assert.Equal(0, PlayerPrefs.GetInt("ClashWinner"));

        // After a loss, "next" raises an alert rather than a second versus screen. The alert
        // appears only after the next Tick.
        clash.nextButtonClicked();
        Engine.Tick();
        GameObject alert = Named("AlertDialog(Clone)")[0];
        // The menu opens one versus screen when it is built, so a count of one shows that next
        // opened no new one.
        Assert.Single(Named("VersusMenu(Clone)")); // only the one the menu opened with
        // The knocked-out alert hides its coin widget.
        Assert.False(alert.GetComponent<AlertDialogManager>().coinWidget.activeSelf);

        // Confirming resets the tournament: the match count goes back to 0 and ClashWinner to 1.
        // It also opens the main menu, shows the header and destroys the clash screen.
        alert.GetComponent<AlertDialogManager>().confirmButtonClicked();

        Assert.Equal(0, PlayerPrefs.GetInt("clashMatchNumber"));
        Assert.Equal(1, PlayerPrefs.GetInt("ClashWinner"));
        Assert.Single(Named("Menus/MainMenu(Clone)"));
        Assert.True(menu.headerMenu.activeSelf);
        Assert.True(clash == null);
    }

    /// <summary>
    /// Leaving by the back button wipes the progress only once the final is played; at 3 matches
    /// the count stays 3.
    /// </summary>
    [Theory]
    [InlineData(3, 3)]
    [InlineData(4, 0)]
    public void ClashBackOpensMainMenuAndResetsOnlyAfterTheFinal(int matches, int matchesAfter)
    {
        StoreClash(matches, true);
        MenuScene menu = Scenes.BuildMenu();
        ClashModeMenuListener clash = OpenClash(menu);

        // In both cases the main menu opens, the header comes back and the clash screen is
        // destroyed.
        clash.backBtn();

        Assert.Equal(matchesAfter, PlayerPrefs.GetInt("clashMatchNumber"));
        Assert.Single(Named("Menus/MainMenu(Clone)"));
        Assert.True(menu.headerMenu.activeSelf);
        Assert.True(clash == null);
    }

    // ---- daily challenge ----

    [Theory]
    [InlineData(-23, false, "Time Left: 0:59:")]
    [InlineData(-25, true, "new challenge available")]
    public void DailyChallengeLocksForADayAfterPlay(int hoursSincePlay, bool enabled, string shown)
    {
        // PlayDate is stored with DateTime.ToString. At 23 hours ago, a little under one hour of
        // the 24-hour lock is left, hence "0:59:". At 25 hours ago the lock has run out.
        PlayerPrefs.SetString("PlayDate", DateTime.Now.AddHours(hoursSincePlay).ToString());
        MenuScene menu = Scenes.BuildMenu();
        DailyChallengeScript daily = Object.Instantiate(menu.dailyChallengeScreen).GetComponent<DailyChallengeScript>();
        // This Tick lets Start read PlayDate and set the button and label.
        Engine.Tick();

        // The challenge button's BoxCollider is turned off while the challenge is locked.
        Assert.Equal(enabled, daily.dailyChallengeButton.GetComponent<BoxCollider>().enabled);
        Assert.StartsWith(shown, daily.remainingTime.text);
    }

    [Fact]
    public void DailyVersusBackResetsTheChallenge()
    {
        MenuScene menu = Scenes.BuildMenu();
        DailyChallengeScript daily = Object.Instantiate(menu.dailyChallengeScreen).GetComponent<DailyChallengeScript>();
        Engine.Tick();
        // Playing stores a fresh PlayDate; the back button below must undo that.
        daily.playDailyChallengeButton();

        // Share is the versus screen that playing the challenge opened.
        SelectEnemyPlayerScript.Share.backButtonClicked();
        Assert.Single(Named("MainMenu(Clone)"));
        DailyChallengeScript again = Object.Instantiate(menu.dailyChallengeScreen).GetComponent<DailyChallengeScript>();
        Engine.Tick();

        // A second screen built after backing out finds the challenge open again.
        Assert.Equal("new challenge available", again.remainingTime.text);
        Assert.True(again.dailyChallengeButton.GetComponent<BoxCollider>().enabled);
    }

    // ---- daily cash ----

    [Fact]
    public void CashPopupHiddenOutsideDailyChallenge()
    {
        // Mode keeps the value the statics are reset to, so the cash popup stays inactive in the
        // ring.
        Ring();
        Assert.False(CashScript.instance.gameObject.activeSelf);
    }

    // ---- versus screen ----

    [Fact]
    public void VersusInMapMatchTakesTheLevelsOpponentAndStats()
    {
        // For map level 5, the first enemy is fighter 5 and the enemy stats asserted below are set
        // as soon as the menu is built.
        GameConstants.mode = GameConstants.GameMode.MAP_MATCH;
        GameConstants.MapLevelNo = 5;
        MenuScene menu = Scenes.BuildMenu();
        SelectEnemyPlayerScript versus = menu.versusScreen.GetComponent<SelectEnemyPlayerScript>();

        Assert.Equal(5, GameConstants.GetSelectedEnemy(0));
        Assert.Equal(3, Opponents(menu.versusScreen).Count);
        Assert.Equal(40, GameConstants.ENEMY_DEFENCE_VALUE);
        Assert.Equal(25, GameConstants.ENEMY_QUICKNESS_VALUE);
        // The strength value is shown as text, while defence and quickness are read back from
        // GameConstants.
        Assert.Equal("36", versus.strengthVal.text);
        Assert.Equal("Level", versus.RankText.text);
        // The level number label carries a leading space.
        Assert.Equal(" 5", versus.RankLabel.text);
        Assert.Equal("flag_5", versus.team2Flag.spriteName);
        // The buttons for changing players are hidden in a map match.
        Assert.False(versus.PlayerChangeButtons.activeSelf);

        versus.backButtonClicked();
        // In a map match, the back button loads the Map level instead of opening a menu.
        Assert.Equal("Map", Engine.loadedLevel);
    }

    [Fact]
    public void VersusInClashModeShowsTheClashOpponentsAndBackReturnsToClash()
    {
        // With no matches played, the next opponent is team 1, whose fighters are 10, 11 and 12.
        StoreClash(0, true);
        MenuScene menu = Scenes.BuildMenu();
        OpenClash(menu).nextButtonClicked();
        GameObject screen = SelectEnemyPlayerScript.Share.gameObject;

        List<string> opponents = Opponents(screen);
        for (int j = 0; j < 3; j++)
        {
            // The opponent prefabs are named by fighter number, in slot order.
            Assert.Equal("Prefabs/Opponent/Opponent_" + (10 + j) + "(Clone)", opponents[j]);
        }

        screen.GetComponent<SelectEnemyPlayerScript>().backButtonClicked();
        // Backing out of a clash versus screen reopens the clash screen and destroys the versus
        // screen.
        Assert.Single(Named("ClashModeMenu(Clone)"));
        Assert.True(screen == null);
    }

    [Theory]
    [InlineData(GameConstants.GameMode.MAP_MATCH, 5)]
    [InlineData(GameConstants.GameMode.CLASHMODE, 10)]
    public void VersusStartHandsTheShownOpponentsToTheMatch(GameConstants.GameMode mode, int opponent)
    {
        // The stored clash is ignored in the map match row, where level 5 still picks fighter 5.
        StoreClash(0, true);
        GameConstants.mode = mode;
        GameConstants.MapLevelNo = 5;
        MenuScene menu = Scenes.BuildMenu();
        // Only the clash row goes through the clash screen, whose next button sets the enemies and
        // opens the versus screen.
        if (mode == GameConstants.GameMode.CLASHMODE)
        {
            OpenClash(menu).nextButtonClicked();
        }
        Assert.Equal(opponent, GameConstants.GetSelectedEnemy(0));

        SelectEnemyPlayerScript.Share.startMatchButtonClicked();

        // Starting a match copies enemy slot 0 into team2 and slot 1 into secTeam2.
        Assert.Equal(opponent, ControllerScript.team2);
        Assert.Equal(GameConstants.GetSelectedEnemy(1), ControllerScript.secTeam2);
    }

    [Fact]
    public void VersusBackInContinueModeOpensMainMenu()
    {
        // With no mode set, the back button opens the main menu instead of the Map or the clash
        // screen.
        MenuScene menu = Scenes.BuildMenu();
        menu.versusScreen.GetComponent<SelectEnemyPlayerScript>().backButtonClicked();

        Assert.Single(Named("MainMenu(Clone)"));
        Assert.True(menu.versusScreen == null);
        // This branch leaves the daily challenge flag unset.
        Assert.False(SelectEnemyPlayerScript.resetDailyChallenge);
    }

    [Theory]
    [InlineData(80, true)]
    [InlineData(20, false)]
    public void BuyOpponentPaysOrShowsTheShortfall(int coins, bool enough)
    {
        // Opponent 7 is the one bought below; its price of 50 is set by the message sent next.
        ControllerScript.team2 = 7;
        PlayerPrefs.SetInt("Coins", coins);
        MenuScene menu = Scenes.BuildMenu();
        // updateEnemyPrice has no caller in the scripts; the screen's animation event would fire it:
        // opponent 7 costs itemsPriceMenu.unlockEnemyPrice[7] = 50.
        menu.versusScreen.SendMessage("updateEnemyPrice");

        menu.versusScreen.GetComponent<SelectEnemyPlayerScript>().buyButtonClicked();
        // The Tick lets an insufficient-amount dialog, if one was made, appear in the scene.
        Engine.Tick();

        List<GameObject> dialogs = Named("InsufficientAmountDialog(Clone)");
        if (enough)
        {
            // With 80 coins, the purchase leaves 30, updates the header label and marks Opponent_7
            // as bought.
            Assert.Equal(coins - 50, PlayerPrefs.GetInt("Coins"));
            Assert.Equal("" + (coins - 50), menu.header.coinsLabel.text);
            Assert.Equal(1, PlayerPrefs.GetInt("Opponent_7"));
            Assert.Empty(dialogs);
        }
        else
        {
            Assert.Equal(coins, PlayerPrefs.GetInt("Coins"));
            Assert.Equal(0, PlayerPrefs.GetInt("Opponent_7"));
            // With 20 coins, nothing is spent and the shortfall of 30 is stored and shown in the
            // dialog.
            Assert.Equal(50 - coins, GameConstants.neededCoins);
            Assert.Equal("" + (50 - coins), dialogs[0].GetComponent<InsufficientAmountDialogListener>().neededCoinsLabel.text);
        }
    }

    // ---- player stats ----

    [Theory]
    [InlineData(0, 0, "0%", 0f)]
    [InlineData(4, 3, "75%", 0.75f)]
    public void WinRateShowsWonOfPlayed(int played, int won, string shown, float bar)
    {
        // Zero matches played must give "0%" and an empty bar, not a division by zero. Four played
        // with three won gives 75% and a bar of 0.75.
        PlayerPrefs.SetInt("MatchesPlayed", played);
        PlayerPrefs.SetInt("MatchesWon", won);
        SetupMyPlayerValues stats = Object.Instantiate(Scenes.BuildMenu().statsScreen).GetComponent<SetupMyPlayerValues>();
        Engine.Tick();

        Assert.Equal(shown, stats.percentageSliderLabel.text);
        // The bar value is compared to four decimal places.
        Assert.Equal(bar, stats.progressSlider.value, 4);
    }

    [Fact]
    public void EditPlayerOpensPlayerSelection()
    {
        // The stats screen is opened from the CUSTOM_PLAYER substate, and editing switches it to
        // VERSUS.
        MenuManager.subState = MenuManager.SubMenuState.CUSTOM_PLAYER;
        SetupMyPlayerValues stats = Object.Instantiate(Scenes.BuildMenu().statsScreen).GetComponent<SetupMyPlayerValues>();
        Engine.Tick();

        // Editing opens player selection and destroys the stats screen.
        stats.editPlayerButton();

        Assert.Single(Named("PlayerSelectionMenu(Clone)"));
        Assert.Equal(MenuManager.SubMenuState.VERSUS, MenuManager.subState);
        Assert.True(stats == null);
    }

    // ---- clash save, versus picks ----

    [Fact]
    public void TournamentSaveIsReadBackAsSaved()
    {
        // The value read back after this save and load is 1.
        ClashConstants.clashSavetournamentStaticVariablesValue();
        ClashConstants.clashLoadtournamentStaticVariablesValue();

        Assert.Equal(1, ClashConstants.clashTournamentSave);
    }

    [Fact]
    public void VersusNeverPicksThePlayersThirdFighter()
    {
        // The player's fighters are 4, 5 and 6.
        for (int i = 0; i < 3; i++)
        {
            PlayerPrefs.SetInt("SelectedPlayer_" + i, 4 + i);
        }
        // The level's own pick, 24 % 18 = 6, is the player's third fighter.
        GameConstants.MapLevelNo = 24;
        // Building the menu picks the versus enemies from level 24.
        Scenes.BuildMenu();

        for (int i = 0; i < 3; i++)
        {
            // No enemy slot may hold any of the player's three fighters, even though the level's
            // own pick is one of them.
            Assert.DoesNotContain(GameConstants.GetSelectedEnemy(i), new int[] { 4, 5, 6 });
        }
    }
}
