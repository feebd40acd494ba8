/*
 * Drives the login flow end to end through the test host. It covers a networked login that fills
 * GameData and hands over to the main game, reuse of one account per device, a reply code other
 * than 200, a login the server refuses, pushed item and skill updates, and the offline path.
 * Results are read back through the GameData singleton and the host's list of active UI objects.
 * Switches on Host.Login and PublicConst have to be set before Boot or LogIn runs, because the
 * boot reads them.
 */
using System.Collections.Generic;
using HotFix;
using Proto.HotFix;
using UnityEngine.UI;
using Xunit;

public class LoginTests : World
{
    private static GameData Data { get { return Singleton<GameData>.Instance; } }

    [Fact]
    public void LoginOverTheNetworkFillsGameDataAndMovesToTheMainGame()
    {
        // The values below are 1000 gold, 100 diamonds, 8 skills, 3 heroes and 10 of item 2001.
        // Checking 1000 gold here against 5000 in the refusal and offline tests is how these tests
        // tell server data apart from data that never came from the server.
        LogIn();
        Assert.NotNull(Current<HotFixMainGameSceneLogic>());
        Assert.Empty(Host.FindActive<Text>("Text_Tips"));
        Assert.Equal(1000, Data.GoldNum);
        Assert.Equal(100, Data.DiamondNum);
        Assert.Equal(8, Data.m_aSaveData.ltUnLoackSkillLv.Count);
        AssertSkillsAsSent();
        Assert.Equal(new List<int> { 1001, 1002, 1003, 1004 }, Data.GetCurSelectSkill());
        Assert.Equal(3, Data.m_aSaveData.ltHeroSaveData.Count);
        Assert.Equal(1, Data.SelectHeroSN);
        Assert.Equal(10, Data.GetItemSaveData(2001).nNum);
        Assert.Equal(2, Data.m_aSaveData.m_aChuangguanLv.nLv);

        // Going back to the login scene and entering again checks that a second pass leaves the
        // skill data equal to what was sent. The comparison is list by list, so any duplicates
        // added by the second pass would fail it.
        Host.Command("scene 2");
        WaitFor(() => Host.FindActive<Button>("Text_EnterBtn").Count > 0);
        Host.Command("click Text_EnterBtn");
        WaitFor(() => Current<HotFixMainGameSceneLogic>() != null);
        AssertSkillsAsSent();
    }

    /// <summary>Each skill's talents and the unlocked list are what the game server sent.</summary>
    private static void AssertSkillsAsSent()
    {
        // The account is looked up by the open id GameData now holds, so the comparison is against
        // the record sent for this very player.
        var aSent = Host.Game.Accounts.GetByOpenId(Data.GetOpenId()).aData;
        // Talents are compared as ordered (sn, step) pairs, so both the order and the steps must
        // match, not just which talents are present.
        foreach (var aSkill in aSent.skills)
            Assert.Equal(aSkill.talents.ConvertAll(t => (t.sn, t.step)), Data.GetTalentDataBySkillSN(aSkill.sn).ConvertAll(t => (t.nTalentSN, t.nStep)));
        // The unlocked list from the server is expected in ltRandomSkill, not in ltUnLoackSkillLv.
        Assert.Equal(aSent.unlockSkills, Data.m_aSaveData.ltRandomSkill);
    }

    [Fact]
    public void TheSameDeviceGetsTheSameAccount()
    {
        LogIn();
        long nOpenId = Data.GetOpenId();
        int nAccounts = Host.Game.Accounts.Count;
        // The open id and the account count are unchanged after the restart and second login. That
        // shows the device was matched to the existing account instead of a new one being created.
        Restart();
        LogIn();
        Assert.Equal(nOpenId, Data.GetOpenId());
        Assert.Equal(nAccounts, Host.Game.Accounts.Count);
    }

