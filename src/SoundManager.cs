/*
 * Wraps two AudioSources. One is a BGM channel whose clip, volume and loop flag are replaced on
 * each bgmPlay. The other is an SE channel where one-shot sounds can overlap.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioSource bgmSource;					///BGMオーディオ
	public AudioSource seSource;					///SEオーディオ
	public AudioClip[] bgmtrack = new AudioClip[3];	///BGM
	public AudioClip[] setrack = new AudioClip[7];	///SE
	public bool[] bgmloopf = new bool[]{true,true,false};	///ループフラグ

	// Use this for initialization
	void Start () {
	
	}
	
	// BGMの再生処理
	public void bgmPlay(int track, float vol)
	{
		bgmSource.clip = bgmtrack[track];
		bgmSource.volume = vol;
		// The loop flag is looked up by the same track index, so the index must be valid for both
		// bgmtrack and bgmloopf.
		bgmSource.loop = bgmloopf[track];
		bgmSource.Play();
	}

	// BGMの音量変更処理
	public void bgmVolC(float vol)
	{
		bgmSource.volume = vol;
	}

	// BGMの演奏終了処理
	public void bgmStop()
	{
		bgmSource.Stop();
	}

	// BGMの演奏確認処理
	public bool bgmCheck()
	{
		return bgmSource.isPlaying;
	}

	// SEの再生処理
	public void sePlay(int track, float vol)
	{
		seSource.PlayOneShot(setrack[track],vol);
	}
}
