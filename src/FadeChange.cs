/*
 * Sets a black full-screen sprite's alpha to counter/40 each frame. The shared static flags count
 * it down to 0 (fade in) or up to 40 (fade out), and fade-in goes first if both are set.
 */
using UnityEngine;

public class FadeChange : MonoBehaviour
{
	public static bool isFadeIn;	// フェードインフラグ
	public static bool isFadeOut;	// フェードアウトフラグ
	private int fadec = 40;			// 暗さ(40で真っ黒)
	private SpriteRenderer fadeSR;	// 全画面の黒スプライト

	// スタート処理
	private void Start ()
	{
		fadeSR = GetComponent<SpriteRenderer>();
	}

	// フレーム毎に行われる更新処理：40フレームで切り替える
	private void Update ()
	{
		if(isFadeIn)
		{
			fadec--;
			if(fadec <= 0){ fadec = 0; isFadeIn = false; }
		}
		else if(isFadeOut)
		{
			fadec++;
			if(fadec >= 40){ fadec = 40; isFadeOut = false; }
		}
		fadeSR.color = new Color(0f,0f,0f,fadec/40f);
	}
}
