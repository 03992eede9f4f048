// Stand-in for the BASS audio library (bass.dll and its .NET wrapper), which no package
// registry here serves. It has only the calls BassEngine makes, named and shaped like the
// library's C API, and outputs no sound (there is no sound device here): a stream's length comes
// from reading the MP3 file's frames with NLayer, its position advances with the clock while the
// channel plays and the channel stops at the stream's end; volume and effects are kept per channel.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using NLayer;

namespace BassStandIn
{
    /// <summary>
    /// Channel states, as BASS_ChannelIsActive reports them.
    /// </summary>
    public enum BASSActive
    {
        BASS_ACTIVE_STOPPED = 0,
        BASS_ACTIVE_PLAYING = 1,
        BASS_ACTIVE_PAUSED = 3
    }

    /// <summary>
    /// Channel attributes.
    /// </summary>
    public enum BASSAttribute
    {
        BASS_ATTRIB_VOL = 2
    }

    /// <summary>
    /// Effect types for BASS_ChannelSetFX.
    /// </summary>
    public enum BASSFXType
    {
        BASS_FX_DX8_CHORUS = 0,
        BASS_FX_DX8_ECHO = 3,
        BASS_FX_DX8_FLANGER = 4,
        BASS_FX_DX8_PARAMEQ = 7,
        BASS_FX_DX8_REVERB = 8
    }

    /// <summary>
    /// Parameters of one equalizer band (BASS_FX_DX8_PARAMEQ): centre in Hz, bandwidth in
    /// semitones, gain in dB.
    /// </summary>
    public class BASS_DX8_PARAMEQ
    {
        public float fCenter;
        public float fBandwidth;
        public float fGain;

        public BASS_DX8_PARAMEQ(float center, float bandwidth, float gain)
        {
            fCenter = center;
            fBandwidth = bandwidth;
            fGain = gain;
        }
    }

    /// <summary>
    /// The library's functions. Handles are positive numbers; 0 (or false, -1) reports a failure.
    /// Positions and lengths are in bytes of the decoded 16-bit sample data.
    /// </summary>
    public static class Bass
    {
        class Channel
        {
            public int Freq, Chans;
            public long Length;
            /// <summary>Position when the clock was last started or the channel paused.</summary>
            public long Pos;
            public Stopwatch Clock = new Stopwatch();
            public BASSActive State;
            public float Volume = 1;
            public List<int> FX = new List<int>();
        }

        class Effect
        {
            public BASSFXType Type;
            public object Parameters;
        }

        static bool init;
        static int lastHandle;
        static readonly Dictionary<int, Channel> channels = new Dictionary<int, Channel>();
        static readonly Dictionary<int, Effect> effects = new Dictionary<int, Effect>();

        /// <summary>
        /// Opens the output device (none here: nothing is played aloud).
        /// </summary>
        public static bool BASS_Init(int device, int freq, int flags, IntPtr win)
        {
            if (init) return false;
            init = true;
            return true;
        }

        /// <summary>
        /// Closes the device and frees every stream.
        /// </summary>
        public static bool BASS_Free()
        {
            if (!init) return false;
            init = false;
            channels.Clear();
            effects.Clear();
            return true;
        }

        /// <summary>
        /// Creates a stream from an MP3 file. The file is opened for reading only and may still be
        /// growing; its length is that of the frames on disk now. 0 when it cannot be read.
        /// </summary>
        public static int BASS_StreamCreateFile(string file)
        {
            if (!init) return 0;
            Channel c = new Channel();
            try
            {
                using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (MpegFile mp3 = new MpegFile(fs))
                {
                    c.Freq = mp3.SampleRate;
                    c.Chans = mp3.Channels;
                    // NLayer counts its Length in 4-byte float samples.
                    c.Length = mp3.Length / sizeof(float) * 2;
                }
            }
            catch (Exception)
            {
                return 0;
            }
            channels[++lastHandle] = c;
            return lastHandle;
        }

        /// <summary>
        /// Frees a stream and its effects.
        /// </summary>
        public static bool BASS_StreamFree(int handle)
        {
            Channel c = Get(handle);
            if (c == null) return false;
            foreach (int fx in c.FX) effects.Remove(fx);
            return channels.Remove(handle);
        }

        /// <summary>
        /// Starts or resumes a channel; restart plays it from the start.
        /// </summary>
        public static bool BASS_ChannelPlay(int handle, bool restart)
        {
            Channel c = Get(handle);
            if (c == null) return false;
            c.Pos = restart ? 0 : Position(c);
            c.State = BASSActive.BASS_ACTIVE_PLAYING;
            c.Clock.Restart();
            return true;
        }

        /// <summary>
        /// Pauses a playing channel.
        /// </summary>
        public static bool BASS_ChannelPause(int handle)
        {
            Channel c = Get(handle);
            if (c == null || Active(c) != BASSActive.BASS_ACTIVE_PLAYING) return false;
            Hold(c, BASSActive.BASS_ACTIVE_PAUSED);
            return true;
        }

        /// <summary>
        /// Stops a channel where it is.
        /// </summary>
        public static bool BASS_ChannelStop(int handle)
        {
            Channel c = Get(handle);
            if (c == null) return false;
            Hold(c, BASSActive.BASS_ACTIVE_STOPPED);
            return true;
        }

