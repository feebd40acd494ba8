/*
 * Drives the lobby's stage window, its reward preview and the world window through the test host,
 * and checks what each one shows and what each click or toggle changes in the save. Each test
 * starts from a fresh run set up by the World base class, logs in, and loads the lobby with
 * OpenLobby. It then opens windows by sending simulated clicks on named objects. The helpers read
 * back visible text: Shown needs exactly one active Text with a given name, and Cells flattens
 * every text under each scroll cell into one space-joined string, so expected rows are compared as
 * whole lines.
 */
using System.Collections.Generic;
using System.Linq;
using HotFix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The stage window, its level reward preview and the world window, opened from the lobby.</summary>
public class StageTests : World
{
    /// <summary>
    /// Read again on every use, because the base class's Restart drops the singleton instance
    /// between tests.
    /// </summary>
    private static GameData Data { get { return Singleton<GameData>.Instance; } }

    /// <summary>
    /// Logs in, sends the host the "scene 3" command, then runs two seconds of frames so the lobby
    /// exists before any click is sent.
    /// </summary>
    private static void OpenLobby()
    {
        LogIn();
        Host.Command("scene 3");
        Host.Wait(2f);
    }

    /// <summary>
    /// Single throws unless exactly one active Text has this name, so a duplicate or missing label
    /// fails the test here and not at a later assertion.
    /// </summary>
    private static string Shown(string strName) { return Host.FindActive<Text>(strName).Single().text; }

    /// <summary>
    /// Yields the components of t first, then those of each child depth-first in sibling order; the
    /// joined rows below depend on this order.
    /// </summary>
    private static IEnumerable<Component> All(Transform t) { return t.gameObject.GetComponents().Concat(t.Cast<Transform>().SelectMany(All)); }

    private static string Texts(Transform t) { return string.Join(" ", All(t).OfType<Text>().Select(a => a.text)); }

    private static string[] Cells()
    {
        // One string per child of the LoopScroll's Content, in sibling order, as the cells stand
        // after the last frame.
        return Host.FindActive<LoopScrollRect>("LoopScroll").Single().transform.Find("Content").Cast<Transform>().Select(Texts).ToArray();
    }

    [Fact]
    public void TheStageWindowListsLevelsUpToTheNextWorldFromTheCurrentOne()
    {
        OpenLobby();
        // Overwrites both the current and the old progress with world 2, level 2 before the window
        // opens, so it is built from this save and not from the login's.
        Data.m_aSaveData.m_aChuangguanLv = new ChuangguanLvSaveData { nMainLv = 2, nLv = 2 };
        Data.m_aSaveData.m_aChuangguanOldLv = new ChuangguanLvSaveData { nMainLv = 2, nLv = 2 };
        Host.Command("click chuangguan_Button");

        // Both numbers in "2/2" come from the progress set just above.
        Assert.Equal("2/2", Shown("ChuangGuan_WorldLv"));
        Assert.Equal("第2世界", Shown("SuiBianPlay_WorldLv"));
        Assert.Equal("Hero_1", Host.FindActive<Image>("Icon_Sprite").Single().sprite.name);
        Assert.True(Host.FindActive<Toggle>("CurSkillGroup_1").Single().isOn);
        // worlds 1..3 newest first, cells from the one before the current level (2-2)
        string[] arrExpected =
        {
            "第2世界 第3层 僵尸 骷髅弓手 恶魔领主", "第2世界 第2层 骷髅弓手 恶魔领主", "第2世界 第1层 僵尸 恶魔领主",
            "第1世界 第3层 骷髅弓手 恶魔领主", "第1世界 第2层 僵尸 骷髅弓手", "第1世界 第1层 僵尸 骷髅弓手",
        };
        Assert.Equal(arrExpected, Cells());
        // a cell filled again keeps one row per monster
        Host.FindActive<LoopScrollRect>("LoopScroll").Single().RefreshCells();
        Assert.Equal(arrExpected, Cells());
    }

