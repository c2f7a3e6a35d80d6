/*
 * Base node of a small GUI tree. Each element stores a layout anchor and rect, resolves its
 * on-screen rect against its parent's resolved rect, and draws itself and then its children. Root
 * elements resolve against the screen size divided by NGG's ratio, so rects are in ratio-scaled
 * units; for example, a 1280-pixel-wide screen at ratio 2 gives a 640-wide root frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class NGElement
{
    public NG.NGGUI.LAYOUT layout;
    public Rect rect;
    public List<NGElement> childs;
    public string tag;    

    protected Texture texture;
    protected NGElement parent;
    protected bool show = true;

    public NGElement()
    {
        childs = new List<NGElement>();
    }

    public NGElement(NG.NGGUI.LAYOUT layout, Rect rect, string textureName = null, bool debug = false)
    {
        this.layout = layout;
        this.rect = rect;
        childs = new List<NGElement>();

        if (textureName != null)
        {
            texture = (Texture2D)Resources.Load(textureName, typeof(Texture2D));

            // A zero width means the element takes both its width and height from its texture.
            if (this.rect.width == 0)
            {
                this.rect.width = texture.width;
                this.rect.height = texture.height;

                if (debug)
                    Debug.Log("this.rect.width = " + this.rect.width);
            }
        }
    }

    public virtual void Show(bool show)
    {
        this.show = show;
    }

    public NGElement Add(NGElement element)
    {
        childs.Add(element);
        // Setting parent here is what makes the child's GetPosition resolve relative to this
        // element.
        element.parent = this;

        return element;
    }

    /// <summary>
    /// show only gates DrawMe; Draw still calls DrawChils, and each child's DrawMe checks its own
    /// flag.
    /// </summary>
    public void Draw(bool showLog = false)
    {
        DrawMe(showLog);
        DrawChils();
    }

    public void ChangePosition(NG.NGGUI.LAYOUT layout, Rect rect)
    {
        this.layout = layout;
        this.rect = rect;
    }

    public void ChangeTexture(Texture texture)
    {
        this.texture = texture;
    }

    public void ChangeImage(string imagename)
    {
        texture = (Texture2D)Resources.Load(imagename, typeof(Texture2D));
    }

    /// <summary>
    /// Lays out any rect with this element's layout and parent, as NGButton does for its hit area.
    /// </summary>
    public Rect GetPosition(Rect r)
    {
        //parent의 position을 기준으로 한다.
        if (parent == null)
        {
            return NG.NGGUI.Layout(NG.NGGUI.LAYOUT.LayoutLT, new Rect(0,0,Screen.width / NGG.GetRatio(), Screen.height/ NGG.GetRatio()),  layout, r);
        }
        else
            return NG.NGGUI.Layout(NG.NGGUI.LAYOUT.LayoutLT, parent.GetPosition(), layout, r);
    }
        
    public Rect GetPosition()
    {
        //parent의 position을 기준으로 한다.
        if (parent == null)
        {
            return NG.NGGUI.Layout(NG.NGGUI.LAYOUT.LayoutLT, new Rect(0, 0, Screen.width / NGG.GetRatio(), Screen.height / NGG.GetRatio()), layout, rect);
        }
        else
            return NG.NGGUI.Layout(NG.NGGUI.LAYOUT.LayoutLT, parent.GetPosition(), layout, rect);
    }

    public virtual void DrawChils()
    {
        if (childs.Count <= 0)
            return;

        // Children are drawn from last added to first, so the first child added is drawn last.
        for (int i = childs.Count - 1; 0 <= i; i--)
        {
            NGElement child = childs[i];
            child.Draw();
        }
    }

    virtual public void DrawMe(bool showLog = false)
    {
        if (!show) return;

        if (texture == null)
            return;

        //직접 그린다.
        NGG.DrawTextureRatio(NG.NGGUI.LAYOUT.LayoutLT, GetPosition(), texture);
    }




}
