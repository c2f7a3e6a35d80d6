/*
 * A clickable GUI element that draws its texture, or a separate disabled texture, and calls a
 * callback when its hit area is pressed. The hit area rtArea is laid out with the element's own
 * layout and parent just like the drawn rect, so it can differ in size from the image.
 */
using UnityEngine;

public class NGButton : NGElement
{
    #region ㅇㅇ
    public delegate void delegateResult(NGElement element);

    // function pointer
    public delegateResult function;
    /// <summary>
    /// Hit area in the same layout space as rect. Constructors without an explicit area copy rect
    /// after the base constructor has filled a zero width and height from the texture.
    /// </summary>
    public Rect rtArea;
    #endregion

    #region variable
    //비활성화 텍스쳐.
    protected Texture textureDisable;
    protected bool enable = true;
    #endregion

    #region 생성자.
    public NGButton()
        : base()
    {

    }

    public NGButton(NG.NGGUI.LAYOUT layout, Rect rect, string textureName, delegateResult function, bool debug = false)
        : base(layout, rect, textureName, debug)
    {
        this.function = function;
        rtArea = this.rect;
    }

    public NGButton(NG.NGGUI.LAYOUT layout, Rect rect, string textureName, string textureDisableName, delegateResult function, bool debug = false)
        : base(layout, rect, textureName, debug)
    {
        this.function = function;
        rtArea = this.rect;
        textureDisable = (Texture2D)Resources.Load(textureDisableName, typeof(Texture2D));

    }

    /// <summary>
    /// This overload loads no disabled texture.
    /// </summary>
    public NGButton(NG.NGGUI.LAYOUT layout, Rect rect, Rect rtArea, string textureName, delegateResult function)
        : base(layout, rect, textureName)
    {
        this.function = function;
        this.rtArea = rtArea;
    }
    #endregion

    public void Enable(bool enable)
    {
        this.enable = enable;
    }

    override public void DrawMe(bool showLog = false)
    {
        if (!show) return;

        if (showLog)
        {
            Debug.Log("rect = " + rect.ToString());
            Debug.Log("rtArea = " + rtArea.ToString());
        }


        // enable only chooses which texture is drawn; the click test always runs against rtArea,
        // placed through GetPosition(rtArea).
        if (enable)
        {
            NGG.DrawTextureRatio(NG.NGGUI.LAYOUT.LayoutLT, GetPosition(), texture);
            if (NGG.ButtonRatio(NG.NGGUI.LAYOUT.LayoutLT, GetPosition(rtArea), null) == true)
                if (function != null && enable == true)
                    function(this);
        }
        else
        {
            NGG.DrawTextureRatio(NG.NGGUI.LAYOUT.LayoutLT, GetPosition(), textureDisable);
            if (NGG.ButtonRatio(NG.NGGUI.LAYOUT.LayoutLT, GetPosition(rtArea), null) == true)
                if (function != null && enable == true)
                    function(this);
        }
    }
}
