/*
 * Checks the static setting classes: values set through their properties survive Save followed by
 * Update, keys missing from the file give the built-in defaults, and HotKey turns a stored key
 * string into readable text. Each test that touches settings first calls TestEnv.Init, which
 * points the settings folder at a temporary directory and reloads every setting class. Replacing
 * Data with a Settings over a file that does not exist starts a class from empty keys.
 */
using System;
using System.Drawing;
using System.IO;
using GMusicBox.Core;
using GMusicBox.Core.Setting;
using Xunit;

namespace GMusicBox.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void LyricShowSettingsRoundTripThroughTheirFile()
        {
            TestEnv.Init();
            // Data starts from empty keys, so only the values set below are present; the later
            // assertion checks that LyricShowSetting.FileName itself was written.
            LyricShowSetting.Data = new Settings(LyricShowSetting.FileName + ".none");
            LyricShowSetting.DTextColor = Color.FromArgb(12, 34, 56);
            LyricShowSetting.DHTextColor1 = Color.FromArgb(200, 100, 0);
            LyricShowSetting.DFont = "宋体,12,1";
            // Writes the raw "80%" through the indexer, bypassing the setter, so the getter must
            // turn the percent form into 0.8.
            LyricShowSetting.Data["DOpacity"] = "80%";
            LyricShowSetting.Save();

            // Update reloads from the file, so the reads below show what Save wrote.
            LyricShowSetting.Update();
            // FileName is built with backslashes, which are turned into '/' before the file check.
            Assert.True(File.Exists(LyricShowSetting.FileName.Replace('\\', '/')));
            // Colors are compared with ToArgb because Color equality also compares whether a color
            // is named.
            Assert.Equal(Color.FromArgb(12, 34, 56).ToArgb(), LyricShowSetting.DTextColor.ToArgb());
            Assert.Equal(Color.FromArgb(200, 100, 0).ToArgb(), LyricShowSetting.DHTextColor1.ToArgb());
            Assert.Equal("宋体,12,1", LyricShowSetting.DFont);
            Assert.Equal(0.8, LyricShowSetting.DOpacity, 6);
            // The setter writes the plain fraction, which reads back the same.
            LyricShowSetting.DOpacity = 0.5;
            Assert.Equal(0.5, LyricShowSetting.DOpacity, 6);
        }

        [Fact]
        public void EmptyKeysFallBackToTheDefaults()
        {
            TestEnv.Init();
            // The file sits in a folder that does not exist, so every key reads as an empty
            // string.
            LyricShowSetting.Data = new Settings("/nonexistent/none.xml");
            MainSetting.Data = new Settings("/nonexistent/none.xml");
            StandardSetting.Data = new Settings("/nonexistent/none.xml");
            FXSetting.Data = new Settings("/nonexistent/none.xml");

            Assert.Equal("", MainSetting.Data["Volume"]);
            Assert.Equal("幼圆,25,1", LyricShowSetting.DFont);
            Assert.Equal(1d, LyricShowSetting.DOpacity);
            Assert.True(Helper.EqualsColor(Color.Yellow, LyricShowSetting.DHTextColor));
            Assert.Equal(0.5, MainSetting.Volume);
            Assert.Equal(1, MainSetting.LoopMode);
            Assert.Equal(new[] { -1, -1, -1 }, MainSetting.LastPlay);
            Assert.Equal(200, StandardSetting.CacheMax);
            Assert.Equal(0, StandardSetting.CloseEvent);
            Assert.Empty(FXSetting.EnabledDsp);
            // Seven hotkey slots, each one a key string HotKey can show.
            string[] keys = StandardSetting.HotKeys.Split('|');
            // All hotkey slots are kept in one string, with '|' between them.
            Assert.Equal(7, keys.Length);
            Assert.All(keys, k => Assert.NotEqual("", HotKey.GetHotKeyString(k)));
        }

        [Fact]
        public void MainSettingArraysAndPointRoundTrip()
        {
            TestEnv.Init();
            // Init without fresh reuses the current folder, so Save writes there and Update reads
            // the same file back.
            MainSetting.LastPlay = new[] { 0, 2, 5 };
            MainSetting.LastSelected = new[] { 1, 3 };
            MainSetting.LastDesktopLyricLocation = new Point(-20, 700);
            MainSetting.Volume = 0.35;
            MainSetting.Save();
            MainSetting.Update();
            Assert.Equal(new[] { 0, 2, 5 }, MainSetting.LastPlay);
            Assert.Equal(new[] { 1, 3 }, MainSetting.LastSelected);
            Assert.Equal(new Point(-20, 700), MainSetting.LastDesktopLyricLocation);
            Assert.Equal(0.35, MainSetting.Volume);
        }

        [Fact]
        public void HotKeyStringsShowModifiersAndKey()
        {
            // The fields are Ctrl, Shift, Alt and then a key code: the first and third are True,
            // and 65 is A, which gives "Ctrl + Alt + A".
            Assert.Equal("Ctrl + Alt + A", HotKey.GetHotKeyString("True,False,True,65"));
            Assert.Equal("Shift + 1", HotKey.GetHotKeyString("False,True,False,49"));
            Assert.Equal("F5", HotKey.GetHotKeyString("False,False,False,116"));
            // A modifier on its own is no shortcut.
            Assert.Equal("", HotKey.GetHotKeyString("True,False,False,17"));
        }
    }
}
