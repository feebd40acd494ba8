/*
 * Tests the lobby skill window through host commands and direct presses of buttons on skill cards.
 * OpenSkillWindow logs in, moves to the lobby, lets a test edit save data before the window opens,
 * and then deletes the save file. A later read of that file by Saved or JsonMapper therefore shows
 * only what the tested action wrote, and its absence shows nothing was saved. Cards are found by
 * their displayed skill name and pressed through Press, which fails the test first if the button
 * is hidden or disabled.
 */
using System.IO;
using System.Linq;
using HotFix;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The skill window from the lobby: list, panel, upgrade, deploy and picker, break window, talent details.</summary>
public class SkillTests : World
{
    private static GameData Data { get { return Singleton<GameData>.Instance; } }

    private static SkillSaveData Skill(int nSN) { return Data.GetSkillSaveData(nSN); }

    private static SkillSaveData Saved(int nSN)
    {
        // Reads the save file from disk, so it throws if nothing has saved since OpenSkillWindow
        // deleted the file.
        return JsonMapper.ToObject<PlayerSaveData>(File.ReadAllText(GameData.SaveFilePath)).ltUnLoackSkillLv.Find(a => a.nSN == nSN);
    }

    /// <summary>Logs in, goes to the lobby, sets the save up, opens the skill window and picks the "all" filter.</summary>
    private static void OpenSkillWindow(System.Action aBefore = null)
    {
        LogIn();
        Host.Command("scene 3");
        Host.Wait(2f);
        // Runs before the window opens so the window is built from the changed data.
        aBefore?.Invoke();
        Host.Command("click skill_Button");
        Host.Command("toggle Toggle_Icon on");
        File.Delete(GameData.SaveFilePath);
    }

    private static string[] All(string strName) { return Host.FindActive<Text>(strName).Select(t => t.text).ToArray(); }

    private static string Shown(string strName) { return Host.FindActive<Text>(strName).Single().text; }

    /// <summary>
    /// The last Text in the scene is taken as the message just shown.
    /// </summary>
    private static string Message() { return Host.FindActive<Text>("Text").Last().text; }

    private static Transform Card(string strSkillName)
    {
        // A card is the parent of its name text. Single fails if two cards show the same name.
        return Host.FindActive<Text>("SkillCard_Name").Single(t => t.text == strSkillName).transform.parent;
    }

    private static bool Active(Transform aCard, string strChild) { return aCard.Find(strChild).gameObject.activeSelf; }

    private static void Press(Transform aCard, string strButton)
    {
        Button aButton = aCard.Find(strButton).GetComponent<Button>();
        // The button name is the failure message, so a failure says which button was hidden or
        // disabled.
        Assert.True(aButton.gameObject.activeSelf && aButton.interactable, strButton);
        aButton.onClick.Invoke();
    }

    [Fact]
    public void TheListFollowsTheTypeFilterSortedByQualityThenSN()
    {
        OpenSkillWindow();
        // Expected order is quality, then SN. The gold text starts at the 1000 the login gives.
        Assert.Equal(new[] { "火球术", "疾风步", "能量涌动", "召唤火灵", "召唤骷髅", "充能护盾", "天罚", "雷霆一击" }, All("SkillCard_Name"));
        Assert.Equal("1000", Shown("JinBi_Text"));
        Assert.True(Host.FindActive<Toggle>("CurSkillGroup_1").Single().isOn);
        Transform aCard = Card("充能护盾");
        // Checks the card's background sprite, level, held/needed cards and description together
        // as one string.
        Assert.Equal("beijing3 1 4/2 Lv.1 护盾回能", aCard.GetComponent<Image>().sprite.name + " " + aCard.Find("SkillCard_LV").GetComponent<Text>().text + " "
            + aCard.Find("SkillCard_CardNumber").GetComponent<Text>().text + " " + aCard.Find("SkillCard_MiaoShu").GetComponent<Text>().text);
        // The first four Image sprites are group 1's loadout slots, 1001 to 1004.
        Assert.Equal(new[] { "Skill_1001", "Skill_1002", "Skill_1003", "Skill_1004" }, Host.FindActive<Image>("Image").Take(4).Select(i => i.sprite.name));

        var ltFilters = Host.FindActive<Toggle>("Toggle_Icon");
        string[][] arrExpected = { new[] { "疾风步", "天罚" }, new[] { "火球术", "雷霆一击" }, new[] { "召唤火灵", "召唤骷髅" }, new[] { "能量涌动", "充能护盾" } };
        // Filters 1 to 4 each show two skills in the same sort order.
        for (int i = 1; i < 5; i++)
        {
            ltFilters[i].isOn = true;
            Assert.Equal(arrExpected[i - 1], All("SkillCard_Name"));
        }
    }

