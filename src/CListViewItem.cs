using UnityEngine;

	/// <summary>
	/// Pairs a list row's array index with its scene object.
	/// </summary>
	public class CListViewItem 
	{
		public int m_Index;							// 배열 인덱스

		public GameObject m_GameObject;				// 각 Item에 설정된 GameObject x,y 좌표
	}
