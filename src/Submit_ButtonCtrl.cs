/*
 * Score-submit screen controls. BGM stops on entry. A click on the OK-tagged button blinks it,
 * fades out, and loads the title scene 105 frames later with the sound object kept; clicks on
 * anything else are ignored.
 */
using UnityEngine;

public class Submit_ButtonCtrl: MonoBehaviour {
	
	private int pbn;								///プレスボタン制御（待受状態）
	private int pbc;								///プレスボタンカウント
	private float scrx;								///シェーダー用テクスチャx
	private float scry;								///シェーダー用テクスチャy
	private float scrz;								///シェーダー用テクスチャz
	private Vector2 tp;								///タッチ位置
	private Collider2D col;							///タッチしたコライダー
	private SpriteRenderer buttonSR;				///ボタンのスプライトレンダラー
	private SoundManager soundM;					///サウンドマネージャー

	//スタート処理
	private void Start ()
	{
		GameObject.Find("CharParent_SScoreNC").GetComponent<CharParent>().SetText("SCORE SUBMIT",1f,1f,1f);
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		soundM.bgmStop();
		pbn = -1;
		// Blink while pbc is above 45, fade-out at 45, title load at 0.
		pbc = 105;
		FadeChange.isFadeIn = true;
	}

	// フレーム毎に行われる更新処理
	private void Update ()
	{
		//シェーダー用テクスチャの移動
		scrx = transform.position.x;
		scry = transform.position.y;
		scrz = transform.position.z;
		scrx -= 0.01f;
		scry += 0.01f;
		if(scrx <= -0.16f){ scrx = 0.16f; }
		if(scry >= 0.16f){ scry = -0.16f; }
		transform.position = new Vector3(scrx,scry,0f);
		//シェーダー用テクスチャの移動ここまで

		//プレスボタン（押下待受）
		if(pbn == -1)
		{
			if(Input.GetMouseButtonDown(0))
			{
				tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				col = Physics2D.OverlapPoint(tp);
				if(col != null)
				{
					if(col.gameObject.tag == "Button_OK")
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
				// 10-frame blink cycle: grey when (pbc-45)%10 is 9, white when it is 4.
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
				soundM.bgmStop();
				DontDestroyOnLoad(GameObject.Find("SoundManager"));
				Application.LoadLevel("title");
			}
		}
	}
}