    [Fact]
    public void AClickedCardIsHighlightedAndFillsThePanelAndTheLoadoutButtonsShowTheirSkill()
    {
        OpenSkillWindow();
        Transform aFirst = Card("天罚"), aSecond = Card("充能护盾");
        // Clicking away and back checks that the highlight follows the selection and does not pile
        // up.
        Host.Command("click " + aFirst.name);
        Host.Command("click " + aSecond.name);
        Host.Command("click " + aFirst.name);
        Assert.True(Active(aFirst, "SkillCard_SelectImage"));
        Assert.False(Active(aSecond, "SkillCard_SelectImage"));
        Assert.Equal("天罚 20s 50 Lv.1 首领技能：召唤天雷轰击全场敌人。 300 0/3", string.Join(" ",
            new[] { "CurSkill_Name", "CurSkill_CD", "CurSkill_NengLiang", "CurSkill_XiangXiJiNengMiaoShu", "CurSkill_ShengJiNeedGold", "CurSkill_CardNumber" }.Select(Shown)));
        // Deploy is disabled for a skill that is already in the current group.
        Assert.False(Host.FindActive<Button>("CurSkill_ButtonShangZhen").Single().interactable);

        Host.Command("click Skill3Button");
        Assert.Equal("能量涌动", Shown("CurSkill_Name"));
        // Empties slot 4 of the group. Clicking that empty slot keeps the previous panel.
        Data.GetCurSelectSkill()[3] = 0;
        Host.Command("click Skill4Button"); // an empty slot leaves the panel
        Assert.Equal("能量涌动", Shown("CurSkill_Name"));
        // Switching to the talent tab and back clears the skill panel's content.
        Host.Command("toggle Toggle_TianFu on");
        Host.Command("toggle Toggle_TianFu off");
        Assert.Empty(Host.FindActive<Transform>("CurSkill_Content"));
    }

    [Fact]
    public void AnUpgradeTakesTheClickedCardsOrSlotsLevelAndCostAndIsSaved()
    {
        // Skill 1007 at level 2 with 5 cards, and 1001 with 3 cards: enough for one upgrade each.
        OpenSkillWindow(() => { Skill(1007).nLv = 2; Skill(1007).nNum = 5; Skill(1001).nNum = 3; });
        Press(Card("充能护盾"), "ButtonGroup_ShengJi");
        // The upgrade spends all 5 cards and 400 gold (1000 to 600) and is saved at once.
        Assert.Equal(new[] { 3, 0, 600 }, new[] { Skill(1007).nLv, Skill(1007).nNum, Data.GoldNum });
        Assert.Equal(3, Saved(1007).nLv);
        Assert.Equal("3", Card("充能护盾").Find("SkillCard_LV").GetComponent<Text>().text);
        Assert.Equal("600", Shown("JinBi_Text"));
        Assert.True(Active(Card("充能护盾"), "ButtonGroup_TuPo")); // level 3 is a break level
        Assert.False(Active(Card("充能护盾"), "ButtonGroup_ShengJi"));

        // The panel's upgrade acts on the skill a loadout slot put there, not the highlighted card.
        Host.Command("click " + Card("充能护盾").name);
        Host.Command("click Skill1Button");
        Host.Command("click CurSkill_ButtonShengJi");
        // 1001 goes from level 1 to 2 on its 3 cards for 300 gold (600 to 300), while 1007 stays
        // at 3.
        Assert.Equal(new[] { 2, 0, 3, 300 }, new[] { Skill(1001).nLv, Skill(1001).nNum, Skill(1007).nLv, Data.GoldNum });
    }

