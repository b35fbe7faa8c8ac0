/*
 * xUnit tests of the data classes: each loads a record from packed comma text, checks its fields,
 * and round-trips saved state through in-memory byte streams. Others check sprite drawing offsets,
 * ban-word loading and the page-view path. The tests share the AppData singleton and static
 * settings, so parallel runs are turned off.
 */
using System;
using System.IO;
using System.Linq;
using data;
using java.io;
using kairo.unity.ui;
using main;
using scene;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DataTests
{
    /// <summary>
    /// Runs a Pack method into a byte buffer and returns a reader over those bytes, so UnPack reads
    /// exactly what Pack wrote.
    /// </summary>
    static ByteArrayInputStream Packed(Action<OutputStream> pack)
    {
        ByteArrayOutputStream o = new ByteArrayOutputStream();
        pack(o);
        return new ByteArrayInputStream(o.ToByteArray());
    }

    [Fact]
    public void BattleEventLoadsPacksAndShowsItsType()
    {
        // The fields are type 2 and infinity 1, then the script as UnpackDoubleArray reads it: 3
        // rows, {7,3}, {} and {9}.
        BattleEvent ev = BattleEvent.Load("2,1,3,2,7,3,0,1,9");
        Assert.Equal((2, 1), (ev.type_, ev.infinity_));
        Assert.Equal(new[] { new[] { 7, 3 }, new int[0], new[] { 9 } }, ev.script_);
        Assert.Equal(2, ev.GetEventIconFrame());

        // 70000 does not fit in 16 bits, so the round trip shows the count is kept whole.
        ev.exeNum_ = 70000;
        BattleEvent copy = BattleEvent.Load("0,0,0");
        copy.UnPack(Packed(ev.Pack));
        Assert.Equal(70000, copy.exeNum_);
    }

    [Fact]
    public void CharacterLoadsRatiosAndPacks()
    {
        Character c = Character.Load("Taro,0,3,4,2,1,5,6");
        Assert.Equal(("Taro", 0, 3, 4, 2, 1, 5, 6),
            (c.name_, c.type_, c.headID_, c.bodyID_, c.age_, c.gender_, c.generation_, c.planet_));

        c.knowledge_ = 250;
        c.nextKnowledge_ = 1000;
        c.satisfaction_ = 30;
        c.nextSatisfaction_ = 20;
        // Ratios are percentages: 250 of 1000 gives 25, and 30 of 20 gives 150, so the
        // satisfaction ratio can go above 100.
        Assert.Equal((25, 150), (c.GetKnowRatio(), c.GetSatisfactionRatio()));

        Character copy = new Character();
        copy.UnPack(Packed(c.Pack));
        Assert.Equal((250, 1000, 30, 20), (copy.knowledge_, copy.nextKnowledge_, copy.satisfaction_, copy.nextSatisfaction_));
    }

    /// <summary>
    /// Draws a character of that age and pose at 100, 200 and keeps only each DrawImage call's
    /// image and position.
    /// </summary>
    static (Image, int, int)[] Draw(int age, int pose)
    {
        Graphics g = new Graphics();
        Character.Load("Taro,0,3,4," + age + ",0,0,0").Draw(g, pose, 100, 200, 5);
        return g.calls_.Select(d => (d.img, d.x, d.y)).ToArray();
    }

    [Fact]
    public void CharacterDrawPlacesHairByAgeAndPose()
    {
        AppData ap = AppData.GetInstance();
        // Swap id 0 parts draw from the head image (headID 3) and swap id 1 from the body image
        // (bodyID 4). Swap -1 draws nothing.
        int[] hair = { 0, 0, 8, 9, 1, 2, 10, -26 };
        int[] fringe = { 0, 0, 8, 9, 1, 2, 10, -20 };
        int[] hidden = { 0, -1, 8, 9, 1, 2, 10, 0 };
        int[] body = { 0, 1, 8, 9, 1, 2, 10, 5 };
        foreach (int pose in new[] { 1, 2, 5 })
        {
            ap.resBody_.seb[pose] = new Seb(new[] { new[] { hair, fringe, hidden, body } });
        }
        Image head = ap.resHead_.img[3];
        Image skin = ap.resBody_.img[4];

        // Child pose 1 puts the hair at 110, 176, two below the plain 100+10, 200-26.
        Assert.Equal(new[] { (head, 110, 176), (head, 110, 182), (skin, 110, 205) }, Draw(Character.AGE_CHILD, 1));
        Assert.Equal(new[] { (head, 111, 175), (head, 111, 181), (skin, 110, 205) }, Draw(Character.AGE_ADULT, 1));
        Assert.Equal(new[] { (head, 109, 175), (head, 109, 181), (skin, 110, 205) }, Draw(Character.AGE_ADULT, 2));
        Assert.Equal(new[] { (head, 110, 177), (head, 110, 182), (skin, 110, 205) }, Draw(Character.AGE_OLD, 1));
        // Pose 5 draws the parts in reverse order, body first.
        Assert.Equal(new[] { (skin, 110, 205), (head, 110, 181), (head, 110, 175) }, Draw(Character.AGE_ADULT, 5));
    }

    [Fact]
    public void ChipModelLoadsCopiesAnimatesDrawsAndPacks()
    {
        // 300 read as gate becomes (sbyte)44, that is 300 minus 256.
        ChipModel chip = ChipModel.Load("7,2,1,3,300,0");
        Assert.Equal((7, "", 2, 1, 3, (sbyte)44, (sbyte)0),
            (chip.id_, chip.tag_, chip.seb_, chip.road_, chip.fenceID_, chip.gate_, chip.field_));

        chip.walkCost_ = 5;
        chip.flag_ = 1;
        chip.animFrame_ = 2;
        // The copy keeps the loaded fields but starts animFrame_, walkCost_ and flag_ at 0.
        ChipModel copy = new ChipModel(chip);
        Assert.Equal((7, "", 2, 1, 3, (sbyte)44, (sbyte)0, 0, 0, 0),
            (copy.id_, copy.tag_, copy.seb_, copy.road_, copy.fenceID_, copy.gate_, copy.field_, copy.animFrame_, copy.walkCost_, copy.flag_));

        AppData ap = AppData.GetInstance();
        int[] part = { 1, 1, 8, 9, 1, 2, 10, 5 };
        // Only the third of three frames has parts, so drawing at animFrame_ 2 makes two calls.
        // After seb_ is set to -1, nothing more is drawn.
        ap.resChip_.seb[2] = new Seb(new[] { new int[0][], new int[0][], new[] { part, part } });
        Graphics g = new Graphics();
        chip.Draw(g, 100, 200);
        Assert.Equal(new[] { ap.resChip_.img[1], ap.resChip_.img[1] }, g.calls_.Select(d => d.img));
        chip.seb_ = -1;
        chip.Draw(g, 100, 200);
        Assert.Equal(2, g.calls_.Count);
        chip.Frame();
        Assert.Equal(2, chip.animFrame_);

        // The copy, still on seb 2, steps from 0 to 1 and wraps from 2 back to 0.
        copy.Frame();
        Assert.Equal(1, copy.animFrame_);
        copy.animFrame_ = 2;
        copy.Frame();
        Assert.Equal(0, copy.animFrame_);

        copy.UnPack(Packed(chip.Pack));
        Assert.Equal(2, copy.animFrame_);
    }

    [Fact]
    public void BaseDataCheckTestsAnyBitOfTheMask()
    {
        // Check is true when flag_ shares any bit with the mask: 0110 & 1010 gives 0010, while
        // 0110 & 1001 and a zero mask give 0.
        BaseData d = new BaseData { flag_ = 0b0110 };
        Assert.True(d.Check(0b1010));
        Assert.False(d.Check(0b1001));
        Assert.False(d.Check(0));
    }

    static StreamingData LoadBanWords(bool review)
    {
        // The flag is reset after loading so later tests see the normal build.
        GameDefines.ISForShenHe = review;
        new MainScene().Start();
        GameDefines.ISForShenHe = false;
        return StreamingData.GetInstance();
    }

    [Fact]
    public void BanWordsLoadFromStreamingAssetsAndAreMasked()
    {
        StreamingData sd = LoadBanWords(true);
        Assert.True(sd.CheckIfHaveBanWord("へた"));

        // sd is the same instance, now reloaded with the normal list.
        LoadBanWords(false);
        Assert.Equal(new[] { "ばか", "あほ", "くそ" }, sd.banWords);
        Assert.False(sd.CheckIfHaveBanWord("へた"));
        // Each banned word becomes one asterisk per character. Text with none gives an empty
        // string.
        sd.ReplaceBanWord("ばかなあほ", out string masked);
        Assert.Equal("**な**", masked);
        sd.ReplaceBanWord("こんにちは", out string clean);
        Assert.Equal("", clean);

        string assets = Application.streamingAssetsPath;
        // Points the loader at a temporary folder with its own banwords.txt. The finally block
        // restores the path and reloads, so other tests see the usual list.
        Application.streamingAssetsPath = Directory.CreateTempSubdirectory().FullName;
        try
        {
            File.WriteAllText(Path.Combine(Application.streamingAssetsPath, "banwords.txt"), "ばか 、\nあほ\n");
            LoadBanWords(false);
            Assert.True(sd.CheckIfHaveBanWord("ばかなあほ"));
        }
        finally
        {
            Directory.Delete(Application.streamingAssetsPath, true);
            Application.streamingAssetsPath = assets;
            LoadBanWords(false);
        }
    }

    [Fact]
    public void PageViewReachesTheTrackerAsOnePath()
    {
        // The wrapper passes its own id and joins the two path parts with a slash.
        analytics.AnalyticsTracker.TrackPageView(false, "menu", "shop");
        Assert.Equal((false, "YOUR_PROPERTY_ID", "menu/shop"), (kairo.unity.analytics.AnalyticsTracker.lastPackageName_,
            kairo.unity.analytics.AnalyticsTracker.lastId_, kairo.unity.analytics.AnalyticsTracker.lastPath_));
    }
}
