/*
 * Lists only the users whose room_number is 255 in a recycled scroll view. The users are taken
 * once at Start from the shared TCP user list. Each recycled row is bound to its user and given an
 * invite click handler.
 */
using UnityEngine;
using System.Collections;

public class Invite_ListReUse : Scroll_ViewListReUse 
{
    // Use this for initialization
    void Start () 
    {
        // A fresh list holds the filtered copy, so users added to Mng_TCP.instance.user_lists
        // later do not appear until Start runs again.
        m_ItemList = new ArrayList();

        for ( int i = 0; i < Mng_TCP.instance.user_lists.Count; i++)
        {
            USER_LIST_RES user = Mng_TCP.instance.user_lists[i] as USER_LIST_RES;
            
            if(user.room_number == 255) 
                m_ItemList.Add(user);
        }

        StartCoroutine ( Init() );   
    }

    public override void OnUpdateItem(int index, GameObject go)
    {
        USER_LIST_RES user = (USER_LIST_RES)m_ItemList[index];
        if(user == null)
            return;

        Transform tr = go.transform;
        tr.FindChild("Label_Account").GetComponent<UILabel>().text = user.account;
        tr.FindChild("Label_NickName").GetComponent<UILabel>().text = user.nickname;
        tr.FindChild("Label_Pos").GetComponent<UILabel>().text = "대기실";
        tr.FindChild("Label_Chip").GetComponent<UILabel>().text = Mng_Util.instance.Chip_OneUnit(user.chip);

        EventDelegate e = new EventDelegate(Mng_Event.instance, "On_ButtonClick_InviteList");
        e.parameters[0] = Mng_Event.instance.MakeParameter( tr, typeof(Transform));
        EventDelegate.Add(tr.GetComponent<UIButton>().onClick, e);
    }
}