    [Fact]
    public void UpgradesAreRefusedAtTheWorldCapAndWhenCardsOrGoldFallShort()
    {
        // Gold is 1000 - 850 = 150. Skill 1002 at level 4 hits the world-level cap despite holding
        // 50 cards.
        OpenSkillWindow(() => { Skill(1002).nLv = 4; Skill(1002).nNum = 50; Data.SubGoldNum(850); });
        Press(Card("火球术"), "ButtonGroup_ShengJi");
        Assert.Equal("侬晓得世界等级是什么伐？不晓得就去点点首页的左上角好伐？", Message());
        Press(Card("召唤火灵"), "ButtonGroup_ShengJi"); // 1 card of 2
        Assert.Equal("你自己缺点啥心里没数是嘛？", Message());
        Press(Card("充能护盾"), "ButtonGroup_ShengJi"); // cards held, 150 gold of 200
        Assert.Equal("你自己缺点啥心里没数是嘛？", Message());
        // No refusal changes levels, cards or gold, and none of them saves.
        Assert.Equal(new[] { 4, 1, 1, 4, 150 }, new[] { Skill(1002).nLv, Skill(1008).nLv, Skill(1007).nLv, Skill(1007).nNum, Data.GoldNum });
        Assert.False(File.Exists(GameData.SaveFilePath));
    }

    [Fact]
    public void DeployFillsTheFirstFreeSlotOrOpensThePickerWhoseSlotPlacesTheSkill()
    {
        OpenSkillWindow();
        Host.Command("click " + Card("充能护盾").name);
        Host.Command("click CurSkill_ButtonShangZhen");
        // Group 1 is full, so deploy opens the picker for the chosen skill instead of placing it.
        Assert.Equal("充能护盾 4/2", Shown("SkillCard_name") + " " + Shown("numSlider_num"));
        Assert.Empty(Host.FindActive<Transform>("CurSkillGroup_Skill"));
        // Slot 2 replaces 1002 with 1007, and the picker closes.
        Host.Command("click ShangZhenUI_Skill_2");
        Assert.Equal(new[] { 1001, 1007, 1003, 1004 }, Data.GetCurSelectSkill());
        Assert.Empty(Host.FindActive<Transform>("Skill_ShangZhenUI"));
        Assert.Single(Host.FindActive<Transform>("CurSkillGroup_Skill"));

        // Group 2 (index 1) holds 1005 and 1006 and has free slots. Deploy puts 1008 in the first
        // free one, saves ltSkillGroup[1] and disables that card's deploy button.
        Host.Command("toggle CurSkillGroup_2 on");
        Assert.Equal(1, Data.CurSelectSkillGroupIndxe);
        Assert.Equal(new[] { "Skill_1005", "Skill_1006" }, Host.FindActive<Image>("Image").Take(2).Select(i => i.sprite.name));
        Press(Card("召唤火灵"), "ButtonGroup_ShangZhen");
        Assert.Equal(new[] { 1005, 1006, 1008, 0 }, Data.GetCurSelectSkill());
        Assert.Equal(new[] { 1005, 1006, 1008, 0 }, JsonMapper.ToObject<PlayerSaveData>(File.ReadAllText(GameData.SaveFilePath)).ltSkillGroup[1]);
        Assert.False(Card("召唤火灵").Find("ButtonGroup_ShangZhen").GetComponent<Button>().interactable);
    }

    [Theory]
    [InlineData(2, new[] { 1006, 1005, 0, 0 })] // swap with the skill in the chosen slot
    [InlineData(4, new[] { 0, 1006, 0, 1005 })] // move into the empty slot
    [InlineData(1, new[] { 1005, 1006, 0, 0 })] // its own slot: nothing changes
    public void ThePickersSlotSwapsOrMovesASkillAlreadyInTheGroup(int nSlot, int[] arrGroup)
    {
        OpenSkillWindow();
        Press(Card("疾风步"), "ButtonGroup_ShangZhen"); // group 1 is full: the picker opens for 1005
        Host.Command("toggle CurSkillGroup_2 on"); // group 2 holds 1005 in slot 1
        Host.Command("click ShangZhenUI_Skill_" + nSlot);
        Assert.Equal(arrGroup, Data.GetCurSelectSkill());
    }

