/*
 * Shows every user from Mng_TCP.instance.user_lists in a recycled list. It uses the shared list
 * directly, so whatever the list holds at update time is drawn. Each row gets the user's nickname,
 * chip count, room number and a user-list click handler.
 */
using UnityEngine;

public class User_ListReUse : Scroll_ViewListReUse 
{
    // Use this for initialization
    void Start () 
    {      
        m_ItemList = Mng_TCP.instance.user_lists;
        StartCoroutine ( Init() );   
    }
    
    public override void OnUpdateItem(int index, GameObject go)
    {
        USER_LIST_RES user = (USER_LIST_RES)m_ItemList[index];
        if(user == null)
            return;

        Transform tr = go.transform;
        tr.FindChild("Label_Nickname").GetComponent<UILabel>().text = user.nickname;
        tr.FindChild("Label_Chip").GetComponent<UILabel>().text = Mng_Util.instance.Chip(user.chip);
        // Unlike the invite list, the raw room number is shown.
        tr.FindChild("Label_RoomNumber").GetComponent<UILabel>().text = user.room_number.ToString();
     
        EventDelegate e = new EventDelegate(Mng_Event.instance, "On_ButtonClick_UserList");
        e.parameters[0] = Mng_Event.instance.MakeParameter(tr, typeof(Transform));
        EventDelegate.Add (tr.GetComponent<UIButton>().onClick, e);
        
    }
}
