/*
 * Keeps a grid of tile numbers and colours in two flat arrays, row-major with row 0 at the bottom.
 * ChangeScr must run first, because SetChip and FillChip index the arrays it allocates and throw
 * outside them.
 */
using UnityEngine;

public class BGParent : MonoBehaviour
{
	public int scrw, scrh;		// 画面幅・高さ(チップ数)
	public int[] chip;			// チップ番号(y*scrw+x、0行目が一番下)
	public Color[] chipc;		// チップ色

	// 画面サイズ変更
	public void ChangeScr(int w, int h)
	{
		scrw = w;
		scrh = h;
		chip = new int[w*h];
		chipc = new Color[w*h];
	}

	// 表示位置の設定：チップ(x,y)は位置+(0.24x,0.24y)に描かれる
	public void OfsBG(Vector3 ofs)
	{
		transform.position = ofs;
	}

	// 矩形の塗りつぶし(両端を含む)
	public void FillChip(int x1, int y1, int x2, int y2, int c, float r, float g, float b)
	{
		for(int y=y1;y<=y2;y++)
		{
			for(int x=x1;x<=x2;x++)
			{
				SetChip(x,y,c,r,g,b);
			}
		}
	}

	// チップ1つの設定
	public void SetChip(int x, int y, int c, float r, float g, float b)
	{
		chip[y*scrw+x] = c;
		chipc[y*scrw+x] = new Color(r,g,b,1f);
	}
}