    [Theory]
    [InlineData(3, true)]
    [InlineData(2, false)]
    public void TheBreakTakesExactlyEnoughMaterialsAndRefusesShortOnes(int nStones, bool bBreaks)
    {
        OpenSkillWindow(() =>
        {
            Skill(1007).nLv = 3;
            Data.GetItemSaveData(2004).nNum = nStones;
            // The break needs 3 of item 2004 and 1 of item 2005, shown as held/needed. 3 stones is
            // exactly enough, and 2 is one short.
            Data.GetItemSaveData(2005).nNum = 1;
        });
        Assert.True(Active(Card("充能护盾"), "ButtonGroup_TuPo"));
        Host.Command("click " + Card("充能护盾").name);
        Host.Command("click CurSkill_ButtonTuPo");
        Assert.Equal(new[] { nStones + "/3", "1/1" }, All("CaiLiao_num"));
        Assert.Equal(new[] { "护盾", "能量", "天赋槽位" }, All("ShuXing_name"));
        Host.Command("click bottom_tupo");
        if (bBreaks)
        {
            Assert.Equal("咦惹~突破成功~", Message());
            // A successful break uses up both materials, raises the break level to 1 and leaves
            // world experience at 80.
            Assert.Equal(new[] { 1, 0, 0, 80 }, new[] { Skill(1007).nBreakLv, Data.GetItemSaveData(2004).nNum, Data.GetItemSaveData(2005).nNum, Data.m_aSaveData.m_aWorldSaveData.nExp });
            Assert.Empty(Host.FindActive<Transform>("bottom_tupo"));
            Assert.True(Active(Card("充能护盾"), "ButtonGroup_ShengJi")); // the reused card upgrades again
            Assert.False(Active(Card("充能护盾"), "ButtonGroup_TuPo"));
            Assert.Empty(Host.FindActive<Button>("CurSkill_ButtonTuPo")); // the panel too: no second break
        }
        else
        {
            Assert.Equal("你知道材料不够的原因是什么吗？", Message());
            // A refused break takes nothing.
            Assert.Equal(new[] { 0, 2, 1 }, new[] { Skill(1007).nBreakLv, Data.GetItemSaveData(2004).nNum, Data.GetItemSaveData(2005).nNum });
            Host.Command("click top_ButtonBack");
            Assert.Empty(Host.FindActive<Transform>("bottom_tupo"));
        }
    }

    [Fact]
    public void TalentSlotsFollowTheSelectedSkillsTalentsAndBreakLevel()
    {
        OpenSkillWindow(() => Skill(1001).nBreakLv = 2);
        Host.Command("click " + Card("天罚").name);
        Assert.Equal(4, Host.FindActive<Transform>("CurSkill_TianFuItem").Count); // 3 unlocked at break level 2, 1 locked
        Assert.Equal(new[] { "天罚增幅", "天罚冷却" }, All("TianFuItem_Name"));

        // TianFuItem_Button 1 opens the first talent's details, and the background closes them.
        // Slot 3 is empty and slot 4 is locked, and each answers with its own message.
        Host.Command("click TianFuItem_Button 1");
        Assert.Equal("天罚增幅 天罚伤害提高", Shown("_Name") + " " + Shown("TianFu_TextXiangQing"));
        Host.Command("click TianFu_ImageBG");
        Assert.Empty(Host.FindActive<Transform>("TianFu_TextXiangQing"));
        Host.Command("click TianFuItem_Button 3");
        Assert.Equal("感觉这个地方得镶嵌点什么", Message());
        Host.Command("click TianFuItem_Button 4");
        Assert.Equal("它究竟隐藏着怎样的秘密", Message());
    }

    [Fact]
    public void BackToTheLobbySetsTheSkillBadgeAndCloses()
    {
        OpenSkillWindow();
        // Upgrading 1007 from level 1 costs 200 gold, which leaves 800 on the lobby's gold text.
        // With nothing left to upgrade, no count badge sits on skill_Button.
        Press(Card("充能护盾"), "ButtonGroup_ShengJi");
        Host.Command("click Left_ButtonBackToLobby");
        Assert.Empty(Host.FindActive<Transform>("UI_HotFix_Skill"));
        Assert.Equal("800", Shown("jinbi_Text_num"));
        Assert.DoesNotContain(Host.FindActive<Text>("Item_Num"), t => t.transform.parent.parent.name == "skill_Button"); // nothing left to upgrade
    }
}
