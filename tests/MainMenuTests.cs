/*
 * Checks the main menu through the same text commands: the coin count, the body and tool browsers
 * with their prices and stats, buying, saved progress, the debug keys, sounds and ad rewards. Each
 * test starts on an empty save, so coins begin at 0 and only the first body and tool are owned.
 * Where a purchase needs coins, the test presses Insert first. The stub ad manager reports each ad
 * closed unless a test sets CloseState, and that choice selects the smaller or the larger rewards.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MainMenuTests : GameTest
{
    [Fact]
    public void Start_ShowsTheMainMenuWithCoinsAndMainMusic()
    {
        // Game.Show lists the screen without running a command, here the menu right after boot.
        string screen = Game.Show();
        Assert.Equal("main", SceneManager.GetActiveScene().name);
        Assert.Contains("text coinText: 0", screen);
        Assert.Contains("sounds: mainMusic", screen);
    }

    [Fact]
    public void FreeCoins_AddFiftyWhenTheAdIsOnlyClosed()
    {
        // The stub ad reports CLOSED, which is expected to pay 50 coins, shown on the text and
        // saved.
        Assert.Contains("text coinText: 50", Run("click freeCoinBtn"));
        Assert.Equal(50, Coins);
    }

    [Fact]
    public void BrowseBodies_ShowsTheBodyOnThePanelAndTheMenuRobot()
    {
        string screen = Run("click bodyNextBtn");
        // Browsing to body 2 shows its price of 100 and health of 150. The buy button offers to
        // buy, since body 2 is not owned, and the menu robot takes the body's sprite.
        Assert.Contains("text bodyPriceText: 100", screen);
        Assert.Contains("text healthText: 血量:150", screen);
        Assert.Contains("image bodyImg: body2", screen);
        Assert.Contains("text bodyBuyText: 购买", screen);
        Assert.Contains("sprite mainBody: body2", screen);
    }

    [Fact]
    public void BrowseTools_ShowsTheToolAndSwapsTheMenuRobotsTool()
    {
        string screen = Run("click toolNextBtn");
        Assert.Contains("text toolPriceText: 150", screen);
        Assert.Contains("text attackText: 攻击力:10", screen);
        Assert.Contains("image toolImg: tool2", screen);
        // Tool 2 replaces the first tool on the menu robot: wq1 is gone and wq2 hangs from
        // MainPlayer's rigidbody.
        Assert.Null(GameObject.Find("wq1(Clone)"));
        Assert.Same(Get<Rigidbody>("MainPlayer"), Get<HingeJoint>("wq2(Clone)").connectedBody);
    }

    [Fact]
    public void Browsing_StopsAtTheFirstAndTheLastItem()
    {
        foreach (var kind in new[] { "body", "tool" })
        {
            // Pre on the first item stays on item 1, and a fourth Next after three still shows
            // item 3, so browsing neither wraps nor runs past either end.
            Assert.Contains($"image {kind}Img: {kind}1", Run($"click {kind}PreBtn"));
            for (int i = 0; i < 3; i++) Run($"click {kind}NextBtn");
            Assert.Contains($"image {kind}Img: {kind}3", Run($"click {kind}NextBtn"));
        }
    }

    [Theory]
    [InlineData("body", 900)]
    [InlineData("tool", 850)]
    public void Buy_WithEnoughCoins_PaysOwnsUsesAndShowsSuccess(string kind, int coinsLeft)
    {
        // Insert gives 1000 coins, so body 2 at 100 leaves 900 and tool 2 at 150 leaves 850. A
        // purchase stores 1 under the item's key and makes that item the one in use.
        Run("key Insert");
        Run($"click {kind}NextBtn");
        string screen = Run($"click {kind}BuyBtn");
        Assert.Contains("text coinText: " + coinsLeft, screen);
        Assert.Contains($"text {kind}BuyText: 使用中", screen);
        Assert.Contains("BuySuccessPanel", screen);
        Assert.Equal(coinsLeft, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt(kind + "2"));
        Assert.Equal(2, PlayerPrefs.GetInt(kind + "Use"));
    }

    [Fact]
    public void Buy_WithTooFewCoins_ShowsNoMoneyAndChangesNothing()
    {
        foreach (var kind in new[] { "body", "tool" })
        {
            Run($"click {kind}NextBtn");
            // With 0 coins the no-money panel opens over the others, nothing is bought or
            // switched, and its close button takes the panel away.
            Assert.Contains("panels: MainPanel, ChoicePanel, BodyChoicePanel, ToolChoicePanel, NoMoneyPanel", Run($"click {kind}BuyBtn"));
            Assert.Equal(0, PlayerPrefs.GetInt(kind + "2"));
            // The default of 1 lets the check pass whether the use key is unset or still 1.
            Assert.Equal(1, PlayerPrefs.GetInt(kind + "Use", 1));
            Assert.DoesNotContain("NoMoneyPanel", Run("click noMoneyCloseBtn"));
        }
        Assert.Equal(0, Coins);
    }

    [Fact]
    public void Buy_OnAnOwnedItem_SwitchesToItForFree()
    {
        foreach (var kind in new[] { "body", "tool" })
        {
            PlayerPrefs.SetInt(kind + "2", 1);
            // The newline marks 使用 as the whole text, not the start of 使用中.
            Assert.Contains($"text {kind}BuyText: 使用\n", Run($"click {kind}NextBtn"));
            Assert.Contains($"text {kind}BuyText: 使用中", Run($"click {kind}BuyBtn"));
            Assert.Equal(2, PlayerPrefs.GetInt(kind + "Use"));
        }
        Assert.Equal(0, Coins);
    }

    [Fact]
    public void SavedProgress_SurvivesARestart_AndTheFirstBodyAndToolAreOwned()
    {
        // A fresh save already owns body 1 and tool 1 and uses them.
        Assert.Equal(1, CustomPlayerPref.Instance.GetSpecialBodyNum(1));
        Assert.Equal(1, CustomPlayerPref.Instance.GetSpecialToolNum(1));
        Assert.Equal(1, CustomPlayerPref.Instance.GetCurUseBodyId());
        Assert.Equal(1, CustomPlayerPref.Instance.GetCurUseToolId());
        Run("key Insert");
        Run("click bodyNextBtn");
        Run("click bodyBuyBtn");
        CustomPlayerPref.Instance.SetLevel(3);

        // Booting again on the same save file stands for a restart, so the coins, the chosen body
        // and the level must come back.
        Game.Boot();
        string screen = Game.Show();
        Assert.Contains("text coinText: 900", screen);
        Assert.Contains("image bodyImg: body2", screen);
        Assert.Contains("text bodyBuyText: 使用中", screen);
        Assert.Contains("关卡 3", Run("click startGameBtn"));
    }

    [Fact]
    public void DebugKeys_InsertAddsAThousandCoins_DeleteWipesTheSave()
    {
        Run("key Insert");
        Assert.Equal(1000, Coins);
        Run("key Delete");
        Assert.Equal(0, Coins);
        Assert.Equal(0, PlayerPrefs.GetInt("body1"));
    }

    [Fact]
    public void Sound_MusicFollowsTheScene_ClicksPlayEffectsThatGo_SoundResourcesLoadsByName()
    {
        Assert.Contains("Button1", Run("click freeCoinBtn"));
        // The click sound is played by one AudioPlay under SourceManager, which is gone half a
        // second later.
        Assert.Single(Get<Transform>("SourceManager").GetComponentsInChildren<AudioPlay>());
        Run("wait 0.5");
        Assert.Empty(Get<Transform>("SourceManager").GetComponentsInChildren<AudioPlay>());
        Assert.Contains("gameMusic", Run("click startGameBtn"));
        Assert.Contains("sounds: Button1, Button3", Run("click pauseBtn"));
        Assert.Contains("mainMusic", Run("click mainBtn"));
        Assert.Contains("sounds: Button3", Run("sound Button3"));
        // An unknown sound name is expected to log an error instead of playing.
        Assert.Contains("log: error: 1", Run("sound NoSuchSound"));
    }

    [Fact]
    public void AdsReportedCompleted_PayTheLargerRewards()
    {
        // With ads reported completed, the rewards rise: 200 for free coins, 20 on resume (200 to
        // 220) and 100 on restart (220 to 320). When an ad is only closed, the same actions pay
        // 50, 10 and 25.
        OneWayAdManager.Instance.CloseState = "COMPLETED";
        Run("click freeCoinBtn");
        Assert.Equal(200, Coins);
        Run("click startGameBtn");
        Run("click pauseBtn");
        Run("click resumeBtn");
        Assert.Equal(220, Coins);
        Get<playerControl>("Player").HPdown(1000);
        Run("wait 1");
        Run("click reStartBtn");
        Assert.Equal(320, Coins);
    }
}
