/*
 * Checks main-game scene logic through host commands. The tests cover swapping scene logics and
 * which one runs its init, the loading screen's progress bar and its reuse, the menu's attribute,
 * talent and settings tabs, the game-over button, and the item drop weight calculation. The menu
 * is seen opening and closing through the pause command it issues. LastPause reads that command
 * from CommandManager's history, where 1 means paused and -1 means resumed. Tests start either
 * from a full LogIn or from a bare Boot.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HotFix;
using UnityEngine.UI;
using Xunit;

public class MainGameTests : World
{
    private static List<string> Texts(string strName) { return Host.FindActive<Text>(strName).ConvertAll(t => t.text); }
    /// <summary>
    /// Takes the newest Cmd_PauseGame in the history. Last() throws when there is none, so call
    /// this only after the menu has issued one.
    /// </summary>
    private static int LastPause() { return Singleton<CommandManager>.Instance.ltHistory.OfType<Cmd_PauseGame>().Last().nPause; }

    [Fact]
    public void SceneSwitchReleasesTheOldLogicAndInitRunsOnlyForTheNamedType()
    {
        LogIn();
        var aMain = Current<HotFixMainGameSceneLogic>();
        Assert.Empty(Host.FindActive<Button>("MainMenu_ButtonBack"));
        Host.Command("menu");
        Assert.Single(Host.FindActive<Button>("MainMenu_ButtonBack"));
        // Switching to the login scene while the menu is open must release the main game's menu
        // logic, remove its back button and resume with -1.
        Host.Command("scene 2");
        var aLogin = Current<HotFixLoginSceneLogic>();
        Assert.NotNull(aLogin);
        Assert.Null(aMain.m_aHotFixMainMenuUILogic);
        Assert.Empty(Host.FindActive<Button>("MainMenu_ButtonBack"));
        Assert.Equal(-1, LastPause());
        // A short wait lets the login logic queue its delayed timers. Leaving the scene must then
        // empty both the active and the cached timer lists.
        Host.Wait(0.05f);
        Assert.NotEmpty(aLogin.ltDelayTimeData);
        Host.Command("scene 3");
        Assert.Empty(aLogin.ltDelayTimeData.Concat(aLogin.ltCacheDelayTimeData));
        Assert.NotNull(Current<HotFixLobbySceneLogic>());
        Host.Wait(2f);
        Assert.Single(Host.FindActive<Button>("hero_Button"));
        Assert.Equal(HotFixT_LogicSceneType.E_Lobby, PublicConst.m_eCurLogicSceneType);
        // Sets the copy scene type by hand, then loads scenes by name. Loading Login and
        // MainGame_WuJin must leave the type alone, while loading Lobby resets it to the lobby
        // type.
        PublicConst.m_eCurSceneType = T_CopeSceneType.BreakSkill;
        U3DToHotFixHelp.OnSceneLoaded("Login");
        U3DToHotFixHelp.OnSceneLoaded("MainGame_WuJin");
        Assert.Equal(T_CopeSceneType.BreakSkill, PublicConst.m_eCurSceneType);
        U3DToHotFixHelp.OnSceneLoaded("Lobby");
        Assert.Equal(T_CopeSceneType.CopeSceneType_Lobby, PublicConst.m_eCurSceneType);
        // Entering the main game again builds a fresh menu logic and removes the lobby's hero
        // button.
        Host.Command("scene 0");
        Assert.NotNull(Current<HotFixMainGameSceneLogic>().m_aHotFixMainMenuUILogic);
        Assert.Empty(Host.FindActive<Button>("hero_Button"));
    }

    [Fact]
    public void LoadingFillsOverItsTimeAndIsReused()
    {
        Boot(1f);
        // The loading text must be one of the design tips.
        Host.Command("loading on");
        Assert.True(PublicConst.bShowLoading);
        Assert.Contains(Texts("Text").Single(), Singleton<GameRunTimeData>.Instance.m_aDesign.Tips);
        // Half a second in, the slider should be near 0.5; the 0.45 to 0.6 window allows for frame
        // timing. A second later it must be full, so the fill takes about one second.
        Host.Wait(0.5f);
        var aSlider = Host.FindActive<Slider>("Slider").Single();
        Assert.InRange(aSlider.value, 0.45f, 0.6f);
        Host.Wait(1f);
        Assert.Equal(1f, aSlider.value);
        Host.Command("loading off");
        Assert.False(PublicConst.bShowLoading);
        Assert.Empty(Host.FindActive<Slider>("Slider"));
        // Showing loading again reuses the same Slider object, reset to near zero.
        Host.Command("loading on");
        Assert.Same(aSlider, Host.FindActive<Slider>("Slider").Single());
        Assert.True(aSlider.value < 0.1f);
    }

    [Fact]
    public void MenuTabsFillFromThePlayerDataAndSettingsStoreTheirValues()
    {
        LogIn();
        var aGameData = Singleton<GameData>.Instance;
        // Adds a second copy of talent 3001 to skill 1001 in group 0, which the talent tab is
        // expected to show as ×2.
        aGameData.AddTalentToSkill(0, 1001, 3001, 1);
        var ltBuff = Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.m_ltAllSpecialBuffData;
        // A copy of the first buff with the same SN and name must merge into one ×2 row. Six more
        // distinct buffs make the list long enough to need an extra line in the talent tab.
        ltBuff.Add(new SpecialBuffData { m_nSN = ltBuff[0].m_nSN, m_strBuffName = ltBuff[0].m_strBuffName });
        for (int i = 0; i < 6; i++)
            ltBuff.Add(new SpecialBuffData { m_nSN = 100 + i, m_strBuffName = "b" + i });
        Host.Command("menu");
        Assert.Equal(1, LastPause());
        // The attribute tab lists ten values in a fixed order, with percent signs where the stat
        // is a rate.
        Assert.Equal(new[] { "550", "50", "100", "5%", "150%", "100%", "5", "0%", "10%", "0%" }, Texts("ShuXing_CurValue"));
        var ltName = Texts("ShuXing_Name");
        Assert.Equal(Localization.Get("IDS_HeroAtt_ShengMing"), ltName[0]);
        Assert.Equal(Localization.Get("IDS_HeroAtt_XiXue"), ltName[9]);

        Host.Command("toggle Toggle_TianFu on");
        var aMenu = Current<HotFixMainGameSceneLogic>().m_aHotFixMainMenuUILogic;
        // skills 1001..1004, the buff row, and the row its NewLineEvent adds at the ninth buff
        Assert.Equal(6, aMenu.m_ltHotFixTianFuItem.Count);
        Assert.Equal("Skill_1001", Host.FindActive<Image>("Icon_RealIcon")[0].sprite.name);
        Assert.False(aMenu.m_ltHotFixTianFuItem[5].m_aSkill_Icon.activeSelf);
        var ltTalent = Texts("Talent_Name");
        Assert.Equal("天罚增幅×2", ltTalent[0]);
        Assert.Contains(ltBuff[0].m_strBuffName + "×2", ltTalent);
        Assert.Equal(9 + 8, ltTalent.Count); // buff rows, and two talents each of skills 1001..1004 as the server sent

        // Sets the stored flags first so the three settings toggles open as on, off, on. The
        // listeners are registered before any toggle changes so they catch every command sent.
        aGameData.OpenBG = true;
        aGameData.m_aSaveData.bShake = false;
        aGameData.m_aSaveData.bOpenSound = true;
        var ltCmd = new List<HotFixIEngineCommandData>();
        HotFixSingleton<HotFixCommandManager>.Instance.VAddListener(ltCmd.Add, HotFixCommandType.CmdType_OpenBG);
        HotFixSingleton<HotFixCommandManager>.Instance.VAddListener(ltCmd.Add, HotFixCommandType.CmdType_OpenSound);
        Host.Command("toggle Toggle_SheZhi on");
        Assert.Equal(new[] { true, false, true }, aMenu.m_ltSheZhiToggles.Select(t => t.isOn));
        // Each toggle writes its flag into the save data, and the save file text shows it is
        // written to disk at once. Each also flips its on/off image pair, and the two sound
        // toggles send Cmd_OpenBG or Cmd_OpenSound carrying the new state.
        Host.Command("toggle SheZhi_ToggleZhenDong on");
        Host.Command("toggle SheZhi_ToggleBGM off");
        Host.Command("toggle SheZhi_ToggleYinXiao off");
        Assert.True(aGameData.m_aSaveData.bShake);
        Assert.Contains("\"bShake\":true", File.ReadAllText(GameData.SaveFilePath));
        Assert.False(aGameData.OpenBG);
        Assert.False(aGameData.m_aSaveData.bOpenSound);
        Assert.True(aMenu.m_ltToggleZhenDong[0].activeSelf && !aMenu.m_ltToggleZhenDong[1].activeSelf);
        Assert.True(!aMenu.m_ltToggleBGM[0].activeSelf && aMenu.m_ltToggleBGM[1].activeSelf);
        Assert.False(ltCmd.OfType<Cmd_OpenBG>().Last().bOpen);
        Assert.False(ltCmd.OfType<Cmd_OpenSound>().Last().bOpen);

        // Back closes the menu and resumes with -1.
        Host.Command("click MainMenu_ButtonBack");
        Assert.Empty(Host.FindActive<Button>("MainMenu_ButtonBack"));
        Assert.Equal(-1, LastPause());
    }

    [Fact]
    public void GameOverGoesToTheLobbyUnlessTheSceneLoops()
    {
        LogIn();
        // With THIEVESTOWER as the scene type, game over sends exactly one Cmd_TiaoLou and stays
        // in the main game. With E_CopeSceneType_WuJin it goes to the lobby and resumes.
        PublicConst.m_eCurSceneType = T_CopeSceneType.THIEVESTOWER;
        Host.Command("menu");
        Host.Command("click SheZhi_ButtonGameOver");
        Assert.Single(Singleton<CommandManager>.Instance.ltHistory.OfType<Cmd_TiaoLou>());
        Assert.NotNull(Current<HotFixMainGameSceneLogic>());
        Assert.Empty(Host.FindActive<Button>("SheZhi_ButtonGameOver"));
        PublicConst.m_eCurSceneType = T_CopeSceneType.E_CopeSceneType_WuJin;
        Host.Command("menu");
        Host.Command("click SheZhi_ButtonGameOver");
        Assert.NotNull(Current<HotFixLobbySceneLogic>());
        Assert.Equal(-1, LastPause());
    }

    [Fact]
    public void ItemDropWeightsForARowTheZeroBranchesAndNoRow()
    {
        var aData = Singleton<GameRunTimeData>.Instance;
        // row (1,1): skill 10 with values 1/2; high-level 3 with values 1/0; step 1, 10 layers, layer 5:
        // 10 * 0.3 * (10 + 5) / (100 * 1.5 + 5) / (5 monsters * 1)
        string strOut = Host.Command("drop 1 1 10 5 5 5");
        // The printed skill line is rounded, while ltSkillDropW keeps full values. The first is 10
        // * 0.3 * 15 / 155 / 5 = 45 / 155 / 5 ≈ 0.058065, the second is half of that, and the last
        // is 1.
        Assert.Contains("skill: 0.0581, 0.029, 1", strOut);
        Assert.Equal(new[] { 0.058065f, 0.029032f, 1f }, aData.ltSkillDropW.Select(f => (float)System.Math.Round(f, 6)));
        // A high-level entry whose value is 0 gets weight 0 rather than a scaled one.
        Assert.Equal(0f, aData.ltHigLvItemDropW[1]);
        // row (1,2): 0 monsters count as 5
        Host.Command("drop 1 2 10 5 0 3");
        // The same formula applies with 12 where row (1,1) had 10 and the zero monster count taken
        // as 5: 12 * 0.3 * 15 / 155 / 5 ≈ 0.0697.
        Assert.Equal(12 * 0.3f * 15f / 155f / 5f, aData.ltSkillDropW[0], 5);
        var ltGold = aData.ltGoldDropW;
        // Row (9,9) has no data, so the command leaves the existing gold weight list in place as
        // the very same object.
        Host.Command("drop 9 9 10 5 5 5");
        Assert.Same(ltGold, aData.ltGoldDropW);
    }
}
