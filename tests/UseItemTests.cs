/*
 * Drives the item-use screen of SubForm through AppData.Frame with simulated key pulses. Each test
 * calls Open, which starts MainScene first, so it begins from the data Start loads. The shared
 * AppData singleton holds the map, the items and the current form. Open installs a SubForm for one
 * map chip, UseItem moves the cursor, selects and steps frames until the screen returns to the
 * list, and Figures reads the chip's four values for comparison.
 */
using data;
using form;
using kairo.unity.ui;
using main;
using scene;
using Xunit;

public class UseItemTests
{
    static AppData ap_ = AppData.GetInstance();

    static SubForm Open(int x, int y)
    {
        new MainScene().Start();
        SubForm form = new SubForm(ap_.map_.mapChip_[y][x]);
        ap_.form_ = form;
        return form;
    }

    static void Frame(int keys)
    {
        // Keys are set as a pulse before each frame; 0 advances a frame with no key pressed.
        ap_.gc_.SetKeyPulse(keys);
        ap_.Frame();
    }

    /// <summary>
    /// Picks the item at that place in the list and plays the screen until it shows the list again.
    /// </summary>
    static void UseItem(SubForm form, int index)
    {
        // workInts_[0] acts as the list cursor, and each down pulse moves it until it reaches
        // index.
        while (form.workInts_[0] < index)
            Frame(Canvas.KEY_DOWN);
        Frame(Canvas.KEY_SELECT);
        // winExeState_ 1 means the use sequence is still running. At step 4 the right soft key
        // dismisses the result, and the 1000-frame cap keeps a stuck screen from looping forever
        // before the assertion fails.
        for (int i = 0; i < 1000 && form.winExeState_ == 1; i++)
            Frame(form.useItemStep_ == 4 ? Canvas.KEY_SOFT2 : 0);
        Assert.Equal(0, form.winExeState_);
        Assert.Same(form, ap_.form_);
    }

    static (int, int, int, int) Figures(SubForm form)
    {
        // Order is running cost, look price, satisfaction, knowledge.
        return (form.workChip_.runningCost_, form.workChip_.lookPrice_, form.workChip_.satisfaction_, form.workChip_.knowledge_);
    }

    [Fact]
    public void ItemChangesFiguresByFitAndClubLimit()
    {
        SubForm lab = Open(1, 1);
        Assert.Equal((100, 50, 10, 5), Figures(lab));

        // good fit: helpful changes doubled, harmful ones halved
        UseItem(lab, 0);
        Assert.Equal((105, 60, 40, 5), Figures(lab));
        Assert.Equal(2, ap_.item_[0].GetHaveNum());

        // club-limited with a bad fit: harmful changes dropped, helpful ones halved
        UseItem(lab, 1);
        Assert.Equal((105, 60, 40, 10), Figures(lab));
        // blockIndex_ is still 0, so the club-limited item did not change the block.
        Assert.Equal(0, lab.workChip_.blockIndex_);
    }

    [Fact]
    public void LevelUpRuleTurnsTheLabIntoTheNextBlock()
    {
        SubForm lab = Open(1, 1);
        UseItem(lab, 0);
        // the second use works at 80%: satisfaction 40 + 24 reaches the rule's 60
        UseItem(lab, 0);

        Assert.Equal((109, 68, 64, 5), Figures(lab));
        Assert.Equal("大研究所", lab.workChip_.GetMapBlock().name_);
        Assert.Equal(2, lab.workChip_.itemUseNum_[0]);
        // The new block covers the 2x2 area from (1,1) to (2,2), and every chip in it gets block 1
        // and chip id 2.
        for (int y = 1; y <= 2; y++)
        {
            for (int x = 1; x <= 2; x++)
            {
                Assert.Equal((1, 2), (ap_.map_.mapChip_[y][x].blockIndex_, ap_.map_.mapChip_[y][x].chip_.id_));
            }
        }
    }

    [Fact]
    public void FlowerBedFindsThePlantOnce()
    {
        SubForm bed = Open(4, 4);
        UseItem(bed, 2);
        Assert.Equal(0, bed.useItemFindSeed_);
        Assert.Equal("ひまわりを発見した", bed.useItemStr_);
        Assert.Equal(0, ap_.plantdata_[0].findFlag_);

        UseItem(bed, 2);
        // On a second use nothing is found: the seed is int.MinValue and the use is flagged as
        // having no effect.
        Assert.Equal(int.MinValue, bed.useItemFindSeed_);
        Assert.True(bed.useItemNoEffect_);
        Assert.Equal((20, 10, 5, 0), Figures(bed));
    }

    [Fact]
    public void ScreenClosesWithNoItemHeldAndOnTheRightSoftKey()
    {
        Open(1, 1);
        // Cleared first so the assertion below proves that closing the form sets it.
        ap_.frmGame_.resetOffscreen_ = false;
        // The left soft key leaves the form open.
        Frame(Canvas.KEY_SOFT1);
        Assert.NotNull(ap_.form_);
        Frame(Canvas.KEY_SOFT2);
        Assert.Null(ap_.form_);
        Assert.True(ap_.frmGame_.resetOffscreen_);

        // Empties every item stack by adding the negative of its count.
        foreach (Item item in ap_.item_)
            item.AddNum(-item.GetHaveNum());
        ap_.form_ = new SubForm(ap_.map_.mapChip_[1][1]);
        // With nothing held, a single frame closes the new form.
        Frame(0);
        Assert.Null(ap_.form_);
    }

    [Fact]
    public void ScrollControlKeepsCursorAndTopWithinTheList()
    {
        // ScrollControl reads the pulsed key and returns the new cursor and top for cursor, top,
        // count and visible rows. The last flag wraps from one end to the other. For example, down
        // from cursor 5 with top 0 and six rows moves to 6, past the last visible row, so top
        // becomes 1.
        ap_.gc_.SetKeyPulse(Canvas.KEY_DOWN);
        Assert.Equal(new[] { 6, 1 }, AppData.ScrollControl(5, 0, 8, 6, false));
        Assert.Equal(new[] { 7, 2 }, AppData.ScrollControl(7, 2, 8, 6, false));
        Assert.Equal(new[] { 0, 0 }, AppData.ScrollControl(7, 2, 8, 6, true));

        ap_.gc_.SetKeyPulse(Canvas.KEY_UP);
        Assert.Equal(new[] { 0, 0 }, AppData.ScrollControl(0, 0, 8, 6, false));
        Assert.Equal(new[] { 7, 2 }, AppData.ScrollControl(0, 0, 8, 6, true));
        // Up from cursor 3 with top 3 moves to 2, above the visible rows, so top follows it to 2.
        Assert.Equal(new[] { 2, 2 }, AppData.ScrollControl(3, 3, 8, 6, false));
    }
}
