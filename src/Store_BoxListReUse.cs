/*
 * Shows store box entries in a recycled list. Start points m_ItemList at
 * Mng_TCP.instance.store_boxLists itself, empties it and sends a STOREBOX_LIST_REQ. Each row shows
 * a node's date, chip amount and status.
 */
using UnityEngine;
using System.Collections;

public class Store_BoxListReUse : Scroll_ViewListReUse
{
    // Use this for initialization
    void Start () 
    {       
        // This is a shared reference, not a copy, so the Clear below also empties the displayed
        // list.
        m_ItemList = Mng_TCP.instance.store_boxLists;
        
        Mng_TCP.instance.store_boxLists.Clear();
        STOREBOX_LIST_REQ request = new STOREBOX_LIST_REQ();
        Mng_TCP.instance.Send(request);

        StartCoroutine (  Init() );   
    }

    IEnumerator Req()
    {
        yield return new WaitForSeconds(0.15f);
        Mng_TCP.instance.store_boxLists.Clear();
        STOREBOX_LIST_REQ proto = new STOREBOX_LIST_REQ();
        Mng_TCP.instance.Send(proto);
    }

    public override void OnUpdateItem(int index, GameObject go)
    {
        Store_BoxListNode node = (Store_BoxListNode)m_ItemList[index];
        if( node == null )
            return;
        
        Transform tr = go.transform;
        tr.FindChild("Label_Time").GetComponent<UILabel>().text = node.list_date;
        tr.FindChild("Label_Chip").GetComponent<UILabel>().text = Mng_Util.instance.Chip( node.list_rarachip );
        tr.FindChild("Label_Status").GetComponent<UILabel>().text = node.list_status;
        // The cancel column always shows a fixed placeholder.
        tr.FindChild("Label_Cancel").GetComponent<UILabel>().text = "--";
    }
}
