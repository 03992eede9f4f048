/*
 * Exercises BassEngine on silent MP3 files that Mp3 writes into fresh paths from NewFile. Each
 * test builds its own engine, drives it through Load, Play, Pause, Position, Volume, Mute and the
 * effect calls, and frees it with Free. It then reads the result from the engine or straight from
 * the channel through Bass.BASS_ChannelGetAttribute and Bass.GetChannelFX, which needs Handle set
 * by a Load first. The effect test relies on effects and equalizer gains set before or between
 * loads being applied again to each stream Load creates. Mp3 and NewFile are internal so other
 * test classes build their song files the same way.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BassStandIn;
using GMusicBox.Core;
using Xunit;

namespace GMusicBox.Tests
{
    public class BassEngineTests
    {
        /// <summary>
        /// Appends silent MP3 frames (MPEG-1 Layer III, 32 kbps, 48 kHz, mono: 24 ms each), as the
        /// music service stand-in serves songs.
        /// </summary>
        internal static string Mp3(string path, int frames)
        {
            // Append mode creates the file when the name from NewFile does not exist yet and grows
            // it otherwise; FileShare.ReadWrite lets others open the file while it is written.
            using (FileStream fs = new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                for (int i = 0; i < frames; i++)
                {
                    // Each frame is 4 header bytes plus 92 zero bytes, 96 in all, the frame length
                    // for 32 kbps at 48 kHz (144 × 32000 / 48000); 125 frames then last 125 × 24
                    // ms = 3 s.
                    fs.Write(new byte[] { 0xFF, 0xFB, 0x14, 0xC0 }, 0, 4);
                    fs.Write(new byte[92], 0, 92);
                }
            return path;
        }

        internal static string NewFile()
        {
            // A GUID in "N" format (32 hex digits, no dashes) gives each call a new name in the
            // test directory, so Mp3 always starts on an empty file.
            return Path.Combine(Directory.CreateDirectory(TestEnv.Init()).FullName, Guid.NewGuid().ToString("N") + ".mp3");
        }


        [Fact]
        public void PlaysPausesAndSeeks()
        {
            BassEngine be = new BassEngine(IntPtr.Zero);
            be.Load(Mp3(NewFile(), 125), "歌");
            be.Play();
            Assert.Equal(BassPlayState.Playing, be.PlayState);
            be.Pause();
            Assert.Equal(BassPlayState.Paused, be.PlayState);
            // Seeking while paused: 2 s lies inside the 3 s file, and Position must read back
            // within 0.001 s.
            be.Position = TimeSpan.FromSeconds(2);
            Assert.Equal(2.0, be.Position.TotalSeconds, 3);
            be.Free();
        }

        [Fact]
        public void PlayingToTheEndRaisesMusicEnded()
        {
            BassEngine be = new BassEngine(IntPtr.Zero);
            be.Load(Mp3(NewFile(), 84), "歌");
            string states = "";
            be.PlayStateChanged += (s, e) => states += be.PlayState + " ";
            be.Play();
            // 84 frames last 84 × 24 ms ≈ 2.02 s, well inside the 5000 ms allowed for the end.
            TestEnv.Pump(() => be.PlayState == BassPlayState.MusicEnded, 5000);
            // Exactly two changes, read at the time of each event: one from Play and one at the
            // end, none doubled or missing.
            Assert.Equal("Playing MusicEnded ", states);
            // Play at once after a seek to the start, as the single-song loop does.
            be.Position = TimeSpan.Zero;
            // After MusicEnded, Play from position zero must start the stream again, and 100 ms
            // later it must still be Playing.
            be.Play();
            TestEnv.Pump(100);
            Assert.Equal(BassPlayState.Playing, be.PlayState);
            be.Free();
        }

        [Fact]
        public void VolumeAndMuteActOnTheChannel()
        {
            BassEngine be = new BassEngine(IntPtr.Zero);
            // The volume is set before any stream exists and must be carried onto the channel that
            // Load creates.
            be.Volume = 0.4;
            be.Load(Mp3(NewFile(), 10), "歌");
            Func<float> channelVolume = () =>
            {
                float v = -1;
                Bass.BASS_ChannelGetAttribute(be.Handle, BASSAttribute.BASS_ATTRIB_VOL, ref v);
                return v;
            };
            Assert.Equal(0.4f, channelVolume());
            // Mute zeroes the channel volume but keeps Volume at 0.4; a Volume set while muted
            // stays off the channel until Mute is cleared.
            be.Mute = true;
            Assert.Equal(0f, channelVolume());
            Assert.Equal(0.4, be.Volume);
            be.Volume = 0.6;
            Assert.Equal(0f, channelVolume());
            be.Mute = false;
            Assert.Equal(0.6f, channelVolume());
            // Volume 0 reads as muted without the mute switch.
            be.Volume = 0;
            Assert.True(be.Mute);
            be.Free();
        }

        [Fact]
        public void EffectsAndEqualizerFollowOntoEachNewStream()
        {
            BassEngine be = new BassEngine(IntPtr.Zero);
            string file = Mp3(NewFile(), 10);
            // The second AddDSP of the same name must not add a second echo, as the count of 1
            // below checks.
            be.AddDSP("Echo");
            be.AddDSP("Echo");
            // Band 3 at +6 is set before the first Load and has to appear on every stream Load
            // creates.
            be.SetEQ(3, 6);
            be.Load(file, "歌");
            // Reverb goes onto a live stream; the second Load must then rebuild echo, reverb and
            // the equalizer on the new channel.
            be.AddDSP("Reverb");
            be.Load(file, "歌");
            var fx = Bass.GetChannelFX(be.Handle);
            Assert.Equal(1, fx.Count(f => f.Value == BASSFXType.BASS_FX_DX8_ECHO));
            Assert.Equal(1, fx.Count(f => f.Value == BASSFXType.BASS_FX_DX8_REVERB));
            // The equalizer shows up as a run of PARAMEQ effects in GetChannelFX order; the fourth
            // (index 3) must be the 250 Hz band carrying the +6 from SetEQ(3, 6).
            BASS_DX8_PARAMEQ band = (BASS_DX8_PARAMEQ)Bass.BASS_FXGetParameters(fx.Where(f => f.Value == BASSFXType.BASS_FX_DX8_PARAMEQ).ElementAt(3).Key);
            Assert.Equal(250f, band.fCenter);
            Assert.Equal(6f, band.fGain);

            // RemoveDSP has to take the echo off the current channel at once and out of the set
            // later loads apply.
            be.RemoveDSP("Echo");
            Assert.DoesNotContain(Bass.GetChannelFX(be.Handle), f => f.Value == BASSFXType.BASS_FX_DX8_ECHO);
            be.Load(file, "歌");
            Assert.DoesNotContain(Bass.GetChannelFX(be.Handle), f => f.Value == BASSFXType.BASS_FX_DX8_ECHO);
            be.Free();
        }
    }
}
