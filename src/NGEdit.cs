/*
 * Draws a text field's background and a label of its current text, scaled to the GUI ratio, with
 * an optional password mask. The text changes only through ChangeText, and a click on the
 * background calls the callback.
 */
using UnityEngine;

public class NGEdit : NGElement
{
    #region delegate.
    public delegate void delegateResult(NGElement element);

    // function pointer
    public delegateResult function;
    #endregion

    #region variable.
    string text;
    GUIStyle gs;
    bool pw;
    #endregion

    public NGEdit(NG.NGGUI.LAYOUT layout, Rect rect, string textureName, string text, GUIStyle gs, delegateResult function = null, bool pw = false, bool debug = false)
        : base(layout, rect, textureName, debug)
    {
        this.function = function;
        this.text = text;
        this.gs = gs;
        this.pw = pw;
    }

    public void ChangeText(string text)
    {
        this.text = text;
    }

    public string GetText()
    {
        return text;
    }

    override public void DrawMe(bool showLog = false)
    {
        if (!show) return;

        if (texture != null)
        {
            NGG.DrawTextureRatio(NG.NGGUI.LAYOUT.LayoutLT, GetPosition(), texture);
            if (NGG.ButtonRatio(NG.NGGUI.LAYOUT.LayoutLT, GetPosition(), null) == true)
                if (function != null)
                    function(this);
        }

        // Copies gs so that scaling the font does not alter the caller's style; for example,
        // fontSize 20 at ratio 1.5 becomes 30.
        GUIStyle tempGS = new GUIStyle(gs);
        float ratio = NGG.GetRatio();
        tempGS.fontSize = (int)(gs.fontSize * ratio);

        string temp = text;
        // pw replaces each character with an asterisk, so only the length shows.
        if (pw)
        {
            temp = string.Empty;
            for (int i = 0; i < text.Length; i++)
                temp += "*";
        }
        
		// The text is inset 20 by 14 units from the element's corner, scaled by ratio like the
		// font.
		NGG.LabelRatio(NG.NGGUI.LAYOUT.LayoutLT, new Rect(GetPosition().x + 20 * ratio, GetPosition().y + 14 * ratio, GetPosition().width, GetPosition().height), temp, tempGS);
    }
}
