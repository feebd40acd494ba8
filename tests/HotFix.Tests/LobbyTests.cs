/*
 * Tests the lobby, reached online through LogIn or offline with the network off; both paths then
 * switch to scene 3 and wait two seconds. The checks cover the opening numbers and badges,
 * first-time save setup, a broken save, the window each button opens, and a task jump. They also
 * cover badge sums in RedManager and the boss and brawl fights with the skills they carry,
 * including one resumed from a saved run file. Helpers read shown texts by name, find windows
 * under MenuParent and match badges to their buttons.
 */
using System.Linq;
using HotFix;
using UnityEngine.UI;
using Xunit;

public class LobbyTests : World
{
    private static GameData Data { get { return Singleton<GameData>.Instance; } }

    /// <summary>
    /// xUnit runs this before every test; clearing the last shop refresh lets the lobby set it
    /// again, which the first theory checks against today's date.
    /// </summary>
    public LobbyTests()
    {
        MyTools.dtLastShopRefresh = default;
    }

    private static string Shown(string strName) { return Host.FindActive<Text>(strName).Single().text; }

    /// <summary>
    /// Only the Text whose parent is MessageBox counts, and Single requires exactly one.
    /// </summary>
    private static string Message() { return Host.FindActive<Text>("Text").Single(t => t.transform.parent.name == "MessageBox").text; }

    private static bool WindowShown(string strWindow)
    {
        // Looks only at direct children of MenuParent and checks each child's own active flag, not
        // its parents'.
        return Host.UIRoot.Find("MenuParent").Cast<UnityEngine.Transform>().Any(t => t.name == strWindow && t.gameObject.activeSelf);
    }

    /// <summary>The number on the badge under that lobby button (null: no badge).</summary>
    private static string Badge(string strButton)
    {
        // Matches an Item_Num text whose grandparent is the button; the result is null when none
        // is active, and SingleOrDefault throws if two are.
        return Host.FindActive<Text>("Item_Num").Where(t => t.transform.parent.parent.name == strButton).SingleOrDefault()?.text;
    }

    private static void ToLobby(bool bOnline = true)
    {
        if (bOnline)
            LogIn();
        else
        {
            // Offline path: the network flag is cleared before booting, and the enter button is
            // clicked instead of logging in.
            PublicConst.bUseNet = false;
            Boot(0.3f);
            Host.Command("click Text_EnterBtn");
        }
        Host.Command("scene 3");
        Host.Wait(2f);
    }

    private static int[] FightSkills()
    {
        // Empty skill slots become 0, so the four slots compare as plain numbers.
        return Singleton<GameRunTimeData>.Instance.SelectPlayerSkill.Select(s => s == null ? 0 : s.m_nSN).ToArray();
    }

    private static void AssertFightStarted(string strScene)
    {
        // The command history must hold a change to this fight scene marked as a fight, that scene
        // must be active and the main game logic must be running.
        Assert.Contains(Singleton<CommandManager>.Instance.ltHistory, c => c is Cmd_ChangeToFightScene f && f.bFightScene && f.strSceneName == strScene);
        Assert.Equal(strScene, UnityEngine.SceneManagement.SceneManager.activeScene);
        Assert.NotNull(Current<HotFixMainGameSceneLogic>());
    }

