/*
 * Shows the static Game_Main.score on the submit scene and sends the typed name with that score to
 * the ranking, at most once.
 */
using UnityEngine;
using UnityEngine.UI;

public class Submit_NameSend : MonoBehaviour {

	private bool submitf;				///送信するかどうかのフラグ
	private string name;				///名前
	private InputField nameIF;			///名前入力フィールド
	private Text yscoreT;				///あなたのスコア
	private QuickRanking rankQR;		///ランキング登録オブジェクト

	// スタート処理
	void Start () {
		nameIF = GameObject.Find("NameSpace").GetComponent<InputField>();
		yscoreT = GameObject.Find("YourScore").GetComponent<Text>();
		rankQR = GameObject.Find("QuickRanking").GetComponent<QuickRanking>();
		rankQR.FetchRanking(null);
		yscoreT.text = "あなたのスコア : " + Game_Main.score.ToString("D3");
		submitf = false;
	}

	// 名前の送信処理
	public void NSend()
	{
		// After the first call submitf is true, so later calls do nothing and only one entry is
		// saved.
		if(!submitf)
		{
			submitf = true;
			name = nameIF.text;
			rankQR.SaveRanking(name,Game_Main.score,null);
		}
	}
}
