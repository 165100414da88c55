/*
 * Runs a tile-flip puzzle as a frame-driven state machine inside Update. gamef picks the phase and
 * gamec counts frames within it. Each tap inverts the 3×3 block around one cell of the player's
 * board. Once the spins run out, that board must equal the model board. Boards, score, lives and
 * spins are static fields; Submit_NameSend reads score after the scene changes to submit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Game_Main : MonoBehaviour
{
	/// <summary>
	/// Player's board, stored row-major as y*fldw+x. 49 cells fits the largest 7×7 board, and
	/// smaller boards use only the first fldw*fldh entries.
	/// </summary>
	public static int[] fld = new int[49];		// 配置
	/// <summary>
	/// Target board shown on the model display. It is set once per puzzle and never flipped by
	/// taps.
	/// </summary>
	public static int[] fldm = new int[49];		// 配置(敵)
	/// <summary>
	/// Player's board as it was right after scrambling, used to restore the same puzzle after a
	/// miss.
	/// </summary>
	public static int[] fldd = new int[49];		// 配置(解答)
	/// <summary>
	/// Phase for Update: 0 countdown, 1 build, 2 wait for tap, 3 flip, 4 clear, 5 miss, 6 game
	/// over.
	/// </summary>
	public static int gamef;					// 遊ぶフラグ
	/// <summary>
	/// Frame counter for the current phase. Each phase sets it on entry, and the timed phases
	/// decrement it every frame and act on exact values.
	/// </summary>
	public static int gamec;					// 遊ぶカウント
	public static int score;					// 得点
	public static int life;						// 残機
	/// <summary>
	/// Taps left for the current puzzle. It equals the number of scramble flips, so the puzzle can
	/// always be solved in exactly that many taps.
	/// </summary>
	public static int spinc;					// 回転回数
	/// <summary>
	/// Board width, 4 to 7, derived from score; height always equals it.
	/// </summary>
	public static int fldw;						// フィールド幅
	public static int fldh;						// フィールド高さ
	private bool missf;							// ミスフラグ
	private int spinx, spiny;					// 回転位置
	private Vector2 tp;							// タッチ位置
	private Collider2D col;						// タッチしているオブジェクト
	private BGParent mainBGP;					// 自分のBGパレント
	private BGParent modelBGP;					// 敵BGパレント
	private SpriteRenderer mainfSR;				// 自分のフラッシュスプライト
	private SpriteRenderer modelfSR;			// 敵のフラッシュスプライト
	private CharParent scoreCP;					// 得点パレント
	private SpriteRenderer lifegSR;				// 残機スプライト
	private SpriteRenderer spingSR;				// 回転回数スプライト
	private SoundManager soundM;				// 音管理オブジェクト

	// スタート処理
	private void Start ()
	{
		GameObject.Find("CharParent_ScoreNC").GetComponent<CharParent>().SetText("SCORE:",1f,1f,1f);
		GameObject.Find("CharParent_LifeNC").GetComponent<CharParent>().SetText("LIFE:",1f,1f,1f);
		GameObject.Find("CharParent_SpinNC").GetComponent<CharParent>().SetText("SPIN:",1f,1f,1f);
		mainBGP = this.GetComponent<BGParent>();
		modelBGP = GameObject.Find("BGParent_Model").GetComponent<BGParent>();
		mainfSR = GameObject.Find("Flash_Main").GetComponent<SpriteRenderer>();
		modelfSR = GameObject.Find("Flash_Model").GetComponent<SpriteRenderer>();
		scoreCP = GameObject.Find("CharParent_Score").GetComponent<CharParent>();
		lifegSR = GameObject.Find("Life").GetComponent<SpriteRenderer>();
		spingSR = GameObject.Find("SpinCount").GetComponent<SpriteRenderer>();
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		mainBGP.ChangeScr(4,4);
		modelBGP.ChangeScr(4,4);
		mainBGP.OfsBG(new Vector3(-0.48f,-1.64f));
		modelBGP.OfsBG(new Vector3(-0.48f, 0.12f));
		mainBGP.FillChip(0,0,3,3,2,1f,1f,1f);
		modelBGP.FillChip(0,0,3,3,2,1f,1f,1f);
		gamef = 0;
		score = 0;
		ScoreDraw(score);
		// 240 frames of countdown. Update shows 3, 2, 1 and START! at 160, 120, 80 and 40, and
		// starts play at 0.
		gamec = 240;
		FadeChange.isFadeIn = true;

	}
	
	// フレーム毎に行われる更新処理
	private void Update ()
	{
		// カウントダウン
		if(gamef == 0)
		{
			gamec--;
			if(gamec == 160)
			{
				GameObject.Find("CharParent_CountD").transform.position = new Vector3(0f, 0f, 0f);
				GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("3",0f,0.75f,0.75f);
				soundM.sePlay(0,0.75f);
			}
			else if(gamec == 120)
			{
				GameObject.Find("CharParent_CountD").transform.position = new Vector3(0f, 0f, 0f);
				GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("2",0f,0.75f,0.75f);
				soundM.sePlay(0,0.75f);
			}
			else if(gamec == 80)
			{
				GameObject.Find("CharParent_CountD").transform.position = new Vector3(0f, 0f, 0f);
				GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("1",0f,0.75f,0.75f);
				soundM.sePlay(0,0.75f);
			}
			else if(gamec == 40)
			{
				GameObject.Find("CharParent_CountD").transform.position = new Vector3(-0.4f, 0f, 0f);
				GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("START!",0f,0.75f,0.75f);
				soundM.sePlay(1,0.75f);
			}
			else if(gamec <= 0)
			{
				GameObject.Find("CharParent_CountD").GetComponent<CharParent>().ClrText();
				soundM.bgmPlay(1,0.5f);
				soundM.sePlay(3,0.75f);
				// 11 makes the first decrement in phase 1 land on 10, so the board is built on the
				// very next frame.
				gamef = 1;
				gamec = 11;
			}
		}

		// 初期状態構築
		else if(gamef == 1)
		{
			gamec--;
			if(gamec == 10)
			{
				int dboxc;				// 基準の値
				int filtertype;		// 埋めるフィルタの種類
				int filteroptc;		// 埋めるフィルタのオプション

				// Lives are reset to 5 for every new puzzle, including after a clear.
				life = 5;
				LifeDraw(life);
				// Example: score 45 gives 45/20+1 = 3 spins. The count is capped at 24, which is
				// reached from score 460 up.
				spinc = Mathf.Min(score/20+1, 24);
				SpinDraw(spinc);
				// Size cycles in steps of five scores: 0–4 gives 4, 5–9 gives 5, 10–14 gives 6,
				// 15–19 gives 7, and 20 wraps back to 4.
				fldw = score/5 % 4 + 4;
				fldh = fldw;
				for(int i=0;i<fldw*fldh;i++)
				{
					fld[i] = Random.Range(0,2);
					fldm[i] = fld[i];
					fldd[i] = fld[i];
				}
				// dboxc is the pattern's base value, and (dboxc+1)%2 is the other value.
				dboxc = Random.Range(0,2);
				// Pattern 4 is allowed only on widths 5 to 7.
				if(fldw == 4)
				{
					filtertype = Random.Range(0,4);
				}
				else
				{
					filtertype = Random.Range(0,5);
				}
				// Every case overwrites the whole board, so the target is always one of these
				// patterns.
				switch(filtertype)
				{
				case 0:
					for(int a=0;a<fldw*fldh;a++)
					{
						fld[a] = dboxc;
					}
					break;
				case 1:
					for(int y=0;y<fldh;y++)
					{
						for(int x=0;x<fldw;x++)
						{
							// Checkerboard; dboxc sets the phase so that cell (0,0) gets dboxc.
							fld[y*fldw+x] = (y+x+dboxc)%2;
						}
					}
					break;
				case 2:
					for(int y=0;y<fldh;y++)
					{
						for(int x=0;x<fldw;x++)
						{
							// Interior cells get the base value, and the one-cell border gets the
							// other value.
							if(y >= 1 && y < fldh-1 && x >= 1 && x < fldw-1)
							{
								fld[y*fldw+x] = dboxc;
							}
							else
							{
								fld[y*fldw+x] = (dboxc+1)%2;
							}
						}
					}
					break;
				case 3:
					for(int i=0;i<fldw*fldh;i++)
					{
						fld[i] = dboxc;
					}
					// filteroptc 0–1 marks the top and bottom rows, and 2–3 marks the left and
					// right columns. Its parity then picks the interior main diagonal (even) or
					// anti-diagonal (odd). Example, width 5: cells (1,1), (2,2) and (3,3).
					filteroptc = Random.Range(0,4);
					if(Mathf.Floor(filteroptc/2) == 0)
					{
						for(int x=0;x<fldw;x++)
						{
							fld[0*fldw+x] = (dboxc + 1) % 2;
							fld[(fldh-1)*fldw+x] = (dboxc + 1) % 2;
						}
					}
					else
					{
						for(int y=0;y<fldh;y++)
						{
							fld[y*fldw] = (dboxc + 1) % 2;
							fld[y*fldw+(fldw-1)] = (dboxc + 1) % 2;
						}
					}
					if(filteroptc % 2 == 0)
					{
						for(int a=1;a<fldw-1;a++)
						{
							fld[a*fldw+a] = (dboxc + 1) % 2;
							fld[a*fldw+a] = (dboxc + 1) % 2;
						}
					}
					else
					{
						for(int a=1;a<fldw-1;a++)
						{
							fld[a*fldw+(fldw-a-1)] = (dboxc + 1) % 2;
							fld[a*fldw+(fldw-a-1)] = (dboxc + 1) % 2;
						}
					}
					break;
				case 4:
					for(int i=0;i<fldw*fldh;i++)
					{
						fld[i] = dboxc;
					}
					// Two stripes one cell in from the edge, as rows when 0 or as columns when 1,
					// each covering indices 1 to fldw-2. On width 7 a third stripe at index 3 is
					// added.
					filteroptc = Random.Range(0,2);
					if(filteroptc == 0)
					{
						for(int x=1;x<fldw-1;x++)
						{
							fld[fldw+x] = (dboxc + 1) % 2;
							fld[(fldh-2)*fldw+x] = (dboxc + 1) % 2;
							if(fldw == 7)
							{
								fld[3*fldw+x] = (dboxc + 1) % 2;
							}
						}
					}
					else
					{
						for(int y=1;y<fldh-1;y++)
						{
							fld[y*fldw+1] = (dboxc + 1) % 2;
							fld[y*fldw+(fldw-2)] = (dboxc + 1) % 2;
							if(fldw == 7)
							{
								fld[y*fldw+3] = (dboxc + 1) % 2;
							}
						}
					}
					break;
				}
				// fld now holds the finished target, which is copied to fldm (kept as the target)
				// and to fldd.
				for(int i=0;i<fldw*fldh;i++)
				{
					fldm[i] = fld[i];
					fldd[i] = fld[i];
				}
				int rndx, rndy;
				// Scrambles by applying spinc random 3×3 inversions, clipped at the edges, to fld
				// and fldd only. Inversions commute and undo themselves, so tapping the same
				// centres in any order restores fldm. Example: centre (0,0) on a 4×4 board flips
				// only (0,0), (1,0), (0,1) and (1,1).
				for(int i=0;i<spinc;i++)
				{
					rndx = Random.Range(0,fldw);
					rndy = Random.Range(0,fldh);
					for(int y=-1;y<2;y++)
					{
						if(rndy+y >= 0 && rndy+y < fldh)
						{
							for(int x=-1;x<2;x++)
							{
								if(rndx+x >= 0 && rndx+x < fldw)
								{
									fld[(rndy+y)*fldw+(rndx+x)] = (fld[(rndy+y)*fldw+(rndx+x)] + 1) % 2;
									fldd[(rndy+y)*fldw+(rndx+x)] = fld[(rndy+y)*fldw+(rndx+x)];
								}
							}
						}
					}
				}
				mainBGP.ChangeScr(fldw,fldh);
				modelBGP.ChangeScr(fldw,fldh);
				// A cell is 0.24 units wide, so each board's left edge sits at -fldw*0.12. The
				// player board is shifted 1.16 down and the model board 0.6 up; the tap mapping in
				// phase 2 uses these same offsets.
				mainBGP.OfsBG(new Vector3(fldw*-0.12f, fldh*-0.12f-1.16f));
				modelBGP.OfsBG(new Vector3(fldw*-0.12f, fldh*-0.12f+0.6f));
				// The reveal takes three frames: chip 5 now, value+3 at gamec 5, and the plain
				// value at 0.
				for(int a=0;a<fldw*fldh;a++)
				{
					mainBGP.SetChip(a%fldw, Mathf.FloorToInt(a/fldw), 5, 1f, 1f, 1f);
					modelBGP.SetChip(a%fldw, Mathf.FloorToInt(a/fldw), 5, 1f, 1f, 1f);
				}
			}
			else if(gamec == 5)
			{
				for(int a=0;a<fldw*fldh;a++)
				{
					mainBGP.SetChip(a%fldw, Mathf.FloorToInt(a/fldw), fld[a]+3, 1f, 1f, 1f);
					modelBGP.SetChip(a%fldw, Mathf.FloorToInt(a/fldw), fldm[a]+3, 1f, 1f, 1f);
				}
			}
			else if(gamec <= 0)
			{
				for(int a=0;a<fldw*fldh;a++)
				{
					mainBGP.SetChip(a%fldw, Mathf.FloorToInt(a/fldw), fld[a], 1f, 1f, 1f);
					modelBGP.SetChip(a%fldw, Mathf.FloorToInt(a/fldw), fldm[a], 1f, 1f, 1f);
				}
				gamef = 2;
				gamec = 0;
			}
		}

		// 回転プレイヤーアクション
		else if(gamef == 2)
		{
			if(Input.GetMouseButtonDown(0))
			{
				tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				// ×100 converts to hundredths, +fldw*12 moves the board's left edge to 0, and /24
				// is the cell size. Example: width 4, tap at x 0 gives (0+48)/24 = 2, column 2.
				// Rows also add 116 for the 1.16 downward shift.
				int tx = Mathf.FloorToInt((tp.x*100f + fldw*12)/24f);
				int ty = Mathf.FloorToInt((tp.y*100f + fldh*12 + 116f)/24f);
				// Taps off the board are ignored and cost no spin.
				if(0 <= tx && tx < fldw && 0 <= ty && ty < fldh)
				{
					spinc--;
					SpinDraw(spinc);
					spinx = tx;
					spiny = ty;
					gamef = 3;
					// 16 frames of flip animation; the first decrement hits 15.
					gamec = 16;
				}
			}
		}

		// 回転
		else if(gamef == 3)
		{
			gamec--;
			if(gamec == 15)
			{
				soundM.sePlay(3,0.75f);
				for(int y=-1;y<2;y++)
				{
					if(spiny+y >= 0 && spiny+y < fldh)
					{
						for(int x=-1;x<2;x++)
						{
							if(spinx+x >= 0 && spinx+x < fldw)
							{
								mainBGP.SetChip(spinx+x, spiny+y, fld[(spiny+y)*fldw+(spinx+x)]+3, 1f, 1f, 1f);
							}
						}
					}
				}
			}
			else if(gamec == 10)
			{
				for(int y=-1;y<2;y++)
				{
					if(spiny+y >= 0 && spiny+y < fldh)
					{
						for(int x=-1;x<2;x++)
						{
							if(spinx+x >= 0 && spinx+x < fldw)
							{
								// The actual inversion happens here, midway through the animation,
								// and only on fld.
								fld[(spiny+y)*fldw+(spinx+x)] = (fld[(spiny+y)*fldw+(spinx+x)] + 1) % 2;
								mainBGP.SetChip(spinx+x, spiny+y, 5, 1f, 1f, 1f);
							}
						}
					}
				}
			}
			else if(gamec == 5)
			{
				for(int y=-1;y<2;y++)
				{
					if(spiny+y >= 0 && spiny+y < fldh)
					{
						for(int x=-1;x<2;x++)
						{
							if(spinx+x >= 0 && spinx+x < fldw)
							{
								mainBGP.SetChip(spinx+x, spiny+y, fld[(spiny+y)*fldw+(spinx+x)]+3, 1f, 1f, 1f);
							}
						}
					}
				}
			}
			else if(gamec <= 0)
			{
				for(int y=-1;y<2;y++)
				{
					if(spiny+y >= 0 && spiny+y < fldh)
					{
						for(int x=-1;x<2;x++)
						{
							if(spinx+x >= 0 && spinx+x < fldw)
							{
								mainBGP.SetChip(spinx+x, spiny+y, fld[(spiny+y)*fldw+(spinx+x)], 1f, 1f, 1f);
							}
						}
					}
				}
				// The result is checked only once the spins are used up, so a board that matches
				// early still waits for the remaining taps.
				if(spinc <= 0)
				{
					missf = false;
					// A single mismatched cell is enough for a miss.
					for(int i=0;i<fldw*fldh;i++)
					{
						if(fld[i] != fldm[i])
						{
							missf = true;
							break;
						}
					}
					if(missf)
					{
						gamef = 5;		// ミス
						gamec = 161;
					}
					else
					{
						gamef = 4;		// クリア
						gamec = 65;
					}
				}
				else
				{
					gamef = 2;			// 回転回数が残っている：続ける
					gamec = 0;
				}
			}
		}

		// クリア
		else if(gamef == 4)
		{
			gamec--;
			if(gamec == 64)
			{
				soundM.sePlay(4,0.75f);
				// Score rises on the first clear frame, so the next puzzle's size and spin count
				// already use the new score.
				score++;
				ScoreDraw(score);
				mainfSR.enabled = true;
				modelfSR.enabled = true;
			}
			else if(gamec == 59)
			{
				// The flash sprites stay on for five frames, from 64 to 59.
				mainfSR.enabled = false;
				modelfSR.enabled = false;
			}
			else if(gamec == 4)
			{
				soundM.sePlay(3,0.75f);
				for(int a=0;a<fldw*fldh;a++)
				{
					mainBGP.SetChip(a%fldw, Mathf.FloorToInt(a/fldw), fld[a]+3, 1f, 1f, 1f);
					modelBGP.SetChip(a%fldw, Mathf.FloorToInt(a/fldw), fldm[a]+3, 1f, 1f, 1f);
				}
			}
			else if(gamec <= 0)
			{
				gamef = 1;
				gamec = 11;
			}
		}

		// ミス
		else if(gamef == 5)
		{
			gamec--;
			// Five blinks 20 frames apart: mismatched cells show chip 2 on both boards here, then
			// their own values ten frames later.
			if(gamec == 160 || gamec == 140 || gamec == 120 || gamec == 100 || gamec == 80)
			{
				soundM.sePlay(5,0.75f);
				for(int a=0;a<fldw*fldh;a++)
				{
					if(fld[a] != fldm[a])
					{
						mainBGP.SetChip(a%fldw, Mathf.FloorToInt(a/fldw), 2, 1f, 1f, 1f);
						modelBGP.SetChip(a%fldw, Mathf.FloorToInt(a/fldw), 2, 1f, 1f, 1f);
					}
				}
			}
			else if(gamec == 150 || gamec == 130 || gamec == 110 || gamec == 90 || gamec == 70)
			{
				for(int a=0;a<fldw*fldh;a++)
				{
					if(fld[a] != fldm[a])
					{
						mainBGP.SetChip(a%fldw, Mathf.FloorToInt(a/fldw), fld[a], 1f, 1f, 1f);
						modelBGP.SetChip(a%fldw, Mathf.FloorToInt(a/fldw), fldm[a], 1f, 1f, 1f);
					}
				}
			}
			else if(gamec == 60)
			{
				soundM.sePlay(6,0.75f);
				life --;
				LifeDraw(life);
				// score is unchanged since the puzzle began, so this restores the same spin count.
				spinc = Mathf.Min(score/20+1, 24);
				SpinDraw(spinc);
			}
			else if(gamec == 15)
			{
				// With lives left, the board is restored from fldd over gamec 15, 10 and 5, so the
				// same scrambled puzzle is retried.
				if(life <= 0)
				{
					GameObject.Find("CharParent_CountD").transform.position = new Vector3(-0.64f, 0.24f, 0f);
					GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("GAME OVER",0.75f, 0f, 0.75f);
					soundM.bgmPlay(2,0.5f);
					gamef = 6;
					// Game over lasts 360 frames: fade-out starts at 45 and the submit scene loads
					// at 0.
					gamec = 360;
				}
				else
				{
					soundM.sePlay(3,0.75f);
					for(int a=0;a<fldw*fldh;a++)
					{
						mainBGP.SetChip(a%fldw, Mathf.FloorToInt(a/fldw), fld[a]+3, 1f, 1f, 1f);
					}
				}
			}
			else if(gamec == 10)
			{
				for(int a=0;a<fldw*fldh;a++)
				{
					// fld is restored while the chips show 5, so the following frames draw the
					// restored values.
					fld[a] = fldd[a];
					mainBGP.SetChip(a%fldw, Mathf.FloorToInt(a/fldw), 5, 1f, 1f, 1f);
				}
			}
			else if(gamec == 5)
			{
				for(int a=0;a<fldw*fldh;a++)
				{
					mainBGP.SetChip(a%fldw, Mathf.FloorToInt(a/fldw), fld[a]+3, 1f, 1f, 1f);
				}
			}
			else if(gamec <= 0)
			{
				for(int a=0;a<fldw*fldh;a++)
				{
					mainBGP.SetChip(a%fldw, Mathf.FloorToInt(a/fldw), fld[a], 1f, 1f, 1f);
				}
				gamef = 2;
				gamec = 0;
			}
		}

		// ゲームオーバー後の得点送信へ
		else if(gamef == 6)
		{
			gamec--;
			if(gamec == 45)
			{
				FadeChange.isFadeOut = true;
			}
			else if(gamec <= 0)
			{
				Application.LoadLevel("submit");
			}
		}
	}

	// フィールド得点の描画計算
	public void ScoreDraw(int score)
	{
		// D3 pads to three digits, e.g. 7 becomes "007"; larger values print in full.
		scoreCP.SetText(score.ToString("D3"),1f,1f,1f);
	}

	// 残機の描画計算
	public void LifeDraw(int life)
	{
		// Width grows by 8 per life while height stays 14, e.g. 5 lives gives 40×14 and 0 lives
		// gives zero width.
		lifegSR.size = new Vector2(life*8,14);
	}

	// 回転回数の描画計算
	public void SpinDraw(int spinc)
	{
		// Same scaling per remaining spin, so 24 spins gives a width of 192.
		spingSR.size = new Vector2(spinc*8,14);
	}
}
