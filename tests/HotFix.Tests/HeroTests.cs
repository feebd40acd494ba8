/*
 * Tests the hero window, which is opened by logging in, switching to scene 3, waiting two seconds
 * and clicking hero_Button. The tests read what is shown through active Text, Image, Button and
 * Transform objects found by name, and check stored values through the GameData singleton. The
 * cases cover list order and the right-hand panel, upgrades and their costs, refused upgrades, the
 * story window and talent toggle, and deploying a hero. Icon numbers in Host commands count from 1
 * in list order, while indexes into found lists count from 0.
 */
using System.Linq;
using HotFix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The hero window opened from the lobby: list, right panel, upgrade, deploy.</summary>
public class HeroTests : World
{
    private static GameData Data { get { return Singleton<GameData>.Instance; } }

    /// <summary>
    /// aBefore runs once the lobby is up but before the hero window opens, so changes it makes to
    /// the save shape the window's first drawing.
    /// </summary>
    private static void OpenHeroWindow(System.Action aBefore = null)
    {
        LogIn();
        Host.Command("scene 3");
        Host.Wait(2f);
        aBefore?.Invoke();
        Host.Command("click hero_Button");
    }

    /// <summary>
    /// Single throws unless exactly one such Text is active, so each read also checks that the name
    /// is not duplicated on screen.
    /// </summary>
    private static string Shown(string strName) { return Host.FindActive<Text>(strName).Single().text; }

    private static string[] All(string strName) { return Host.FindActive<Text>(strName).Select(t => t.text).ToArray(); }

    /// <summary>
    /// Takes the last active Text named Text as the message box line.
    /// </summary>
    private static string Message() { return Host.FindActive<Text>("Text").Last().text; }

    [Fact]
    public void OwnedHeroesComeFirstAndAChosenCardFillsThePanel()
    {
        // Hero 1 is removed from the save and hero 3 set to level 2, so owned heroes come first:
        // Hero_2, Hero_3, then the unowned Hero_1, drawn black. Levels and fragment counts appear
        // only on the two owned cards, and the panel starts on Hero_2.
        OpenHeroWindow(() => { Data.m_aSaveData.ltHeroSaveData.RemoveAll(h => h.nSN == 1); Data.GetHeroBySN(3).nLv = 2; });
        var ltIcons = Host.FindActive<Image>("Hero_Icon").Take(3).ToList();
        Assert.Equal(new[] { "Hero_2", "Hero_3", "Hero_1" }, ltIcons.Select(i => i.sprite.name));
        Assert.Equal(Color.black, ltIcons[2].color);
        Assert.Equal(new[] { "1", "2" }, All("Hero_Lv"));
        Assert.Equal(2, All("Hero_Slider_Num").Length); // no progress on the unowned card
        Assert.Equal("法师", Shown("Right_Hero_Name"));
        Assert.Equal("下一级攻击", Shown("NextLevel_Name"));

        // Icon 3 is the unowned Hero_1; clicking it keeps Hero_2 in the panel and shows no button
        // group.
        Host.Command("click Hero_Icon 3");
        Assert.Equal("法师", Shown("Right_Hero_Name")); // an unowned card does not select
        Assert.Empty(Host.FindActive<Transform>("Hero_GroupBtn"));

        // Icon 2 is Hero_3 at level 2, which fills the panel with its fragments (5 of 10), upgrade
        // gold, stats, talents, next-level gain and story.
        Host.Command("click Hero_Icon 2");
        Assert.Single(Host.FindActive<Transform>("Hero_GroupBtn"));
        Assert.Equal("刺客", Shown("Right_Hero_Name"));
        Assert.Equal("5/10 400", Shown("CurHero_CardNumber") + " " + Shown("CurSkill_ShengJiNeedGold"));
        Assert.Equal(new[] { "400", "66", "20%", "200%", "125%", "7", "80", "10%" }, All("Details_Value"));
        Assert.Equal(new[] { "移速+1", "攻击+6" }, All("Talent_GameObject_Name"));
        Assert.Equal("下一级攻速 +0.25%", Shown("NextLevel_Name") + " " + Shown("NextLevel_Value"));
        Assert.Equal("    行踪诡秘的刺客，出手迅捷致命。", Shown("Story_Text"));
        Assert.True(Host.FindActive<Button>("CurHero_ButtonShangZhen").Single().interactable);
    }