    [Fact]
    public void ASkillGroupToggleSavesTheGroupAndRedrawsTheSlots()
    {
        OpenLobby();
        Host.Command("click chuangguan_Button");
        // An inactive Image child reads as null, which tells an empty slot apart from a slot whose
        // sprite has some name.
        string[] Slots() => Enumerable.Range(1, 4).Select(i => Host.FindActive<Transform>("Skill_" + i + "_Button").Single().Find("Image"))
            .Select(t => t.gameObject.activeSelf ? t.GetComponent<Image>().sprite.name : null).ToArray();
        Assert.Equal(new[] { "Skill_1001", "Skill_1002", "Skill_1003", "Skill_1004" }, Slots());

        Host.Command("toggle CurSkillGroup_2 on");
        // The index is zero-based, so toggling the second group gives 1.
        Assert.Equal(1, Data.CurSelectSkillGroupIndxe);
        // Reading the save file, not only the in-memory data, shows that the toggle writes to disk
        // at once.
        Assert.Contains("\"nCurSkillGroup\":1", System.IO.File.ReadAllText(GameData.SaveFilePath));
        Assert.Equal(new[] { "Skill_1005", "Skill_1006", null, null }, Slots());
    }

    [Fact]
    public void StartingTheStageSetsTheEndlessSceneAndStartsTheGame()
    {
        OpenLobby();
        bool bStarted = false;
        // The listener is added before the clicks so it sees the start-game command as soon as
        // that command is sent.
        HotFixSingleton<HotFixCommandManager>.Instance.VAddListener(c => bStarted = true, HotFixCommandType.CmdType_StartGame);
        Host.Command("click chuangguan_Button");
        Host.Command("click ChuangGuan_ButtonChuangGuan");

        Assert.True(bStarted);
        Assert.Equal(11, PublicConst.m_aCurCopeScene.m_nSN);
        Assert.Equal(T_CopeSceneType.E_CopeSceneType_WuJin, PublicConst.m_eCurSceneType);
        Assert.Empty(Host.FindActive<Transform>("UI_HotFix_ChuangGuan"));
        // Last takes the newest scene-change command in the history, so any earlier change in the
        // run does not count.
        var aFight = Singleton<CommandManager>.Instance.ltHistory.OfType<Cmd_ChangeToFightScene>().Last();
        Assert.True(aFight.bFightScene);
        Assert.Equal("MainGame_WuJin", aFight.strSceneName);
    }

    [Fact]
    public void TheJumpButtonsOpenTheSkillAndHeroWindowsAndBackCloses()
    {
        OpenLobby();
        Host.Command("click chuangguan_Button");
        Host.Command("click ButtonTiaoZhuanSkillUI");
        Assert.Empty(Host.FindActive<Transform>("UI_HotFix_ChuangGuan"));
        Assert.Single(Host.FindActive<Transform>("UI_HotFix_Skill"));

        Host.Command("click chuangguan_Button");
        Host.Command("click ButtonTiaoZhuanHeroUI");
        Assert.Empty(Host.FindActive<Transform>("UI_HotFix_ChuangGuan"));
        Assert.Single(Host.FindActive<Transform>("UI_HotFix_Hero"));

        Host.Command("click chuangguan_Button");
        Host.Command("click ChuangGuan_ButtonBack");
        Assert.Empty(Host.FindActive<Transform>("UI_HotFix_ChuangGuan"));
    }

    [Fact]
    public void ThePreviewShowsARowPerRewardKindAndRebuildsOnReopen()
    {
        OpenLobby();
        var aDesign = Singleton<GameRunTimeData>.Instance;
        DesignChuangguanLvData Level(int nSN) => aDesign.GetDesignDataBaseBySN<DesignChuangguanLvData>(T_DesignData.E_ChuangGuanLv, nSN);
        Level(101).fSkillP = Level(101).fCaiLiaoP = -1f;   // the chance rows always show
        Level(102).fSkillP = Level(102).fCaiLiaoP = 1f;    // and never
        string[] Rows() => Host.FindActive<Transform>("CustomsClearanceReward").Single().Find("Content").Cast<Transform>()
            .Select(t => string.Join(" ", All(t).Select(c => c is Text a ? a.text : c is Image i ? i.sprite.name : null).Where(s => s != null))).ToArray();
        Host.Command("click chuangguan_Button");

        Host.Command("click Item_ButtonOpenXiangQingUI 3");   // world 1, floor 1
        string[] arr = Rows();
        Assert.Equal(7, arr.Length);
        Assert.Equal("<color=#FFD700>首次通关奖励</color> Item_2004 3 Item_2001 5 Skill_1002 5", arr[0]);
        Assert.Equal("首次通关解锁模块 宝箱 商店", arr[1]);
        Assert.Equal("首次通关解锁技能 Skill_1005 1", arr[2]);
        Assert.Equal("首次通关解锁随机技能 Skill_1003 1 Skill_1004 1", arr[3]);
        Assert.Equal("首次通关解锁天赋 Buff_4001 1 Buff_4002 1", arr[4]);
        Assert.Equal("概率遭遇新怪物  1  1", arr[5]);
        // Only the row's shape is fixed: two material sprites, each with the amount 1, and not
        // which SNs they are.
        Assert.Matches("^掉落材料 Item_\\d+ 1 Item_\\d+ 1$", arr[6]);

        Host.Command("click Reward_ImageBG");
        Assert.Empty(Host.FindActive<Transform>("CustomsClearanceReward"));
        // The preview was closed at 131, so these shorter rows show that it is rebuilt for the new
        // floor rather than kept.
        Host.Command("click Item_ButtonOpenXiangQingUI 2");   // world 1, floor 2: no modules, no chance rows
        // Only the first word of each row is compared, which is the row's heading.
        Assert.Equal(new[] { "<color=#FFD700>首次通关奖励</color>", "首次通关解锁技能", "首次通关解锁天赋", "概率遭遇新怪物" },
            Rows().Select(s => s.Split(' ')[0]));
    }

