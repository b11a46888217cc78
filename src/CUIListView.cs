using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Recycling list on a scroll view: a fixed set of rows (m_MaxItemCount at most) is refilled with
/// whichever items are in view, so a long list needs no more objects than fit on screen.
/// </summary>
public class CUIListView : MonoBehaviour {
	public delegate void UpdateItem(int index, GameObject go);
	public delegate int GetItemCount();

	public UpdateItem OnUpdateItem;
	public GetItemCount OnGetItemCount;
	public int m_MaxItemCount = 10;
	public UIScrollBar m_Scrollbar;
	public GameObject m_ItemTemplate;	// each row is a copy of it; blank rows without one

	private List<CListViewItem> m_Items = new List<CListViewItem>();
	private int m_FirstIndex;		// item shown in the first row
	private const float ITEM_HEIGHT = 60f;

	//--------------------------------------------------------
	public void Init() {
		for (int i = m_Items.Count; i < m_MaxItemCount; i++) {
			GameObject go = m_ItemTemplate != null ? (GameObject)Instantiate(m_ItemTemplate) : new GameObject();
			go.name = "Item" + i;
			go.transform.parent = transform;
			go.SetActive(true);
			go.transform.localPosition = new Vector3(0, -i * ITEM_HEIGHT, 0);
			m_Items.Add(new CListViewItem { m_Index = i, m_GameObject = go });
		}
		m_FirstIndex = 0;
		Refresh();
	}
	//--------------------------------------------------------
	public void Refresh() {
		if (OnGetItemCount == null)		// not yet initialised
			return;
		int count = OnGetItemCount();
		m_FirstIndex = System.Math.Max(0, System.Math.Min(m_FirstIndex, count - m_Items.Count));
		for (int i = 0; i < m_Items.Count; i++) {
			CListViewItem item = m_Items[i];
			item.m_Index = m_FirstIndex + i;
			bool used = item.m_Index < count;
			item.m_GameObject.SetActive(used);
			if (used)
				OnUpdateItem(item.m_Index, item.m_GameObject);
		}
		if (m_Scrollbar != null) {
			m_Scrollbar.barSize = count <= m_Items.Count ? 1f : (float)m_Items.Count / count;
			m_Scrollbar.value = count <= m_Items.Count ? 0f : (float)m_FirstIndex / (count - m_Items.Count);
		}
	}
	//--------------------------------------------------------
	// The view jumps to the index: there is no scroll animation, so the speed is not used.
	public void SetFocus(int index, float speed) {
		m_FirstIndex = index;
		Refresh();
	}
}
