/*
 * Checks that starting the main scene fills the shared AppData singleton with master data and the
 * ban-word list, and that the official store link is built from the application identifier. The
 * trial case flips a static flag, so it clears the flag in finally and starts the scene again,
 * leaving shared state as the other tests expect.
 */
using cfg;
using data;
using kairo.unity.ui;
using main;
using scene;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartLoadsMasterDataAndBanWords()
    {
        new MainScene().Start();
        AppData ap = AppData.GetInstance();
        Assert.Equal((4, 3, 3, 1), (ap.chipModel_.Length, ap.item_.Length, ap.mapBlock_.Length, ap.plantdata_.Length));
        Assert.Equal("研究所", ap.map_.mapChip_[1][1].GetMapBlock().name_);
        Assert.Equal("花壇", ap.map_.mapChip_[4][4].GetMapBlock().name_);
        Assert.Equal(3, StreamingData.GetInstance().banWords.Length);
    }

    [Fact]
    public void OfficialUrlNamesThePackageAndTheTrialDropsItsLastCharacter()
    {
        Application.identifier = "com.example.gamet";
        new MainScene().Start();
        MyConfig.OpenOfficialUrl();
        Assert.Equal("market://details?id=com.example.gamet", Canvas.lastUrl_);

        // With the trial flag set, the expected link is the identifier without its final
        // character.
        MyConfig.TRIAL_VERSION = true;
        try
        {
            new MainScene().Start();
            MyConfig.OpenOfficialUrl();
            Assert.Equal("market://details?id=com.example.game", Canvas.lastUrl_);
        }
        finally
        {
            MyConfig.TRIAL_VERSION = false;
            // Restarts with the flag cleared so anything set up at start matches the full version
            // again for later tests.
            new MainScene().Start();
        }
    }
}
