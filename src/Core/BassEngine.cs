using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BassStandIn;

namespace GMusicBox.Core
{
    /// <summary>
    /// 播放状态
    /// </summary>
    public enum BassPlayState
    {
        Stopped,
        Playing,
        Paused,
        /// <summary>
        /// 播放到了流的末尾
        /// </summary>
        MusicEnded
    }

    /// <summary>
    /// 音频引擎：用 BASS 播放歌曲文件，管理音量、静音、均衡器和音效
    /// </summary>
    public class BassEngine
    {
        /// <summary>
        /// 音效名称（FXSetting.EnabledDsp 保存的名称）对应的效果器
        /// </summary>
        static readonly Dictionary<string, BASSFXType> dspTypes = new Dictionary<string, BASSFXType>
        {
            { "Reverb", BASSFXType.BASS_FX_DX8_REVERB },
            { "Echo", BASSFXType.BASS_FX_DX8_ECHO },
            { "Chorus", BASSFXType.BASS_FX_DX8_CHORUS },
            { "Flanger", BASSFXType.BASS_FX_DX8_FLANGER }
        };
        /// <summary>
        /// 均衡器10个频段的中心频率（Hz）
        /// </summary>
        static readonly float[] eqCenters = { 31, 62, 125, 250, 500, 1000, 2000, 4000, 8000, 16000 };

        Timer timer;
        double volume = 1;
        bool mute;
        float[] eq = new float[10];
        /// <summary>
        /// These are the parametric EQ handles on the current stream, one per band. They go stale
        /// when the stream is freed, until Load creates new ones.
        /// </summary>
        int[] eqFx = new int[10];
        /// <summary>
        /// 开启的音效及其在当前流上的效果器句柄（未加载时为0）
        /// </summary>
        Dictionary<string, int> dsps = new Dictionary<string, int>();

        /// <summary>
        /// 在窗口上初始化音频设备；须在UI线程上创建（状态事件和Tick由UI计时器引发）
        /// </summary>
        /// <param name="windowHandle">窗口句柄</param>
        public BassEngine(IntPtr windowHandle)
        {
            // Device -1 is the default output device, opened at 44100 Hz.
            Bass.BASS_Init(-1, 44100, 0, windowHandle);
            timer = new Timer();
            // This 100 ms poll drives both end-of-stream detection and the Tick event, so
            // MusicEnded can be reported up to one interval late.
            timer.Interval = 100;
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
        }

        /// <summary>
        /// 播放状态改变（播放、暂停、停止、播放到末尾）
        /// </summary>
        public event EventHandler PlayStateChanged;
        /// <summary>
        /// IsTimerEnabled 为 true 时每100毫秒引发一次
        /// </summary>
        public event EventHandler Tick;

        /// <summary>
        /// 流句柄，未加载时为0
        /// </summary>
        public int Handle { get; private set; }
        /// <summary>
        /// 已加载的文件，未加载时为 null
        /// </summary>
        public string FileName { get; private set; }
        /// <summary>
        /// 播放状态
        /// </summary>
        public BassPlayState PlayState { get; private set; }
        /// <summary>
        /// 是否引发 Tick 事件
        /// </summary>
        public bool IsTimerEnabled { get; set; }

        /// <summary>
        /// 加载文件（替换当前的流），音量、均衡器和音效随之应用到新流上
        /// </summary>
        /// <param name="file">文件路径</param>
        /// <param name="title">歌曲标题</param>
        public void Load(string file, string title)
        {
            // The old stream is freed first, and its effect handles go with it. The handles in
            // eqFx and dsps are created again below.
            if (Handle != 0) Bass.BASS_StreamFree(Handle);
            Handle = Bass.BASS_StreamCreateFile(file);
            FileName = Handle != 0 ? file : null;
            // This is set directly rather than through SetState, so loading raises no
            // PlayStateChanged.
            PlayState = BassPlayState.Stopped;
            // When loading fails, the stored volume, EQ gains and effect names are kept and
            // applied on the next successful Load.
            if (Handle == 0) return;
            ApplyVolume();
            for (int i = 0; i < eq.Length; i++)
            {
                // Each band needs its own effect on the new stream. SetEQ then pushes the stored
                // gain onto it.
                eqFx[i] = Bass.BASS_ChannelSetFX(Handle, BASSFXType.BASS_FX_DX8_PARAMEQ);
                SetEQ(i, eq[i]);
            }
            // The keys are copied first because writing a value through the indexer while
            // enumerating the dictionary throws. Names here always come from dspTypes, because
            // AddDSP rejects unknown names.
            foreach (string name in dsps.Keys.ToArray()) dsps[name] = Bass.BASS_ChannelSetFX(Handle, dspTypes[name]);
        }

        /// <summary>
        /// 播放（暂停后继续）；未加载时不做任何事
        /// </summary>
        public void Play()
        {
            if (Handle == 0) return;
            Bass.BASS_ChannelPlay(Handle, false);
            SetState(BassPlayState.Playing);
        }

        /// <summary>
        /// 暂停
        /// </summary>
        public void Pause()
        {
            // The state changes only if BASS reports that the pause succeeded.
            if (Bass.BASS_ChannelPause(Handle)) SetState(BassPlayState.Paused);
        }

