/*
 * Shows the logo scene for 240 frames: it fetches the ranking at start, fades in on frame 1, fades
 * out at 200 and loads title at 240.
 */
using UnityEngine;

public class RogoTimer : MonoBehaviour
{
	int rogocnt;		// ロゴ制御カウンター

	private void Start ()
	{
		GameObject.Find("QuickRanking").GetComponent<QuickRanking>().FetchRanking(null);
		rogocnt = 0;
	}
	
	// フレーム毎に行われる更新処理
	private void Update ()
	{
		rogocnt++;
		if(rogocnt == 1)
		{
			FadeChange.isFadeIn = true;
		}
		else if(rogocnt == 200)
		{
			FadeChange.isFadeOut = true;
		}
		else if(rogocnt == 240)
		{
			Application.LoadLevel("title");
		}
	}
}
