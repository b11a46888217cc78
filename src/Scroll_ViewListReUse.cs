/*
 * Base for recycled list views. Subclasses fill m_ItemList, override OnUpdateItem and start Init,
 * which hooks both callbacks into m_ListView after a short delay.
 */
using UnityEngine;
using System.Collections;

public class Scroll_ViewListReUse : MonoBehaviour 
{
    public CUIListView m_ListView;
    public ArrayList  m_ItemList;
   
    public IEnumerator Init()
    {
        yield return new WaitForSeconds(0.1f);
        m_ListView.OnUpdateItem = OnUpdateItem;
        m_ListView.OnGetItemCount = OnGetItemCount;
        m_ListView.Init();
        
        // With m_MaxItemCount 5 and 7 items, 4 < 7, so focus jumps to item 10 and then back to 0.
        if( (m_ListView.m_MaxItemCount - 1) < m_ListView.OnGetItemCount() )
        {
            m_ListView.SetFocus(10, 0.01f);
            yield return new WaitForSeconds(0.001f);
            m_ListView.SetFocus(0, 1f);
        }   
    }

    // Update an Item
    public virtual void OnUpdateItem(int index, GameObject go) {}

    public int OnGetItemCount()
    {
        return m_ItemList.Count;
    }
}
