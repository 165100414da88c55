/*
 * Sound test screen. Clicks on tagged buttons step through BGM and SE track numbers and play them
 * through SoundManager. The OK button instead blinks, fades out and returns to the title scene.
 * The background scrolls the same way as on the other menus.
 */
using UnityEngine;

public class STest_ButtonCtrl : MonoBehaviour
{
	/// <summary>
	/// 0 means silence; 1 to 3 play BGM clips 0 to 2.
	/// </summary>
	private int bgmtrack;				// BGMトラック番号
	private int setrack;				// SEトラック番号
	private float scrx;					// シェーダー用テクスチャx
	private float scry;					// シェーダー用テクスチャy
	private float scrz;					// シェーダー用テクスチャz
	private int pbn;					// プレスボタン制御
	private int pbc;					// プレスボタンカウント
	private Vector2 tp;					// タッチ位置
	private Collider2D col;				// タッチしているオブジェクト
	private CharParent charPBGM;		// BGMトラック番号パレント
	private CharParent charPSE;			// SEトラック番号パレント
	private SpriteRenderer buttonSR;	// ボタンのスプライトレンダラー
	private SoundManager soundM;		// 音管理オブジェクト

	// スタート処理
	private void Start ()
	{
		GameObject.Find("CharParent_STestNC").GetComponent<CharParent>().SetText("SOUND TEST",1f,1f,1f);
		GameObject.Find("CharParent_BGMNC").GetComponent<CharParent>().SetText("BGM",0.5f,0.5f,0.75f);
		GameObject.Find("CharParent_SENC").GetComponent<CharParent>().SetText("SE",0.75f,0.5f,0.5f);
		charPBGM = GameObject.Find("CharParent_BGMTrack").GetComponent<CharParent>();
		charPSE = GameObject.Find("CharParent_SETrack").GetComponent<CharParent>();
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		soundM.bgmStop();
		bgmtrack = 0;
		setrack = 0;
		charPBGM.SetText(bgmtrack.ToString("D2"),1f,1f,1f);
		charPSE.SetText(setrack.ToString("D2"),1f,1f,1f);
		pbn = -1;
		// 105 frames in total: blinking while pbc is above 45, fade-out at 45, title load at 0.
		pbc = 105;
		FadeChange.isFadeIn = true;
	}

	/// フレーム毎に行われる更新処理
	private void Update ()
	{
		/// シェーダー用テクスチャの移動
		scrx = transform.position.x;
		scry = transform.position.y;
		scrz = transform.position.z;
		scrx -= 0.01f;
		scry += 0.01f;
		if(scrx <= -0.16f){ scrx = 0.16f; }
		if(scry >= 0.16f){ scry = -0.16f; }
		transform.position = new Vector3(scrx,scry,0f);
		/// シェーダー用テクスチャの移動ここまで

		/// プレスボタン制御（待受状態）
		if(pbn == -1)
		{
			if(Input.GetMouseButtonDown(0))
			{
				tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				// Only a collider under the click point counts; clicks on empty space do nothing.
				col = Physics2D.OverlapPoint(tp);
				if(col != null)
				{
					if(col.gameObject.tag == "Button_OK")
					{
						this.buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
						soundM.sePlay(2,0.75f);
						pbn = 0;
					}
					else if(col.gameObject.tag == "Button_BNext")
					{
						bgmtrack = (bgmtrack + 1) % 4;
						charPBGM.SetText(bgmtrack.ToString("D2"),1f,1f,1f);
					}
					else if(col.gameObject.tag == "Button_BPrev")
					{
						// +3 mod 4 steps back without a negative result, so 0 goes to 3.
						bgmtrack = (bgmtrack + 3) % 4;
						charPBGM.SetText(bgmtrack.ToString("D2"),1f,1f,1f);
					}
					else if(col.gameObject.tag == "Button_BPlay")
					{
						if(bgmtrack == 0){ soundM.bgmStop(); }
						else{ soundM.bgmPlay(bgmtrack-1,0.5f); }
					}
					else if(col.gameObject.tag == "Button_SNext")
					{
						setrack = (setrack + 1) % 7;
						charPSE.SetText(setrack.ToString("D2"),1f,1f,1f);
					}
					else if(col.gameObject.tag == "Button_SPrev")
					{
						// +6 mod 7 steps back the same way, so 0 goes to 6, covering SE clips 0 to
						// 6.
						setrack = (setrack + 6) % 7;
						charPSE.SetText(setrack.ToString("D2"),1f,1f,1f);
					}
					else if(col.gameObject.tag == "Button_SPlay")
					{
						soundM.sePlay(setrack,0.75f);
					}
				}
			}
		}
		//プレスボタンカウント
		else
		{
			pbc -= 1;
			//フラッシュ点滅
			if(pbc > 45)
			{
				// A 10-frame blink: grey when (pbc-45)%10 is 9, white when it is 4. For example,
				// pbc 104 turns grey, 99 white and 94 grey again.
				if((pbc-45) % 10 == 9)
				{
					this.buttonSR.color = new Color(0.5f,0.5f,0.5f,1f);
				}
				else if((pbc-45) % 10 == 4)
				{
					this.buttonSR.color = new Color(1f,1f,1f,1f);
				}
			}
			//フェードアウト
			else if(pbc == 45)
			{
				FadeChange.isFadeOut = true;
			}
			//タイトルへ戻る
			else if(pbc <= 0)
			{
				// Music is stopped before the sound object is carried over to the title scene.
				soundM.bgmStop();
				DontDestroyOnLoad(GameObject.Find("SoundManager"));
				Application.LoadLevel("title");
			}
		}
	}
}