        /// <summary>
        /// 停止
        /// </summary>
        public void Stop()
        {
            // Unlike Pause, the state becomes Stopped whether or not the stop call succeeds.
            Bass.BASS_ChannelStop(Handle);
            SetState(BassPlayState.Stopped);
        }

        /// <summary>
        /// 关闭当前文件
        /// </summary>
        public void CloseFile()
        {
            Bass.BASS_StreamFree(Handle);
            Handle = 0;
            FileName = null;
            SetState(BassPlayState.Stopped);
        }

        /// <summary>
        /// 释放音频设备
        /// </summary>
        public void Free()
        {
            // The timer is stopped before BASS is freed, so timer_Tick no longer polls the
            // channel. PlayState is left as it was and no event is raised.
            timer.Stop();
            Bass.BASS_Free();
            Handle = 0;
            FileName = null;
        }

        /// <summary>
        /// 播放位置；设置时跳到该位置（超出流的范围时不变）
        /// </summary>
        public TimeSpan Position
        {
            get
            {
                if (Handle == 0) return TimeSpan.Zero;
                return TimeSpan.FromSeconds(Bass.BASS_ChannelBytes2Seconds(Handle, Bass.BASS_ChannelGetPosition(Handle)));
            }
            set
            {
                if (Handle != 0) Bass.BASS_ChannelSetPosition(Handle, Bass.BASS_ChannelSeconds2Bytes(Handle, value.TotalSeconds));
            }
        }

        /// <summary>
        /// 流的长度（下载中的文件为已下载部分的长度）
        /// </summary>
        public TimeSpan Duration
        {
            get
            {
                if (Handle == 0) return TimeSpan.Zero;
                return TimeSpan.FromSeconds(Bass.BASS_ChannelBytes2Seconds(Handle, Bass.BASS_ChannelGetLength(Handle)));
            }
        }

        /// <summary>
        /// 音量（0～1），静音时保留
        /// </summary>
        public double Volume
        {
            get { return volume; }
            set
            {
                volume = value;
                ApplyVolume();
            }
        }

        /// <summary>
        /// 是否静音；音量为0时也为 true
        /// </summary>
        public bool Mute
        {
            // The mute flag and the volume are kept apart, so unmuting restores the previous
            // volume. A volume of 0 reads as muted without setting the flag.
            get { return mute || volume == 0; }
            set
            {
                mute = value;
                ApplyVolume();
            }
        }

        /// <summary>
        /// 开启音效（Reverb 混响、Echo 回声、Chorus 合唱、Flanger 镶边）；已开启或未知的名称不做任何事
        /// </summary>
        /// <param name="name">音效名称</param>
        public void AddDSP(string name)
        {
            if (!dspTypes.ContainsKey(name) || dsps.ContainsKey(name)) return;
            // With no stream loaded, the name is recorded with handle 0 and the effect is attached
            // by the next Load.
            dsps[name] = Handle != 0 ? Bass.BASS_ChannelSetFX(Handle, dspTypes[name]) : 0;
        }

        /// <summary>
        /// 关闭音效
        /// </summary>
        /// <param name="name">音效名称</param>
        public void RemoveDSP(string name)
        {
            int fx;
            if (!dsps.TryGetValue(name, out fx)) return;
            Bass.BASS_ChannelRemoveFX(Handle, fx);
            dsps.Remove(name);
        }

        /// <summary>
        /// 设置均衡器一个频段的增益
        /// </summary>
        /// <param name="band">频段序号（0～9，31Hz～16kHz）</param>
        /// <param name="gain">增益（dB）</param>
        public void SetEQ(int band, float gain)
        {
            // The gain is stored even without a stream so that Load can apply it again. The band
            // must be 0 to 9, or the arrays throw. For example, band 5 is centred at 1000 Hz with
            // a bandwidth of 12 semitones (one octave).
            eq[band] = gain;
            if (Handle != 0) Bass.BASS_FXSetParameters(eqFx[band], new BASS_DX8_PARAMEQ(eqCenters[band], 12, gain));
        }

        void ApplyVolume()
        {
            // Muting sends 0 to the channel but leaves the stored volume alone.
            if (Handle != 0) Bass.BASS_ChannelSetAttribute(Handle, BASSAttribute.BASS_ATTRIB_VOL, mute ? 0 : (float)volume);
        }

        void SetState(BassPlayState state)
        {
            // Setting the same state again raises no event.
            if (PlayState == state) return;
            PlayState = state;
            if (PlayStateChanged != null) PlayStateChanged(this, EventArgs.Empty);
        }

        void timer_Tick(object sender, EventArgs e)
        {
            // The channel stops by itself at the end of the stream.
            if (PlayState == BassPlayState.Playing && Bass.BASS_ChannelIsActive(Handle) == BASSActive.BASS_ACTIVE_STOPPED)
                SetState(BassPlayState.MusicEnded);
            // Tick runs after the end check, so its handlers already see MusicEnded.
            if (IsTimerEnabled && Tick != null) Tick(this, EventArgs.Empty);
        }
    }
}
