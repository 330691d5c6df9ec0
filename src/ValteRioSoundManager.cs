/*
 * Plays one looping background track and three sound-effect channels on the sound device, keeping
 * the current paths and volumes. Nothing plays until init enables it, and each pack path is
 * mounted on the device once.
 */
using System.Collections.Generic;
using SoundDevice;

/// <summary>
/// サウンド管理. BGM1本とSE3チャンネルの再生と音量を持ち、サウンドデバイスで鳴らす
/// </summary>
public class ValteRioSoundManager
{
	public const int SE_CHANNEL_NUM = 3;
	const int BGM_TRACK = 0;	// デバイスのトラック 0:BGM 1～3:SE

	bool m_enable;
	List<string> m_cpkList = new List<string>();
	public string m_bgm;
	public string[] m_se = new string[SE_CHANNEL_NUM];
	float m_bgmVolume = 1.0f;
	float m_seVolume = 1.0f;

	/// <summary>
	/// 初期化. init するまでは何も鳴らさない
	/// </summary>
	public void init(bool enable, IEnumerable<string> mountList)
	{
		m_enable = enable;
		addCpk(mountList);
	}

	/// <summary>
	/// サウンドのパックを追加する
	/// </summary>
	public void addCpk(IEnumerable<string> mountList)
	{
		if (mountList == null)
		{
			return;
		}
		foreach (string path in mountList)
		{
			// Paths already mounted are skipped, so repeated calls mount each pack once.
			if (!m_cpkList.Contains(path))
			{
				m_cpkList.Add(path);
				SoundOutput.Mount(path);
			}
		}
	}

	public void playBGM(string path)
	{
		if (!m_enable || path == null)
		{
			return;
		}
		m_bgm = path;
		// Uses the stored volume, so a BgmVolume set earlier applies to new tracks.
		SoundOutput.Play(BGM_TRACK, path, m_bgmVolume, true);
	}

	public void stopBGM()
	{
		m_bgm = null;
		SoundOutput.Stop(BGM_TRACK);
	}

	public void playSe(string path)
	{
		playSe(path, 0);
	}

	/// <summary>
	/// SEを鳴らす. channel は 0～2、同じチャンネルの前の音は止まる
	/// </summary>
	public void playSe(string path, int channel)
	{
		if (!m_enable || path == null)
		{
			return;
		}
		m_se[channel] = path;
		// Channel c plays on device track 1 + c, so channel 2 uses track 3; a channel outside 0 to
		// 2 throws at m_se before anything plays.
		SoundOutput.Play(BGM_TRACK + 1 + channel, path, m_seVolume, false);
	}

	public void stopSeAll()
	{
		for (int i = 0; i < SE_CHANNEL_NUM; i++)
		{
			m_se[i] = null;
			SoundOutput.Stop(BGM_TRACK + 1 + i);
		}
	}

	public float BgmVolume
	{
		get { return m_bgmVolume; }
		set
		{
			m_bgmVolume = value;
			SoundOutput.SetVolume(BGM_TRACK, value);
		}
	}

	public float SeVolume
	{
		get { return m_seVolume; }
		set
		{
			m_seVolume = value;
			for (int i = 0; i < SE_CHANNEL_NUM; i++)
			{
				SoundOutput.SetVolume(BGM_TRACK + 1 + i, value);
			}
		}
	}
}