    [Theory]
    [InlineData(true, "1000", "100")]
    [InlineData(false, "5000", "200")]
    public void TheLobbyOpensWithThePlayersNumbersAndBadges(bool bOnline, string strGold, string strDiamond)
    {
        ToLobby(bOnline);
        Assert.NotNull(Current<HotFixLobbySceneLogic>());
        Assert.Equal(T_CopeSceneType.CopeSceneType_Lobby, PublicConst.m_eCurSceneType);
        // Two scene changes in all: the one at boot and the one into the lobby.
        Assert.Equal(2, Singleton<CommandManager>.Instance.ltHistory.Count(c => c is Cmd_ChangeScene));
        Assert.Empty(Host.FindActive<Slider>("Slider"));
        Assert.Equal("Hero_1", Host.FindActive<Image>("hero_Image_touxiang").Single().sprite.name);
        // 30 of 100 experience gives 0.3 on the bar, compared to three decimals.
        Assert.Equal(0.3f, Host.FindActive<Slider>("hero_Slider_jingyantiao").Single().value, 3);
        Assert.Equal("30/100", Shown("jingyantiao_num"));
        Assert.Equal(strGold, Shown("jinbi_Text_num"));
        Assert.Equal(strDiamond, Shown("zuanshi_Text_num"));
        Assert.Equal("1", Shown("hero_Text_lv"));
        // The hero and skill badges show the counts GameData reports, and the task button has no
        // badge.
        Assert.Equal(Data.GetCanUpHeroNum().ToString(), Badge("hero_Button"));
        Assert.Equal(Data.GetCanUpSkillNum().ToString(), Badge("skill_Button"));
        Assert.Null(Badge("lanhuo_Button"));
        // First-time save setup and the new day's tasks.
        Assert.True(Data.m_aSaveData.bMainTaskInit);
        Assert.Single(Data.m_aSaveData.ltMainTask);
        Assert.Equal(4, Data.m_aSaveData.ltTodayTask.Count);
        Assert.Equal(3, Data.m_aSaveData.ltTempleSaveData.Count);
        // The shop refresh stamp is expected to carry today's date in UTC+8.
        Assert.Equal(System.DateTime.UtcNow.AddHours(8).Date, MyTools.dtLastShopRefresh.Date);
    }

    [Fact]
    public void ABrokenSaveIsToldAndLoadingShowsUntilTheLobbyIsUp()
    {
        LogIn();
        // A broken save is flagged before entering the lobby.
        PublicConst.bSaveBed = true;
        Host.Command("scene 3");
        // After half a second the lobby buttons exist and the message is up, yet the loading
        // slider still shows; the flag has already been cleared.
        Host.Wait(0.5f);
        Assert.Single(Host.FindActive<Slider>("Slider"));
        Assert.Single(Host.FindActive<Button>("hero_Button"));
        Assert.Equal("您的存档已坏，已删档重建", Message());
        Assert.False(PublicConst.bSaveBed);
        // By 1.7 seconds in, loading has closed.
        Host.Wait(1.2f);
        Assert.Empty(Host.FindActive<Slider>("Slider"));
    }

    [Fact]
    public void EachLobbyButtonOpensItsWindow()
    {
        ToLobby();
        var map = new (string, string)[]
        {
            ("hero_ButtonWorld", "UI_HotFix_World"), ("chuangguan_Button", "UI_HotFix_ChuangGuan"),
            ("piaoliuping_Button", "UI_HotFix_DriftingBottle"), ("kaibao_Button", "BaoXiangUI"),
            ("lanhuo_Button", "UI_HotFix_Task"), ("tiaozhan_Button", "ChallengeUI"), ("hero_Button", "UI_HotFix_Hero"),
            ("skill_Button", "UI_HotFix_Skill"), ("shendian_Button", "UI_HotFix_Temple"), ("bag_Button", "UI_HotFix_Bag"),
        };
        // No window is closed between clicks; each check only looks for its own window by name
        // under MenuParent.
        foreach (var (strButton, strWindow) in map)
        {
            Assert.Null(Host.Command("click " + strButton));
            Assert.True(WindowShown(strWindow), strButton + " -> " + strWindow);
        }
    }

    [Fact]
    public void TheTaskJumpForOpeningChestsOpensTheChest()
    {
        ToLobby();
        Host.Command("click lanhuo_Button");
        // The jump closes the task window, shows a message asking about the chest and opens the
        // chest window.
        Host.Command("click Item_ButtonTiaoZhuan");
        Assert.Empty(Host.FindActive<Button>("Task_ButtonBack"));
        Assert.Equal("真要试试开包吗？", Message());
        Assert.True(WindowShown("BaoXiangUI"));
    }

