/*
 * Runs each lobby screen through host clicks after LogIn and a move to scene 3. Design tables and
 * save data are edited directly to force outcomes, such as a chest weight list that allows one
 * quality only or a bottle that has already landed. Results are checked on GameData's save data,
 * on holdings that Owned computes from the design reward tables, and on text read from active UI
 * objects, including MessageBox refusals. Owned and RewardShown are used in pairs: holdings after
 * a claim must equal holdings before plus the total the reward window lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Chest, challenge, drifting bottle, reward window, task board, temple and bag, opened from the lobby.</summary>
public class ScreensTests : World
{
    private static GameData Data { get { return Singleton<GameData>.Instance; } }
    private static GameRunTimeData Design { get { return Singleton<GameRunTimeData>.Instance; } }

    private static void OpenLobby()
    {
        // The two-second wait after switching gives the lobby time to come up before the test
        // clicks.
        LogIn();
        Host.Command("scene 3");
        Host.Wait(2f);
    }

    private static string Shown(string strName, int n = 0) { return Host.FindActive<Text>(strName)[n].text; }

    /// <summary>
    /// Many Text objects are named Text. The last one whose parent is MessageBox is taken as the
    /// message on screen.
    /// </summary>
    private static string Message() { return Host.FindActive<Text>("Text").Last(t => t.transform.parent.name == "MessageBox").text; }

    private static Text ChestLabel() { return Host.FindActive<Text>("Text").Single(t => t.transform.parent.name == "BaoXiangUI"); }

    /// <summary>Items plus skill cards held of every entry of a reward.</summary>
    private static int Owned(int nRewardSN)
    {
        // For each key in the reward's list, adds the item count (0 when the item has no save
        // entry) and the skill card count for the same SN, since a key may name either.
        return Design.m_aDesign.Reward.Find(r => r.m_nSN == nRewardSN).ltReward
            .Sum(k => (Data.GetItemSaveData(k.m_nKey)?.nNum ?? 0) + Data.GetSkillCardNumBySN(k.m_nKey));
    }

    /// <summary>The sum of the "name×num" rows the reward window shows.</summary>
    private static int RewardShown()
    {
        // Each row reads name×num, and the number after × is summed, so the total drops to 0 once
        // the window is closed.
        return Host.FindActive<Text>("Item_Name").Where(t => t.transform.parent.name == "Reward_Item_1").Sum(t => int.Parse(t.text.Split('×')[1]));
    }

    [Fact]
    public void AChestOpeningEquipsABetterTalentAndTurnsTheRestIntoDust()
    {
        OpenLobby();
        // A weight list with only the fourth entry set makes every draw of the opening come from
        // that quality.
        Design.m_aConfigData.m_aBaoXiangW.ltBaoXiangW = new List<float> { 0, 0, 0, 1, 0 };
        Data.m_aSaveData.ltUnLoackSkillLv.RemoveAll(s => s.nSN != 1001); // its one gold talent: 3001, steps 0..5
        SubTalentData aOwned = Data.GetTalentDataBySkillSN(1001).Single(t => t.nTalentSN == 3001);
        // Step 0 so that any draw of this talent beats it.
        aOwned.nStep = 0;
        int nDust = Data.m_aSaveData.nTalentDust;
        // One opening makes ten draws, shown as ten results. Each draw not equipped turns into 40
        // dust, and so does the talent it replaces, so a replacement still yields 10 × 40.
        Host.Command("click kaibao_Button");

        SubTalentData aNew = Data.GetTalentDataBySkillSN(1001).Single(t => t.nTalentSN == 3001);
        Assert.True(aNew.nStep > 0);
        Assert.Equal(nDust + 10 * 40, Data.m_aSaveData.nTalentDust); // nine draws and the replaced one
        Assert.Equal(10, Host.FindActive<Text>("Text (1)").Count(t => t.text == "天罚增幅"));
        Assert.Single(Host.FindActive<Image>("Image"), i => i.transform.parent.name == "BXTianfu");
        // This is the label expected when a draw was equipped, unlike the other label expected
        // after an opening that equipped nothing. Button closes the result.
        Assert.Equal("一键替换", ChestLabel().text);
        Host.Command("click Button");

        aNew.nStep = 5; // no draw beats it
        Host.Command("click kaibao_Button");
        Assert.Equal(5, Data.GetTalentDataBySkillSN(1001).Single(t => t.nTalentSN == 3001).nStep);
        // All ten draws become dust this time, adding another 10 × 40.
        Assert.Equal(nDust + 20 * 40, Data.m_aSaveData.nTalentDust);
        Assert.Equal("确定", ChestLabel().text);
        Host.Command("click Button");

        Design.m_aConfigData.m_aBaoXiangW.ltBaoXiangW = new List<float> { 1, 0, 0, 0, 0 }; // no white talent unlocked
        Host.Command("click kaibao_Button");
        Assert.Empty(Host.FindActive<Transform>("BXTianfu"));
        // With no eligible talent the opening shows no results and gives no dust.
        Assert.Equal(nDust + 20 * 40, Data.m_aSaveData.nTalentDust);
    }

    [Fact]
    public void AChestHeroDrawGivesTheHeroOnceThenItsChangeItem()
    {
        OpenLobby();
        // Only hero draws, from a pool holding hero 3 alone, with hero 3 removed from the save
        // first. The first draw grants the hero, and the other nine give 10 of item 2003 each, 90
        // in all.
        Design.m_aConfigData.m_aBaoXiangW.ltBaoXiangW = new List<float> { 0, 0, 0, 0, 1 };
        Design.m_ltRandomHeroData = new List<int> { 3 };
        Data.m_aSaveData.ltHeroSaveData.RemoveAll(h => h.nSN == 3);
        int nItems = Data.GetItemSaveData(2003).nNum;
        Host.Command("click kaibao_Button");

        Assert.Equal(10, Host.FindActive<Text>("Text").Count(t => t.text == "刺客"));
        Assert.True(Data.HaveHero(3));
        Assert.Equal(nItems + 9 * 10, Data.GetItemSaveData(2003).nNum);
        Assert.Equal("确定", ChestLabel().text);
    }

    [Fact]
    public void AChallengeIsClaimedWhenFinishedRefusedForAMissingSkillAndStartedOtherwise()
    {
        OpenLobby();
        var aManager = Singleton<ChallengeDataManager>.Instance;
        Host.Command("click tiaozhan_Button");
        Assert.Equal("正向：攻击+10%负向：移速-10%达成条件：击败首领", Shown("Text", 2));
        // Trims reward 9002 down to its 1005 entry so the claim changes only that skill's cards.
        // The key is a skill, so no item 1005 is created.
        Design.m_aDesign.Reward.Find(r => r.m_nSN == 9002).ltReward.RemoveAll(k => k.m_nKey != 1005);
        int nCards = Data.GetSkillCardNumBySN(1005);
        Host.Command("click Challenge_ChallengeItem 3"); // finished; two rolls of 3 cards of skill 1005
        Assert.Equal(nCards + 6, Data.GetSkillCardNumBySN(1005));
        Assert.Null(Data.GetItemSaveData(1005));
        // A claimed challenge leaves the manager's list and the window closes. Reloading the lobby
        // does not bring it back.
        Assert.DoesNotContain(aManager.m_ltChallengeData, c => c.nID == 3);
        Assert.Empty(Host.FindActive<Button>("Challenge_ChallengeItem"));
        Host.Command("scene 3");
        Host.Wait(2f);
        Assert.DoesNotContain(aManager.m_ltChallengeData, c => c.nID == 3);

        Host.Command("click tiaozhan_Button");
        Host.Command("click Challenge_ChallengeItem 2"); // wants 1006, not in the current group
        // The refusal names the missing skill and sets no current challenge.
        Assert.Equal("勇士！你尚未装配上\"【雷霆一击】\"，请装配上再来挑战！", Message());
        Assert.Null(aManager.m_aCurChallengeData);
        Host.Command("click OK");

        // With no finish condition, the challenge starts a fight. After a short wait it is the
        // current challenge, the scene type is the weapon copy type, and a Cmd_ChangeToFightScene
        // with bFightScene set has been issued.
        aManager.m_ltChallengeData.Find(c => c.nID == 1).m_aFinishCondition = null; // none: a weapon fight
        Host.Command("click tiaozhan_Button");
        Host.Command("click Challenge_ChallengeItem 1");
        Host.Wait(0.3f);
        Assert.Equal(1, aManager.m_aCurChallengeData.nID);
        Assert.Equal(T_CopeSceneType.E_CT_WeaponCope, PublicConst.m_eCurSceneType);
        Assert.Contains(Singleton<CommandManager>.Instance.ltHistory, c => c is Cmd_ChangeToFightScene f && f.bFightScene);
    }

    [Fact]
    public void ALandedBottlesRewardIsGrantedOnceAndTheBottleReplaced()
    {
        OpenLobby();
        Host.Command("click piaoliuping_Button");
        var lt = Data.m_aSaveData.m_ltDriftingBottleSaveData;
        Assert.Equal(4, lt.Count);
        // Clicking a bottle still at sea gives a not-yet message.
        Host.Command("click Image");
        Assert.Equal("心急吃不了热豆腐哦兄嘚~", Message());
        Host.Command("click OK");

        DriftingBottleSaveData aLanded = lt[1];
        // Moves the bottle's end time one second into the past, stored with ToBinary to match the
        // save field. The short wait lets the screen move it to the beach.
        aLanded.m_tOverTime = DateTime.Now.AddSeconds(-1).ToBinary();
        Host.Wait(0.1f);
        // The landed bottle is the Image button whose grandparent is Beach_Group.
        Button aBottle = Host.FindActive<Button>("Image").Single(b => b.transform.parent.parent.name == "Beach_Group");
        int nRewardSN = Design.GetDesignDataBaseBySN<DesignDriftingBottleData>(T_DesignData.DriftingBottle, aLanded.m_nItemSN).nDriftingBottleRewardSN;
        int nOwned = Owned(nRewardSN);
        aBottle.onClick.Invoke();
        // The wait lets the reward window open before its rows are read.
        Host.Wait(0.8f);

        Assert.True(RewardShown() > 0);
        Assert.Equal(nOwned + RewardShown(), Owned(nRewardSN));
        // The list stays at four: the landed bottle, found by m_nOnlySn, is gone and a new one has
        // taken its place.
        Assert.Equal(4, lt.Count);
        Assert.DoesNotContain(lt, b => b.m_nOnlySn == aLanded.m_nOnlySn);
        Assert.Equal(4, Host.FindActive<Button>("Image").Count(b => b.transform.parent.name == "DriftingBottle"));
        Host.Command("click Reward_ButtonBack");
        Assert.Equal(0, RewardShown());
    }

    [Fact]
    public void ATaskClaimGrantsItsRewardOnceAndAMainClaimAddsTheNextTask()
    {
        OpenLobby();
        // Opening a chest and closing the result completes the tasks these claims need.
        Host.Command("click kaibao_Button");
        Host.Command("click Button"); // daily 7001 and main 7101 finished
        Host.Command("click lanhuo_Button");
        int nOwned = Owned(9002);
        // The first claim button belongs to daily task 7001, paid from reward 9002.
        Host.Command("click Item_ButtonLingJiang");
        Assert.Equal(nOwned + RewardShown(), Owned(9002));
        Assert.True(Data.m_aSaveData.ltTodayTask.Single(t => t.m_nSN == 7001).bReceive);
        Host.Command("click Reward_ButtonBack");

        nOwned = Owned(9004);
        Host.FindActive<Button>("Item_ButtonLingJiang").Single(b => b.interactable).onClick.Invoke(); // the main task's
        Assert.Equal(nOwned + RewardShown(), Owned(9004));
        Assert.True(Data.m_aSaveData.ltMainTask.Single(t => t.m_nSN == 7101).bReceive);
        // Claiming the main task appends the next main task, 7102, whose row then shows in the
        // list.
        Assert.Contains(Data.m_aSaveData.ltMainTask, t => t.m_nSN == 7102);
        Assert.Contains(Host.FindActive<Text>("Item_Name"), t => t.text == "使用战士升星1次");
    }

    [Fact]
    public void TheDailyChestWantsEnoughFinishedTasksAndIsClaimedOnce()
    {
        OpenLobby();
        Host.Command("click kaibao_Button");
        Host.Command("click Button");
        Host.Command("click lanhuo_Button");
        // One chest opening counts as one of the two finished tasks the daily chest needs.
        // Claiming now is refused with a message and the flag stays false.
        Assert.Equal("1 / 2", Shown("BaoXiang_JinDu"));
        Host.Command("click BaoXiang_ButtonLingjiang");
        Assert.Equal("还差1个活儿呢小zei，加把劲儿行吧？", Message());
        Assert.False(Data.m_aSaveData.bMeiRiBaoXiangReceive);
        Host.Command("click OK");
        Host.Command("click Task_ButtonBack");

        // A second opening brings the count to 2 / 2.
        Host.Command("click kaibao_Button");
        Host.Command("click Button");
        Host.Command("click lanhuo_Button");
        Assert.Equal("2 / 2", Shown("BaoXiang_JinDu"));
        int nOwned = Owned(PublicConst.MeiRiBaoXiangRewardSN);
        Host.Command("click BaoXiang_ButtonLingjiang");
        Assert.True(Data.m_aSaveData.bMeiRiBaoXiangReceive);
        Assert.Equal(nOwned + RewardShown(), Owned(PublicConst.MeiRiBaoXiangRewardSN));
        Host.Command("click Reward_ButtonBack");
        // A second claim is refused and holdings stay the same.
        nOwned = Owned(PublicConst.MeiRiBaoXiangRewardSN);
        Host.Command("click BaoXiang_ButtonLingjiang");
        Assert.Equal("里辣么贪,里*知道吗", Message());
        Assert.Equal(nOwned, Owned(PublicConst.MeiRiBaoXiangRewardSN));
    }

    [Fact]
    public void ATempleUpgradeTakesTheShownPriceAndStopsAtFullLevel()
    {
        OpenLobby();
        TempleSaveData aTemple = Data.GetTempleSaveDataBySN(8001); // prices 100, 200, 400, 800
        Data.m_aSaveData.nShenBiNum = 100;
        Host.Command("click shendian_Button");
        // First shows the level-2 price and a locked temple's unlock text. Only two temples have
        // an upgrade button.
        Assert.Equal("100", Shown("Text_ShengjiNeedNum"));
        Assert.Equal("未解锁", Shown("Item_TextLv", 2));
        Assert.Equal("世界等级3解锁", Shown("Item_TextLock"));
        Assert.Equal(2, Host.FindActive<Button>("Item_ButtonShengJi").Count);

        Host.Command("click Item_ButtonShengJi"); // exactly enough
        Assert.Equal(2, aTemple.nLv);
        Assert.Equal(0, Data.m_aSaveData.nShenBiNum);
        Assert.Equal("给爷多上贡，少不了你的好处", Message());
        Assert.Equal("2", Shown("Item_TextLv"));
        Assert.Equal("200", Shown("Text_ShengjiNeedNum"));

        Data.m_aSaveData.nShenBiNum = 199; // one short
        Host.Command("click Item_ButtonShengJi");
        Assert.Equal(2, aTemple.nLv);
        // Coming up short takes nothing and shows a different message.
        Assert.Equal(199, Data.m_aSaveData.nShenBiNum);
        Assert.Equal("你有这心本神已经很满足了", Message());

        // 600 covers 200 and then 400, ending at level 4 with nothing left, and the level text
        // reads MAX.
        Data.m_aSaveData.nShenBiNum = 600;
        Host.Command("click Item_ButtonShengJi");
        Host.Command("click Item_ButtonShengJi");
        Assert.Equal(4, aTemple.nLv);
        Assert.Equal("MAX", Shown("Item_TextLv"));
        Data.m_aSaveData.nShenBiNum = 1000; // full level takes nothing
        // At full level the click changes neither the level nor the currency.
        Host.Command("click Item_ButtonShengJi");
        Assert.Equal(4, aTemple.nLv);
        Assert.Equal(1000, Data.m_aSaveData.nShenBiNum);
    }

    [Fact]
    public void TheBagFiltersByKindAndAClickedCellLosesItsNewMark()
    {
        OpenLobby();
        // Marks item 2005 as new before the bag opens, so its cell shows the New mark.
        Data.GetItemSaveData(2005).bNew = true;
        Func<string[]> icons = () => Host.FindActive<Image>("Item_Icon").Select(i => i.sprite.name).ToArray();
        Host.Command("click bag_Button");
        // The all filter shows eight items and selects one straight away. The filters then split
        // them into props 2001–2003 plus 2008 and materials 2004–2007, in SN order.
        Assert.Equal(8, icons().Length);
        Assert.Equal("战士碎片", Shown("SelectItem_Name"));
        Assert.Single(Host.FindActive<Transform>("Bag_SelectItem"));
        Host.Command("toggle Bag_All off");
        Host.Command("toggle Bag_Prop on");
        Assert.Equal(new[] { "Item_2001", "Item_2002", "Item_2003", "Item_2008" }, icons());
        Host.Command("toggle Bag_Prop off");
        Host.Command("toggle Bag_Meterial on");
        Assert.Equal(new[] { "Item_2004", "Item_2005", "Item_2006", "Item_2007" }, icons());

        // Index 1 among the material cells is 2005, the item marked new.
        Transform aCell = Host.FindActive<Button>("Item_Button")[1].transform.parent;
        Assert.True(aCell.Find("Item_New").gameObject.activeSelf);
        // Selecting the cell shows its name and count and clears bNew both in the save data and on
        // the cell. Refilling the cells through RefreshCells must not bring the mark back.
        Host.Command("click Item_Button 2");
        Assert.Equal("精炼突破石", Shown("SelectItem_Name"));
        Assert.Equal("3", Shown("SelectItem_Num"));
        Assert.False(Data.GetItemSaveData(2005).bNew);
        Assert.False(aCell.Find("Item_New").gameObject.activeSelf);
        Host.FindActive<LoopScrollRect>("LoopScroll").Single().RefreshCells(); // the cell filled again
        Assert.False(aCell.Find("Item_New").gameObject.activeSelf);

        // With every material at 0, re-entering the material filter shows no cells and no
        // selection panel.
        foreach (int nSN in new[] { 2004, 2005, 2006, 2007 })
            Data.GetItemSaveData(nSN).nNum = 0;
        Host.Command("toggle Bag_Meterial off");
        Host.Command("toggle Bag_Meterial on");
        Assert.Empty(icons());
        Assert.Empty(Host.FindActive<Transform>("Bag_SelectItem"));
        // Back closes the bag together with its filter toggles.
        Host.Command("click Bag_ButtonBack");
        Assert.Empty(Host.FindActive<Toggle>("Bag_All"));
    }
}
