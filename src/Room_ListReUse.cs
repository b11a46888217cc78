/*
 * Fills reused rows of a scrolling room list from the room data held by the TCP manager. Awake
 * registers this component with the UI manager and binds the item list, Start launches the Init
 * coroutine, and OnUpdateItem writes one room's values into a row object. Each filled row is also
 * stored in the UI manager's dictionary and gets a click handler into the event manager.
 */
using UnityEngine;

public class Room_ListReUse : Scroll_ViewListReUse
{
    void Awake()
    {
        Mng_UI.instance.room_listGrid = this;
        // Rows are read from the TCP manager's room list, so OnUpdateItem's index refers to that
        // list.
        m_ItemList = Mng_TCP.instance.room_lists;
    }
    // Use this for initialization
    void Start()
    {
        StartCoroutine(Init());
    }

    // Update is called once per frame
    void Update()
    {
    }

    public override void OnUpdateItem(int index, GameObject go)
    {
        ROOM_LIST item = (ROOM_LIST)m_ItemList[index];

		// A null entry leaves the row showing whatever it held before.
		if (item == null)
			return;

        // The previously selected room's number is read first so the check at the end can tell
        // whether this row still shows that room.
        string prev_RoomName = string.Empty;
        if (Mng_Event.instance.prev_roomList != null)
            prev_RoomName = Mng_Event.instance.prev_roomList.FindChild("Label_RoomNumber").GetComponent<UILabel>().text;

        Transform _Row = go.transform;

        if (item.game_id == (int)Game_Type.Baduk)
        {
            // The key is the room number plus a game suffix, e.g. room 5 of Baduk becomes
            // "5_Baduk"; rooms of other game ids are not stored.
            Mng_UI.instance.room_listDic[item.number.ToString() + "_Baduk"] = _Row;
        }
        else if(item.game_id == (int)Game_Type.Stand)
        {   // 섯다
            Mng_UI.instance.room_listDic[item.number.ToString() + "_Stand"] = _Row;
        }
        else if (item.game_id == (int)Game_Type.Poker)
        {
            Mng_UI.instance.room_listDic[item.number.ToString() + "_Poker"] = _Row;
        }

        if (item.game_id == (int)Game_Type.Stand)
        {   // 섯다
            _Row.FindChild("Label_Game").GetComponent<UILabel>().text = "섯다";

            // Rule 0 shows "2장", any other value "3장".
            if (item.rule == 0)
                _Row.FindChild("Label_Rule").GetComponent<UILabel>().text = "2장";
            else
                _Row.FindChild("Label_Rule").GetComponent<UILabel>().text = "3장";
        }
        else if (item.game_id == (int)Game_Type.Baduk)
        {   // 바둑이
            _Row.FindChild("Label_Game").GetComponent<UILabel>().text = "바둑이";
            _Row.FindChild("Label_Rule").GetComponent<UILabel>().text = "자유";
        }
        else if (item.game_id == (int)Game_Type.Poker)
        {   // 포커
            _Row.FindChild("Label_Game").GetComponent<UILabel>().text = "포커";
            _Row.FindChild("Label_Rule").GetComponent<UILabel>().text = "자유";
        }

        if (item.rule == ROOM_INFO_RES.Play_RuleDieRoom)
            _Row.FindChild("Label_IsDieRoom").GetComponent<UILabel>().text = "1";
        else
            _Row.FindChild("Label_IsDieRoom").GetComponent<UILabel>().text = "0";

        // The title shows the number plus one (room 0 as "1.title"), while Label_RoomNumber keeps
        // the raw number used in comparisons.
        _Row.FindChild("Label_Title").GetComponent<UILabel>().text = (item.number + 1u) + "." + item.title;
        _Row.FindChild("Label_UserNum").GetComponent<UILabel>().text = item.current_userCnt + "/" + gid.Max_UserCnt;
        _Row.FindChild("Label_RoomNumber").GetComponent<UILabel>().text = item.number.ToString();

        if (item.current_userCnt < gid.Max_UserCnt)
            _Row.FindChild("Label_Status").GetComponent<UILabel>().text = "가능";
        else
            _Row.FindChild("Label_Status").GetComponent<UILabel>().text = string.Empty;

        _Row.FindChild("Label_BaseMoney").GetComponent<UILabel>().text = Mng_Util.instance.Chip(item.base_money);

        EventDelegate enterRoom_EventDelegate = new EventDelegate(Mng_Event.instance, "On_ButtonClick_RoomList");
        enterRoom_EventDelegate.parameters[0] = Mng_Event.instance.MakeParameter(_Row, typeof(Transform));

        EventDelegate.Add(_Row.GetComponent<UIButton>().onClick, enterRoom_EventDelegate);

        if (Mng_Event.instance.prev_roomList != null )
        {
            // A selection sprite at z 0 counts as shown; if this reused row now holds a different
            // room, it is hidden and the remembered selection cleared.
            if (_Row.FindChild("Sprite_Sel").transform.position.z == 0 &&
                prev_RoomName != _Row.FindChild("Label_RoomNumber").GetComponent<UILabel>().text)
            {
                Mng_Util.instance.HideZ(_Row.FindChild("Sprite_Sel").transform);
                Mng_Event.instance.prev_roomList = null;
            }
        }
    }
}
