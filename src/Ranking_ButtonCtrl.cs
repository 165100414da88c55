/*
 * Drives the ranking and manual screens, choosing between them by scene name. It scrolls the
 * background every frame. On the ranking scene it fetches scores and then shows them as text.
 * After that, any click fades out and loads the title scene, keeping the sound object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Ranking_ButtonCtrl : MonoBehaviour {

	private int pbn;		///プレスボタン制御
	private int pbc;		///プレスボタンカウント(ボタン押下後遷移カウント)
	private float scrx;		///シェーダー用テクスチャx
	private float scry;		///シェーダー用テクスチャy
	private float scrz;		///シェーダー用テクスチャz
	private int ranklc;		///ランキング読み込みカウント
	private SoundManager soundM;	//音管理オブジェクト

	// スタート処理
	void Start () {
		//タイトルオブジェクトの文字設定
		if(SceneManager.GetActiveScene().name == "ranking")
		{
			GameObject.Find("CharParent_SimpleMNC").GetComponent<CharParent>().SetText("SCORE RANKING",1f,1f,1f);
		}
		else
		{
			GameObject.Find("CharParent_SimpleMNC").GetComponent<CharParent>().SetText("SIMPLE MANUAL",1f,1f,1f);
		}
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		//BGM演奏中だったら再生開始しない
		if(!soundM.bgmCheck())
		{
			// BGM track 0 starts only if nothing is playing, so music already running is not
			// restarted.
			soundM.bgmPlay(0,0.5f);
		}
		// pbn -1 means waiting for a click; any other value runs the pbc countdown.
		pbn = -1;
		pbc = 46;
		if(SceneManager.GetActiveScene().name == "ranking")
		{
			// The first decrement gives 46, which starts the fetch, and the text is copied 45
			// frames later at 1. Clicks are ignored until ranklc reaches 0.
			ranklc = 47;
		}
		else
		{
			ranklc = 0;
		}
		FadeChange.isFadeIn = true;
	}
	
	// フレーム毎に行われる更新処理
	void Update () {
		/// シェーダー用テクスチャの移動
		scrx = transform.position.x;
		scry = transform.position.y;
		scrz = transform.position.z;
		// Moves 0.01 per frame and wraps at ±0.16, so the motion repeats every 32 frames.
		scrx -= 0.01f;
		scry += 0.01f;
		if(scrx <= -0.16f){ scrx = 0.16f; }
		if(scry >= 0.16f){ scry = -0.16f; }
		transform.position = new Vector3(scrx,scry,0f);
		/// シェーダー用テクスチャの移動ここまで

		//ランキング画面だったら次ランキング取得
		if(ranklc > 0)
		{
			ranklc -= 1;
			if(ranklc == 46)
			{
				GameObject.Find("QuickRanking").GetComponent<QuickRanking>().FetchRanking(null);
			}
			else if(ranklc == 1)
			{
				GameObject.Find("Game_Ranking").GetComponent<Text>().text = GameObject.Find("QuickRanking").GetComponent<QuickRanking>().GetRankingByText();
			}
		}

		// プレスボタン（ボタン歪み処理）
		else if(pbn == -1)
		{
			if(Input.GetMouseButtonDown(0))
			{
				soundM.sePlay(2,0.75f);
				pbn = 0;
			}
		}

		//プレスボタンカウント
		else
		{
			pbc -= 1;
			if(pbc == 45)
			{
				FadeChange.isFadeOut = true;
			}
			else if(pbc <= 0)
			{
				// Keeps the sound object alive across the scene load.
				DontDestroyOnLoad(GameObject.Find("SoundManager"));
				Application.LoadLevel("title");
			}
		}
	}
}