    [Fact]
    public void AReplyOtherThan200LeavesTheEnterButtonHidden()
    {
        // Forces the next login reply to carry code 500. The WaitFor below relies on the value
        // going back to 0 as the sign that the reply was handled.
        Host.Login.nForceCode = 500;
        Boot(1f);
        WaitFor(() => Host.Login.nForceCode == 0);
        Host.Wait(0.5f);
        // After the 500 reply the tip text stays up and the enter button never appears.
        Assert.Single(Host.FindActive<Text>("Text_Tips"));
        Assert.Empty(Host.FindActive<Button>("Text_EnterBtn"));
    }

    [Fact]
    public void ALoginTheServerRefusesEndsInADisconnectAndNoData()
    {
        Boot(0.2f);
        WaitFor(() => Host.FindActive<Button>("Text_EnterBtn").Count > 0);
        // Changing the player id after the enter button appears makes the login differ from the
        // stored account, and this test expects the server to refuse it.
        Data.SetPId(Data.GetPId() + 1);
        bool bDisconnected = false;
        Host.Command("click Text_EnterBtn");
        // Pumps the TCP socket by hand, at most 100 times 20 ms (about two seconds). It passes the
        // game's own connect and message handlers, plus a disconnect handler that records the drop
        // before forwarding it.
        for (int i = 0; i < 100 && !bDisconnected; i++)
        {
            System.Threading.Thread.Sleep(20);
            NetEngine.TcpSocket.Instance.Tick(U3DToHotFixHelp.OnHandleConnected, U3DToHotFixHelp.OnHandleMessage, () =>
            {
                bDisconnected = true;
                U3DToHotFixHelp.OnHandleDisconnect();
            });
        }
        Assert.True(bDisconnected);
        Host.Wait(0.3f);
        // After the drop the game stays on the login scene and gold stays at 5000, so no server
        // data was applied.
        Assert.NotNull(Current<HotFixLoginSceneLogic>());
        Assert.Equal(5000, Data.GoldNum);
    }

    [Fact]
    public void ItemAndSkillUpdatesChangeGameData()
    {
        // Messages go straight into OnHandleMessage without any login, encoded with the same
        // helper the game uses for outgoing messages.
        var aItems = new ItemUpdate_S2C();
        aItems.ItemInfoData.Add(new ItemInfoVO { Sn = 2002, Num = 42 });
        U3DToHotFixHelp.OnHandleMessage(new NetEngine.MSGProtoBuf { IntMsgId = (int)HotFixCmdEnum.ItemUpdateS2C, Bytes = HotFixTools.NetMessageToBytes(aItems) });
        Assert.Equal(42, Data.GetItemSaveData(2002).nNum);

        var aSkills = new SkillUpdate_S2C();
        var aSkill = new SkillInfoVO { Sn = 1005, Lv = 4, Num = 7, BreakLv = 1, SoltNum = 2 };
        aSkill.TalentData.Add(new SubTalentDataVO { NTalentSN = 3010, NStep = 3 });
        aSkills.SkillInfoData.Add(aSkill);
        U3DToHotFixHelp.OnHandleMessage(new NetEngine.MSGProtoBuf { IntMsgId = (int)HotFixCmdEnum.SkillUpdateS2C, Bytes = HotFixTools.NetMessageToBytes(aSkills) });
        Assert.Equal(4, Data.GetSkillLvBySN(1005));
        Assert.Equal(7, Data.GetSkillCardNumBySN(1005));
        Assert.Equal(1, Data.GetSkillBreakLvBySN(1005));
        Assert.Equal(3, Data.GetTalentDataBySkillSN(1005).Find(t => t.nTalentSN == 3010).nStep);
    }

    [Fact]
    public void OfflineTheEnterButtonShowsAtOnceAndGoesToTheMainGame()
    {
        // With bUseNet false the forced 500 code must have no effect: the enter button works right
        // after boot and leads to the main game with the 5000 gold that needs no server.
        PublicConst.bUseNet = false;
        Host.Login.nForceCode = 500;
        Boot(0.3f);
        Host.Command("click Text_EnterBtn");
        Host.Wait(0.1f);
        Host.Login.nForceCode = 0;
        Assert.NotNull(Current<HotFixMainGameSceneLogic>());
        Assert.Equal(5000, Data.GoldNum);
    }
}