    [Fact]
    public void UpgradesRaiseTheShownHeroAndDeductItsFragmentsAndGold()
    {
        OpenHeroWindow();
        Host.Command("click Hero_Icon 2");
        // GroupBtn_ShengJi 2 upgrades the second card, Hero_2, from its button group.
        Host.Command("click GroupBtn_ShengJi 2");
        Assert.Equal(2, Data.GetHeroBySN(2).nLv);
        // Gold goes from 1000 to 800 and hero 2's fragments (item 2002) fall to 5, while hero 1's
        // item 2001 stays at 10.
        Assert.Equal(new[] { 10, 5, 800 }, new[] { Data.GetItemSaveData(2001).nNum, Data.GetItemSaveData(2002).nNum, Data.GoldNum });
        Assert.Equal("800", Shown("JinBi_Num"));
        Assert.StartsWith("努力总算是有所收获", Message());
        // The list is redrawn: Hero_2 now reads level 2 and its row still shows 5/10.
        Assert.Equal(new[] { "1", "2", "1" }, All("Hero_Lv"));
        Assert.Equal("5/10", All("Hero_Slider_Num")[1]);
        Host.Command("click OK");

        // The panel went back to the first hero; the next upgrade acts on that one.
        Assert.Equal("战士", Shown("Right_Hero_Name"));
        // The default upgrade button acts on hero 1: item 2001 falls from 10 to 5 and gold from
        // 800 to 600, so at these levels an upgrade costs 5 fragments and 200 gold.
        Host.Command("click CurHero_ButtonShengJi");
        Assert.Equal(new[] { 2, 2 }, new[] { Data.GetHeroBySN(1).nLv, Data.GetHeroBySN(2).nLv });
        Assert.Equal(new[] { 5, 5, 600 }, new[] { Data.GetItemSaveData(2001).nNum, Data.GetItemSaveData(2002).nNum, Data.GoldNum });
    }

    [Theory]
    [InlineData("fragments", "你仔细瞧瞧")]
    [InlineData("gold", "你仔细瞧瞧")]
    [InlineData("cap", "侬晓得世界等级")]
    public void AnUpgradeIsRefusedShortOfFragmentsOrGoldOrAtTheCap(string strCase, string strMessage)
    {
        // Each case breaks one requirement traced in the upgrade test: 4 fragments against the 5
        // needed, 199 gold against 200, or hero 1 already at level 2, which these cases expect to
        // be the cap.
        OpenHeroWindow(() =>
        {
            if (strCase == "fragments") Data.GetItemSaveData(2001).nNum = 4;
            if (strCase == "gold") Data.m_aSaveData.nGoldNum = 199;
            if (strCase == "cap") Data.GetHeroBySN(1).nLv = 2;
        });
        // These values are taken after setup, so the check below shows that the refused upgrade
        // changed none of them.
        int nItem = Data.GetItemSaveData(2001).nNum, nGold = Data.GoldNum, nLv = Data.GetHeroBySN(1).nLv;
        Host.Command("click CurHero_ButtonShengJi");
        Assert.StartsWith(strMessage, Message());
        Assert.Equal(new[] { nItem, nGold, nLv }, new[] { Data.GetItemSaveData(2001).nNum, Data.GoldNum, Data.GetHeroBySN(1).nLv });
    }

    [Fact]
    public void TheStoryWindowAndTheTogglesShowTheirPanels()
    {
        OpenHeroWindow();
        Host.Command("click Hero_Icon 2");
        // The story window's text is the last Story_Text, since the right panel shows one too;
        // icon 2 is Hero_2 here, as no hero was removed.
        Host.Command("click Right_Hero_Details");
        Assert.Equal("    精通元素魔法的学者，擅长远程攻击。", All("Story_Text").Last());
        Host.Command("click StoryUI_ButtonBack");
        Assert.Empty(Host.FindActive<Transform>("Hero_StoryUI"));

        // Switching on first makes the following off a real change, since onValueChanged fires
        // only when the value changes; off hides the talent panel and on shows it again.
        Host.Command("toggle Toggle_TianFu on");
        Host.Command("toggle Toggle_TianFu off");
        Assert.Empty(Host.FindActive<Transform>("Right_Hero_Talent"));
        Host.Command("toggle Toggle_TianFu on");
        Assert.Single(Host.FindActive<Transform>("Right_Hero_Talent"));
    }

    [Fact]
    public void DeployingSelectsTheHeroAndTheLobbyFollowsOnBack()
    {
        OpenHeroWindow();
        // Icon 3 is Hero_3; deploying it stores SN 3, puts Hero_3 in the last Hero_Icon and
        // disables both deploy buttons for it.
        Host.Command("click Hero_Icon 3");
        Host.Command("click CurHero_ButtonShangZhen");
        Assert.Equal(3, Data.SelectHeroSN);
        Assert.Equal("Hero_3", Host.FindActive<Image>("Hero_Icon").Last().sprite.name);
        Assert.False(Host.FindActive<Button>("CurHero_ButtonShangZhen").Single().interactable);
        // Index 2 counts from 0, so this is Hero_3's card.
        Assert.False(Host.FindActive<Button>("GroupBtn_ShangZhen")[2].interactable);

        // Going back closes the window, and the lobby avatar now shows the deployed hero.
        Host.Command("click Top_Back");
        Assert.Empty(Host.FindActive<Transform>("UI_HotFix_Hero"));
        Assert.Equal("Hero_3", Host.FindActive<Image>("hero_Image_touxiang").Single().sprite.name);
    }
}