    [Fact]
    public void AWorldChestIsClaimedOnceAndNotBeforeItsLevel()
    {
        OpenLobby();
        // Counts are taken before any claim; "?.nNum ?? 0" treats an item with no save entry as
        // zero, while 2001 is read directly.
        int nItem = Data.GetItemSaveData(2001).nNum, nStone = Data.GetItemSaveData(2004)?.nNum ?? 0, nCards = Data.GetSkillCardNumBySN(1002), nLevel2Item = Data.GetItemSaveData(2002)?.nNum ?? 0;
        Host.Command("click hero_ButtonWorld");
        Assert.Equal("1", Shown("Top_TextLv"));
        Assert.Equal("30 / 100", Shown("Top_TextEmpiricalValue"));
        // 30 / 100 gives 0.3, checked to three decimal places.
        Assert.Equal(0.3f, Host.FindActive<Slider>("Top_SliderEmpiricalValue").Single().value, 3);
        Assert.Contains("生命 550", Host.FindActive<Transform>("Attribute_Item").Select(Texts));
        Assert.Contains("暴击 5%", Host.FindActive<Transform>("Attribute_Item").Select(Texts));
        // rows from level 4 down to 1, then a blank trailer
        Assert.Equal(new[] { "4", "3", "2", "1" }, Host.FindActive<Text>("Item_TextLv").Select(t => t.text));
        Assert.Contains("生命 +50", Host.FindActive<Text>("Item_Text").Select(t => t.text));
        var ltChest = Host.FindActive<Button>("Reward_ButtonBaoXiang");
        // Rows run from level 4 down to 1, so only the last chest, which belongs to level 1, can
        // be claimed at world level 1.
        Assert.Equal(new[] { false, false, false, true }, ltChest.Select(b => b.interactable));

        // The host returns a message for a button that is not interactable and changes nothing;
        // the null at 157 means the click went through.
        Assert.Equal("button Reward_ButtonBaoXiang is not interactable", Host.Click("Reward_ButtonBaoXiang", 3));
        Assert.Equal(nLevel2Item, Data.GetItemSaveData(2002)?.nNum ?? 0);
        Assert.Null(Host.Click("Reward_ButtonBaoXiang", 4));
        Assert.Equal(nItem + 5, Data.GetItemSaveData(2001).nNum);
        Assert.Equal(nStone + 2, Data.GetItemSaveData(2004).nNum);
        Assert.Equal(nCards + 3, Data.GetSkillCardNumBySN(1002));
        Assert.True(Data.m_aSaveData.m_ltWorldSaveData[0].bBaoXiangReceive);
        Assert.False(ltChest[3].interactable);

        Host.Command("toggle World_ToggleAttribute off");
        Host.Command("toggle World_ToggleWorldLv on");
        Assert.Empty(Host.FindActive<Transform>("World_Attribute"));
        Assert.Single(Host.FindActive<Transform>("World_WorldLv"));
        Host.Command("click World_ButtonBack");
        Assert.Empty(Host.FindActive<Transform>("UI_HotFix_World"));
        Host.Command("click hero_ButtonWorld");
        // The reopened window is built anew, so the claimed flag in the save is what keeps the
        // level-1 chest disabled.
        Assert.False(Host.FindActive<Button>("Reward_ButtonBaoXiang")[3].interactable);
    }
}
