/*
 * Lets a scroll bar drag the recycled list. While the bar is pressed, its link to the list view is
 * cut, and each frame focuses the item at the bar's fraction of the list. The bar is hidden
 * whenever it spans the whole track.
 */
using UnityEngine;

public class Scroll_ViewListReUseScrollBar : MonoBehaviour
{
    bool          is_pressed;
    UIScrollBar   scroll_bar;         // ScrollBar
    Scroll_ViewListReUse list_reuse;
    public Transform scorll_viewList;

    // Use this for initialization
    void Start () 
    {
        scroll_bar = transform.parent.GetComponent<UIScrollBar>();
        // Without an assigned list transform, the first Scroll_ViewListReUse found in the scene is
        // used.
        if(scorll_viewList != null) list_reuse = scorll_viewList.GetComponent<Scroll_ViewListReUse>();
        else                        list_reuse = FindObjectOfType<Scroll_ViewListReUse>();
    }
    
    private void OnPress(bool pressed)
    {
        is_pressed = pressed;
        if(is_pressed)  list_reuse.m_ListView.m_Scrollbar = null;
        else            list_reuse.m_ListView.m_Scrollbar = scroll_bar;
    }

    void Update()
    {
        if(list_reuse == null) return;
        if(list_reuse.m_ItemList == null) return;

        if(is_pressed)
        {
            // With 20 items and a value of 0.5, idx is 10.
            int idx = (int)(list_reuse.m_ItemList.Count * scroll_bar.value);
            list_reuse.m_ListView.SetFocus(idx, 25f);
        }

        if(list_reuse.m_ItemList.Count < 4) scroll_bar.barSize = 1f;

        if (scroll_bar.barSize == 1f) Mng_Util.instance.HideZ(transform);
        else Mng_Util.instance.ShowZ(transform);
    }
}