        /// <summary>
        /// Whether the channel is playing, paused or stopped (also once it has played to its end).
        /// </summary>
        public static BASSActive BASS_ChannelIsActive(int handle)
        {
            Channel c = Get(handle);
            return c == null ? BASSActive.BASS_ACTIVE_STOPPED : Active(c);
        }

        /// <summary>
        /// The stream's length in bytes; -1 for an unknown handle.
        /// </summary>
        public static long BASS_ChannelGetLength(int handle)
        {
            Channel c = Get(handle);
            return c == null ? -1 : c.Length;
        }

        /// <summary>
        /// The playing position in bytes; -1 for an unknown handle.
        /// </summary>
        public static long BASS_ChannelGetPosition(int handle)
        {
            Channel c = Get(handle);
            return c == null ? -1 : Position(c);
        }

        /// <summary>
        /// Seeks; fails for a position outside the stream.
        /// </summary>
        public static bool BASS_ChannelSetPosition(int handle, long pos)
        {
            Channel c = Get(handle);
            if (c == null || pos < 0 || pos > c.Length) return false;
            // A channel that has played to its end meanwhile stays stopped.
            Active(c);
            c.Pos = pos - pos % (c.Chans * 2);
            c.Clock.Restart();
            return true;
        }

        /// <summary>
        /// Converts a byte position of the channel to seconds.
        /// </summary>
        public static double BASS_ChannelBytes2Seconds(int handle, long pos)
        {
            Channel c = Get(handle);
            return c == null ? -1 : (double)pos / (c.Freq * c.Chans * 2);
        }

        /// <summary>
        /// Converts seconds to a byte position of the channel (whole samples).
        /// </summary>
        public static long BASS_ChannelSeconds2Bytes(int handle, double pos)
        {
            Channel c = Get(handle);
            return c == null ? -1 : (long)Math.Floor(pos * c.Freq) * c.Chans * 2;
        }

        /// <summary>
        /// Sets an attribute of a channel (the volume, 0 to 1).
        /// </summary>
        public static bool BASS_ChannelSetAttribute(int handle, BASSAttribute attrib, float value)
        {
            Channel c = Get(handle);
            if (c == null) return false;
            c.Volume = value;
            return true;
        }

        /// <summary>
        /// Reads an attribute of a channel back.
        /// </summary>
        public static bool BASS_ChannelGetAttribute(int handle, BASSAttribute attrib, ref float value)
        {
            Channel c = Get(handle);
            if (c == null) return false;
            value = c.Volume;
            return true;
        }

        /// <summary>
        /// Puts an effect on a channel; returns the effect's handle, 0 on failure.
        /// </summary>
        public static int BASS_ChannelSetFX(int handle, BASSFXType type)
        {
            Channel c = Get(handle);
            if (c == null) return 0;
            effects[++lastHandle] = new Effect { Type = type };
            c.FX.Add(lastHandle);
            return lastHandle;
        }

        /// <summary>
        /// Takes an effect off a channel.
        /// </summary>
        public static bool BASS_ChannelRemoveFX(int handle, int fx)
        {
            Channel c = Get(handle);
            if (c == null || !c.FX.Remove(fx)) return false;
            return effects.Remove(fx);
        }

        /// <summary>
        /// Sets the parameters of an effect.
        /// </summary>
        public static bool BASS_FXSetParameters(int fx, object par)
        {
            Effect e;
            if (!effects.TryGetValue(fx, out e)) return false;
            e.Parameters = par;
            return true;
        }

        /// <summary>
        /// The parameters last set on an effect; null for an unknown handle or none set.
        /// </summary>
        public static object BASS_FXGetParameters(int fx)
        {
            Effect e;
            return effects.TryGetValue(fx, out e) ? e.Parameters : null;
        }

        /// <summary>
        /// The effect handles on a channel in the order they were set, with their types. Not a
        /// call of the real library: it lets tests see what is on a channel.
        /// </summary>
        public static KeyValuePair<int, BASSFXType>[] GetChannelFX(int handle)
        {
            return Get(handle).FX.Select(fx => new KeyValuePair<int, BASSFXType>(fx, effects[fx].Type)).ToArray();
        }

        static Channel Get(int handle)
        {
            Channel c;
            channels.TryGetValue(handle, out c);
            return c;
        }

        /// <summary>
        /// The position now: the clock's time added while playing, the channel stopping at the
        /// stream's end.
        /// </summary>
        static long Position(Channel c)
        {
            if (c.State != BASSActive.BASS_ACTIVE_PLAYING) return c.Pos;
            long pos = c.Pos + (long)(c.Clock.Elapsed.TotalSeconds * c.Freq) * c.Chans * 2;
            if (pos < c.Length) return pos;
            c.State = BASSActive.BASS_ACTIVE_STOPPED;
            c.Clock.Reset();
            return c.Pos = c.Length;
        }

        static BASSActive Active(Channel c)
        {
            Position(c);
            return c.State;
        }

        /// <summary>
        /// Stops the clock, keeping the position reached.
        /// </summary>
        static void Hold(Channel c, BASSActive state)
        {
            c.Pos = Position(c);
            c.State = state;
            c.Clock.Reset();
        }
    }
}
