/*
 * Runs the title screen: it plays BGM 0 unless BGM is already playing, starts the fade-in, and
 * each frame shifts its own position as a scrolling offset. While pbn is -1 it waits for a tap on
 * one of four tagged buttons; a hit picks the scene, plays a sound and sets pbn to 0. From then on
 * pbc counts down from 105 each frame. Above 45 the button flashes, at 45 the 40-frame fade-out
 * starts, and at 0 SoundManager is kept and the chosen scene requested.
 */
using UnityEngine;

public class Title_ButtonCtrl : MonoBehaviour
{
	private string nextscene;			// 遷移先シーン名
	private float scrx;					// シェーダー用テクスチャx
	private float scry;					// シェーダー用テクスチャy
	private float scrz;					// シェーダー用テクスチャz
	private int pbn;					// プレスボタン制御
	private int pbc;					// プレスボタンカウント
	private Vector2 tp;					// タッチ位置
	private Collider2D col;				// タッチしているオブジェクト
	private SpriteRenderer buttonSR;	// ボタンのスプライトレンダラー
	private SoundManager soundM;		// 音管理オブジェクト

	// スタート処理
	private void Start ()
	{
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		//BGM演奏中だったら再生開始しない
		if(!soundM.bgmCheck())
		{
			soundM.bgmPlay(0,0.5f);
		}
		pbn = -1;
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
				col = Physics2D.OverlapPoint(tp);
				if(col != null)
				{
					if(col.gameObject.tag == "Button_Start"){ nextscene = "game"; }
					else if(col.gameObject.tag == "Button_Ranking"){ nextscene = "ranking"; }
					else if(col.gameObject.tag == "Button_Manual"){ nextscene = "manual"; }
					else if(col.gameObject.tag == "Button_STest"){ nextscene = "soundtest"; }
					if(nextscene != null)
					{
						this.buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
						soundM.sePlay(2,0.75f);
						pbn = 0;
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
				// Example: pbc 104 gives 59 % 10 = 9, so the button turns grey, and pbc 99 gives
				// 4, so it turns white. The button therefore turns grey at 104, 94, ..., 54 and
				// white at 99, ..., 49.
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
			//選んだシーンへ
			else if(pbc <= 0)
			{
				DontDestroyOnLoad(GameObject.Find("SoundManager"));
				Application.LoadLevel(nextscene);
			}
		}
	}
}
