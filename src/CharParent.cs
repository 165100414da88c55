/*
 * Holds a display string and its colour; ClrText empties the text but keeps the colour.
 */
using UnityEngine;

public class CharParent : MonoBehaviour
{
	public string text = "";	// 表示文字列
	public Color color;			// 文字色

	// 文字列の設定
	public void SetText(string text, float r, float g, float b)
	{
		this.text = text;
		color = new Color(r,g,b,1f);
	}

	// 文字列の消去
	public void ClrText()
	{
		text = "";
	}
}
