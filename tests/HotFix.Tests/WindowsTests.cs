/*
 * Exercises the slide-up notice queue and the common reward window directly: each is created with
 * new and driven through Init, SetData and Open on a booted host. The notice test steps 90 frames
 * by hand and records each moment the visible text changes, then checks both the order and the
 * timing. The reward test checks that the second open replaces the first list's rows.
 */
using System.Collections.Generic;
using System.Linq;
using HotFix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Windows nothing in the code opens; a caller opens them through their public members.</summary>
public class WindowsTests : World
{
    [Fact]
    public void QueuedNoticesShowOneEveryFifthOfASecondAndGoAfterTwoSeconds()
    {
        Boot(0.2f);
        Transform aParent = new GameObject("Notices").transform;
        aParent.SetParent(Host.UIRoot, false);
        string[] Shown() => aParent.Cast<Transform>().Select(t => t.GetComponent<Text>().text).ToArray();
        // The count is taken first so that the check at 213 compares only the tweens started by
        // this test.
        int nPlayed = TweenPlayer.ltPlayed.Count;
        var aSlide = new HotFixSlideUp();
        aSlide.Init();
        aSlide.SetData("first", HotFix.gameObjectType.text, aParent);
        aSlide.SetData("second", HotFix.gameObjectType.text, aParent);
        aSlide.SetData(new Sprite(), HotFix.gameObjectType.image, aParent);

        // Each change of what is shown, with the time it happened.
        var ltChanges = new List<(float, string)>();
        for (int i = 1; i <= 90; i++)
        {
            string strNow = string.Join(",", Shown());
            Host.Frame();
            // Shown is read before and after each frame, and a change is stamped with the end time
            // of frame i.
            if (string.Join(",", Shown()) != strNow)
                ltChanges.Add((i * Host.FrameTime, string.Join(",", Shown())));
        }
        Assert.Equal(new[] { "first", "first,second", "second", "" }, ltChanges.Select(c => c.Item2));
        // A notice every 0.2 s and each gone 2 s after it shows, to within a frame.
        float[] arrAt = ltChanges.Select(c => c.Item1).ToArray();
        // The four gaps are: the first notice 0.2 s after start, the second 0.2 s after the first,
        // and each one gone 2 s after it appeared. Each gap may fall at most one frame late, with
        // 0.001 slack for float rounding.
        foreach (float f in new[] { arrAt[0] - 0.2f, arrAt[1] - arrAt[0] - 0.2f, arrAt[2] - arrAt[0] - 2f, arrAt[3] - arrAt[1] - 2f })
            Assert.InRange(f, -0.001f, Host.FrameTime + 0.001f);
        Assert.Equal(new[] { "first", "second" }, TweenPlayer.ltPlayed.Skip(nPlayed).Select(o => o.GetComponent<Text>().text));
        Assert.Empty(aSlide.m_aPath);
    }

    [Fact]
    public void TheRewardWindowShowsOneRowPerEntryAndReplacesThemOnTheNextOpen()
    {
        Boot(0.2f);
        var aWindow = new HotFixCommoneRewarUILogic();
        aWindow.Init();
        string[] Rows() => Host.FindActive<Transform>("CommoneRewardUI").Single().Find("BG").Cast<Transform>()
            .Select(t => t.Find("Text (1)").GetComponent<Text>().text + " " + t.Find("Text (2)").GetComponent<Text>().text).ToArray();

        // SetData must come before Open, because the rows are built from the list given last.
        aWindow.SetData(new List<CommoneItemData> { new CommoneItemData { nSN = 2001, nNum = 3 }, new CommoneItemData { nSN = 2002, nNum = 5 } });
        aWindow.Open();
        Assert.Equal(new[] { "战士碎片 3", "法师碎片 5" }, Rows());

        aWindow.Close();
        Assert.Empty(Host.FindActive<Transform>("CommoneRewardUI"));
        aWindow.SetData(new List<CommoneItemData> { new CommoneItemData { nSN = 2003, nNum = 1 } });
        aWindow.Open();
        // A single row here shows that the two rows from the first open were not kept.
        Assert.Equal(new[] { "刺客碎片 1" }, Rows());

        bool bClicked = false;
        aWindow.OnClickEvent = () => bClicked = true;
        aWindow.OnClickButton();
        Assert.True(bClicked);
    }
}