    [Fact]
    public void ABadgeShowsTheSumOfItsChildrenAndFollowsSetInvoke()
    {
        ToLobby();
        var aRed = HotFixSingleton<RedManager>.Instance;
        int nRoot = -1;
        // Registers a callback on the lobby root that records its point count.
        aRed.SetRedPointNodeCallBack(RedConstant.redLobby, n => nRoot = n.pointNum, false);
        // Everyday 2 plus main 1 shows 3 on the task button; setting everyday back to 0 leaves 1,
        // and setting main to 0 removes the badge.
        aRed.SetInvoke(RedConstant.redTaskEveryday, 2);
        aRed.SetInvoke(RedConstant.redTaskMain, 1);
        Assert.Equal("3", Badge("lanhuo_Button"));
        aRed.SetInvoke(RedConstant.redTaskEveryday, 0);
        Assert.Equal("1", Badge("lanhuo_Button"));
        aRed.SetInvoke(RedConstant.redTaskMain, 0);
        Assert.Null(Badge("lanhuo_Button"));
        // With the task nodes at 0, the root holds the hero's 7 plus the skill count, so each node
        // sums its children.
        aRed.SetInvoke(RedConstant.redHero, 7);
        Assert.Equal("7", Badge("hero_Button"));
        Assert.Equal(7 + Data.GetCanUpSkillNum(), nRoot);
        // An unknown key changes nothing.
        aRed.SetInvoke("Lobby.nothing", 5);
        Assert.Equal("7", Badge("hero_Button"));
    }

    [Theory]
    [InlineData("boss_Button", 0, "MainGame_Boss", new[] { 1001, 0, 0, 0 })]
    [InlineData("daluandou_Button", 0, "MainGame_DaLuanDou", new[] { 0, 0, 0, 0 })]
    [InlineData("daluandou_Button", 1, "MainGame_DaLuanDou", new[] { 1001, 1002, 1003, 1004 })]
    [InlineData("boss_Button", 2, "MainGame_Boss", new[] { 1001, 0, 0, 0 })]
    public void BossAndBrawlStartTheirFightWithTheirSkills(string strButton, int nChallenge, string strScene, int[] arrSkill)
    {
        ToLobby();
        // Group 0 is given 1005 to 1008, yet no case fights with them: the boss always gets 1001
        // alone, and the brawl gets nothing under challenge 0 and 1001 to 1004 under challenge 1.
        Data.AddSkillGroup(0, new System.Collections.Generic.List<int> { 1005, 1006, 1007, 1008 });
        Singleton<ChallengeDataManager>.Instance.SetCurChallengeData(nChallenge);
        Host.Command("click " + strButton);
        // Gives the scene change a moment to go through before the checks.
        Host.Wait(0.2f);
        Assert.Equal(arrSkill, FightSkills());
        AssertFightStarted(strScene);
    }

    [Fact]
    public void TheContinueBoxStartsTheSavedFightWithItsScenesSkillRules()
    {
        // A run file with scene 12 at index 2 is written before login, so the lobby finds a fight
        // to continue.
        System.IO.File.WriteAllText(GameData.RunTimeFilePath, "{\"m_nSceneSN\": 12, \"m_nCurCopeSceneIndex\": 2}");
        LogIn();
        Host.Command("scene 3");
        Host.Wait(2f);
        // With a saved fight, the battle button shows a continue message instead of opening its
        // window.
        Host.Command("click chuangguan_Button");
        Assert.Equal("继续上次战斗", Message());
        Assert.False(WindowShown("UI_HotFix_ChuangGuan"));
        Host.Command("click OK");
        Host.Wait(0.2f);
        // OK starts scene 12 at index 2, and the fight gets the boss scene's single skill, 1001.
        Assert.Equal(new[] { 12, 2 }, new[] { PublicConst.m_aCurCopeScene.m_nSN, PublicConst.m_nCurCopeSceneIndex });
        Assert.Equal(new[] { 1001, 0, 0, 0 }, FightSkills());
        AssertFightStarted("MainGame_Boss");
    }
}
