/*
 * Keeps one TCP connection to the game server and turns its byte stream into length-prefixed
 * packets. Each packet becomes a typed message that is handed to the UI and game managers, while
 * this class also caches lobby state: rooms, human and robot user lists, seated players, and the
 * login, rolling and jackpot replies. Each frame, Update drains ready bytes into byte_buffer, cuts
 * complete frames into the recv_proto queue, then walks that queue. Registration, chat and room
 * enter and leave replies are handled at once; every other message stays queued while is_pause is
 * set, so a handler that calls Pause(-1) holds back all later messages until Resume is called.
 * Login opens the connection and sends the request, and the replies that arrive later fill the
 * save_ fields that other methods read. After the app returns from the background, the queued
 * backlog is replayed at ten times speed until it is nearly drained.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.IO;

public class Mng_TCP : MonoBehaviour
{
    /// <summary>
    /// Value of channelNum for which Login first asks Mng_Event.Is_ValidGameMenu and stops without
    /// connecting if it returns false.
    /// </summary>
    public const byte Channel_3 = 2;

    /// <summary>
    /// Null means offline: Update_Recv then skips all reading and Send drops messages. Connect and
    /// Login set it; Disconnect clears it, and so does Update_Recv when it finds the connection
    /// closed.
    /// </summary>
    public Socket server_socket;

    /// <summary>
    /// The logged-in player's own info. It is replaced only by USER_INFO_RES replies whose account
    /// equals login_account and whose is_clientReq is not 1, and it is read by
    /// Is_ValidBettingLimitUser.
    /// </summary>
    [System.NonSerialized] public USER_INFO_RES save_USER_INFO_RES = null;
    [System.NonSerialized] public CHANNEL_INFO_RES save_CHANNEL_INFO_RES = null;

    public string test_serviceIP = "203.0.113.10";
    public int test_servicePort = 10001;
    /// <summary>
    /// Login uses this pair in place of its ip and port arguments whenever Mng_UI reports the Unity
    /// build type.
    /// </summary>
    public string test_officeIP = "203.0.113.20";
    public int test_officePort = 24273;

    public string pc_serviceIPStand = "203.0.113.10";
    public int pc_servicePortStand = 30001;
    public string pc_serviceIPBP = "203.0.113.10";
    public int pc_servicePortBP = 30003;

    public string server_ip = "203.0.113.20";
    public int server_port = 24273;

    /// <summary>
    /// Received bytes not yet cut into a packet. A frame split across several Receive calls waits
    /// here, across frames, until its declared length is complete.
    /// </summary>
    ArrayList byte_buffer = new ArrayList();
    [System.NonSerialized]
    public string login_account;
    [System.NonSerialized]
    public string login_password;
    [System.NonSerialized]
    public int login_channel;
    /// <summary>
    /// Last login reply. Disconnect sets it to null, and Login treats a non-null value with result
    /// 0 on the same channel as already logged in.
    /// </summary>
    [System.NonSerialized]
    public USER_LOGIN_RES save_USER_LOGIN_RES = null;
    /// <summary>
    /// Set when a ROLLING_RES is dispatched; its betting_limitPansu is read by
    /// Is_ValidBettingLimitUser.
    /// </summary>
    [System.NonSerialized]
    public ROLLING_RES save_ROLLING_RES = null;
    /// <summary>
    /// Latest jackpot reply; Update_Jackpot reads its chip field on each 40-second tick.
    /// </summary>
    [System.NonSerialized]
    public JACKPOT_CHIP save_JACKPOT_CHIP = null;

    /// <summary>
    /// While true, pausable messages stay in recv_proto. Pause sets it; Resume clears it, and so
    /// does a positive pause_delay when it runs out.
    /// </summary>
    bool is_pause = false;
    /// <summary>
    /// Seated players keyed by their position byte. USER_INFO_RES fills it, DELETE_USER_INFO
    /// removes entries, and it is emptied on Login and on a full room exit.
    /// </summary>
    public Dictionary<byte, USER_INFO_RES> user_infos = new Dictionary<byte, USER_INFO_RES>();

    /// <summary>
    /// Holds the same ROOM_LIST objects as room_lists: the dictionary finds a room by number, while
    /// the list keeps display order. New rooms are inserted in descending base_money order, and
    /// updates change the shared object in place.
    /// </summary>
    public Dictionary<uint, ROOM_LIST> room_listsArrayDic = new Dictionary<uint, ROOM_LIST>();
    public ArrayList room_lists = new ArrayList();
    /// <summary>
    /// Human users, those numbered below 2000, keyed by number. user_lists holds the same objects
    /// in arrival order.
    /// </summary>
    public Dictionary<uint, USER_LIST_RES> user_listsDic = new Dictionary<uint, USER_LIST_RES>();
    public ArrayList user_lists = new ArrayList();
    /// <summary>
    /// Users numbered 2000 or above, kept apart from the human lists and never pushed to the user
    /// list UI by this class.
    /// </summary>
    public Dictionary<uint, USER_LIST_RES> user_listsRobotDic = new Dictionary<uint, USER_LIST_RES>();
    public ArrayList user_listsRobot = new ArrayList();
    /// <summary>
    /// Store_BoxListNode entries appended from every non-empty STOREBOX_LIST_RES.
    /// </summary>
    public ArrayList store_boxLists = new ArrayList();

    public static Mng_TCP instance_value = null;//!< 인스턴스
    /// <summary>
    /// Lazy singleton that returns the cached component if there is one. Otherwise it finds a
    /// component in the scene, and failing that creates a GameObject named Mng_TCP with a new one.
    /// The ! tests use Unity's object bool conversion, so a destroyed component also counts as
    /// missing.
    /// </summary>
    public static Mng_TCP instance
    {
        get
        {
            if (!instance_value)
            {
                instance_value = FindObjectOfType(typeof(Mng_TCP)) as Mng_TCP;
                if (!instance_value)
                {
                    GameObject container = new GameObject();
                    container.name = "Mng_TCP";
                    instance_value = container.AddComponent(typeof(Mng_TCP)) as Mng_TCP;
                }
            }
            return instance_value;
        }

        set
        {
            instance_value = value;
        }
    }

    void Awake()
    {
        // Keeps this object alive across scene loads such as Lobby, Channel and Game, together
        // with its socket, buffers and cached lists.
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
    }

    IEnumerator Heartbeat_Co()
    {
        yield break;
    }

    /// <summary>
    /// First closes any current connection, which also drops save_USER_LOGIN_RES, then connects
    /// synchronously, so the main thread blocks until the connect finishes. IPAddress.Parse accepts
    /// only a literal address, not a host name, and Socket.Connect throws if the connection cannot
    /// be made.
    /// </summary>
    public bool Connect(string ip, int port)
    {
        Disconnect();

        server_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        IPAddress remoteIPAddress = IPAddress.Parse(ip);
        IPEndPoint remoteEndPoint = new IPEndPoint(remoteIPAddress, port);
        server_socket.Connect(remoteEndPoint);

        return server_socket.Connected;
    }

    /// <summary>
    /// Linear scan of room_lists for a matching room number, returning null when none matches. The
    /// int argument is compared with the uint field after both widen to long, so a negative number
    /// never matches.
    /// </summary>
    public ROOM_LIST Get_RoomList(int number)
    {
        for (int i = 0; i < room_lists.Count; i++)
        {
            ROOM_LIST room_list = ((ROOM_LIST)room_lists[i]);
            if (room_list.number == number)
            {
                return room_list;
            }
        }

        return null;
    }

    /// <summary>
    /// True when games played (win_cnt plus lose_cnt) have reached betting_limitPansu and
    /// is_validUser is at least 2. Example: 30 wins and 20 losses against a limit of 50 with
    /// is_validUser 2 gives true; with 19 losses it gives false. Precondition: save_USER_INFO_RES,
    /// save_ROLLING_RES and save_USER_LOGIN_RES must all be non-null.
    /// </summary>
    public bool Is_ValidBettingLimitUser()
    {
        if ((save_USER_INFO_RES.win_cnt + save_USER_INFO_RES.lose_cnt) >= Mng_TCP.instance.save_ROLLING_RES.betting_limitPansu
            && Mng_TCP.instance.save_USER_LOGIN_RES.is_validUser >= 2)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Coroutine that returns early for two reasons: the Channel_3 menu gate, or an existing
    /// successful login on the same channel, which only loads the Lobby scene. Otherwise it shows a
    /// loading window, drops the old connection and all cached user, room and seat data, waits half
    /// a second, connects and sends USER_LOGIN_REQ. The reply is handled later by Update_Recv, not
    /// here.
    /// </summary>
    public IEnumerator Login(string ip, int port, string account, string password, int channelNum)
    {
        if (Mng_UI.instance.build_type == Mng_UI.Build_Type.Unity)
        {
            ip = instance.test_officeIP; port = instance.test_officePort;
        }

        if (channelNum == Channel_3)
        {
            if (!Mng_Event.instance.Is_ValidGameMenu())
            {
                yield break;
            }
        }

        // The reconnect path below calls Disconnect, which nulls save_USER_LOGIN_RES. So this
        // shortcut applies only after a USER_LOGIN_RES with result 0 has arrived on the current
        // connection.
        if (Mng_TCP.instance.save_USER_LOGIN_RES != null && Mng_TCP.instance.save_USER_LOGIN_RES.result == 0
            && login_channel == channelNum)
        {
            StartCoroutine(Mng_UI.instance.On_NextScene("Lobby"));
            yield break;
        }

        Transform inst = Mng_Model.instance.Get_Model("UI/Loading_Window", Mng_UI.instance.ui_root);
        inst.name = "Loading_Window";

        // Clears the cached lists before reconnecting so entries from the previous session are not
        // merged with those the new session sends.
        Disconnect();
        Mng_TCP.instance.user_listsDic.Clear();
        Mng_TCP.instance.user_lists.Clear();
        Mng_TCP.instance.user_listsRobotDic.Clear();
        Mng_TCP.instance.user_listsRobot.Clear();
        Mng_TCP.instance.room_lists.Clear();
        Mng_TCP.instance.room_listsArrayDic.Clear();
        Mng_TCP.instance.user_infos.Clear();

        // WaitForSeconds counts scaled time, so this wait is shorter while the resume replay has
        // Time.timeScale at 10.
        yield return new WaitForSeconds(0.5f);
        server_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        IPAddress remoteIPAddress = IPAddress.Parse(ip);
        IPEndPoint remoteEndPoint = new IPEndPoint(remoteIPAddress, port);
        server_socket.Connect(remoteEndPoint);

        if (server_socket.Connected)
        {
            USER_LOGIN_REQ proto = new USER_LOGIN_REQ();
            // game_id defaults to Baduk and is replaced only for the Stand and Poker game types.
            // is_pc is sent as 2 on PC and 0 otherwise.
            proto.version = 69;
            proto.account = account;
            proto.password = password;
            proto.game_id = gid.Baduk;
            if (Mng_UI.instance.game_idEnum == Game_Type.Stand) { proto.game_id = gid.Stand; }
            else if (Mng_UI.instance.game_idEnum == Game_Type.Poker) { proto.game_id = gid.Poker; }
            if (Mng_UI.instance.is_pc) { proto.is_pc = 2; } else { proto.is_pc = 0; }
            proto.device_id = Mng_Android.instance.GCM_regID;
            Mng_TCP.instance.Send(proto);
        }
        else
        {
            // On this path no request is sent; a message box is shown and the coroutine waits
            // three seconds before recording the credentials.
            Mng_UI.instance.Show_Msgbox("로그인 실패!\n\n- 네트워크 오류", 2.0f);
            yield return new WaitForSeconds(3);
        }

        // Recorded on both paths. login_account is later compared with USER_INFO_RES.account to
        // pick the player's own info, and login_channel is used in the same-channel shortcut
        // above.
        login_account = account;
        login_password = password;
        login_channel = channelNum;
    }

    /// <summary>
    /// Disconnect(true) ends the connection and marks the socket reusable, then the field is nulled
    /// so Update_Recv and Send treat the client as offline. Clearing save_USER_LOGIN_RES makes the
    /// next Login reconnect instead of taking the already-logged-in shortcut. With no socket, it
    /// only clears the login reply.
    /// </summary>
    public void Disconnect()
    {
        if (server_socket != null) { server_socket.Disconnect(true); server_socket = null; }
        save_USER_LOGIN_RES = null;
    }

    /// <summary>
    /// Serializes the message with its own Write method and sends the bytes on the blocking socket.
    /// With no socket, the message is dropped without any error.
    /// </summary>
    public void Send(Proto_Base msgData)
    {
        if (server_socket == null) { return; }

        server_socket.Send(msgData.Write());
    }

    /// <summary>
    /// Counts a positive pause_delay down by scaled frame time and clears is_pause when it reaches
    /// zero. Pause(-1) leaves the delay negative, so that pause never expires here and needs
    /// Resume. Example: Pause(1.5f) at 60 frames per second clears after about 90 frames, or about
    /// 9 frames while timeScale is 10.
    /// </summary>
    void Update_PauseDelay()
    {
        if (pause_delay > 0)
        {
            pause_delay -= Time.deltaTime;
            if (pause_delay <= 0)
            {
                is_pause = false;
            }
        }
    }

    /// <summary>
    /// The pause timer runs before dispatch, so a pause that expires this frame lets held messages
    /// through in the same frame. The room list UI is refreshed every frame after dispatch.
    /// </summary>
    void Update()
    {
        Update_PauseDelay();
        Update_Recv();
        Update_Jackpot();

        Mng_UI.instance.Room_ListRefresh(false);
        return;
    }

    float test_delay = 0; 

    /// <summary>
    /// Every 0.05 seconds this pushes made-up ROOM_LIST, USER_LIST_RES and DELETE_USER_LIST
    /// messages straight into recv_proto. They then go through the same handlers in Update_Recv as
    /// received ones, but only on frames where a connected socket lets Update_Recv reach its
    /// dispatch loop. Even user numbers get room 255, odd ones a random room below 200; F1 and F2
    /// switch the camera off and on.
    /// </summary>
    void Update_Test()
    {
        test_delay += Time.deltaTime;
        if (test_delay > 0.05f)
        {
            test_delay = 0;

            ROOM_LIST room_list = new ROOM_LIST();
            room_list.id = pid.PID_ROOM_LIST; room_list.number = (uint)Random.Range(0, 200); room_list.game_id = gid.Baduk; room_list.title = "aaaaa";
            room_list.base_money = 100 * room_list.number; room_list.current_userCnt = 1;
            recv_proto.Add(room_list);

            USER_LIST_RES user_list = new USER_LIST_RES();
            user_list.id = pid.PID_USER_LIST_RES; user_list.number = (uint)Random.Range(0, 1000); user_list.account = "aaaaa"; user_list.nickname = "bbbbb" + user_list.number; user_list.chip = 10000000;
            if ((user_list.number % 2) == 0) { user_list.room_number = 255; } else { user_list.room_number = (byte)Random.Range(0, 200); }
            recv_proto.Add(user_list);

            DELETE_USER_LIST del_user_list = new DELETE_USER_LIST();
            del_user_list.id = pid.PID_DELETE_USER_LIST; del_user_list.number = (uint)Random.Range(0, 1000); 
            recv_proto.Add(del_user_list);
        }

        if (Input.GetKeyUp(KeyCode.F1))
        {
            Mng_UI.instance.Set_ActiveCamera(false);
        }
        if (Input.GetKeyUp(KeyCode.F2))
        {
            Mng_UI.instance.Set_ActiveCamera(true);
        }
    }

    float jackpot_updateDelay = 0;

    /// <summary>
    /// Each time more than 40 seconds of scaled time have built up, this starts a Chip_Co animation
    /// on every jackpot label that exists, in both the UI and game managers. It reads
    /// save_JACKPOT_CHIP, so a jackpot reply must have arrived by the first tick on which any label
    /// is present.
    /// </summary>
    void Update_Jackpot()
    {
        jackpot_updateDelay += Time.deltaTime;
        if (jackpot_updateDelay > 40)
        {
            jackpot_updateDelay = 0;

            if (Mng_UI.instance.label_jackpot != null)
            {
                StartCoroutine(Mng_Util.instance.Chip_Co(Mng_TCP.instance.save_JACKPOT_CHIP.chip, Mng_UI.instance.label_jackpot));
            }
            if (Mng_Game.instance.label_jackpot != null)
            {
                StartCoroutine(Mng_Util.instance.Chip_Co(Mng_TCP.instance.save_JACKPOT_CHIP.chip, Mng_Game.instance.label_jackpot));
            }
        }
    }
    /// <summary>
    /// Unity passes true when the app goes to the background and false when it returns. The camera
    /// is switched off in both cases. On return, resumed_recvProto is set to 0 so the next
    /// Update_Recv counts the backlog and starts the fast replay, which turns the camera back on
    /// when it ends.
    /// </summary>
    void OnApplicationPause(bool paused)
    { 
        Mng_UI.instance.Set_ActiveCamera(false);
        if (!paused)
        {
            resumed_recvProto = 0;
        }
    }

    /// <summary>
    /// State of the post-background replay: -1 means idle, 0 means resumed but not yet counted, and
    /// above 0 is the number of queued messages still to finish.
    /// </summary>
    public int resumed_recvProto = -1;
    /// <summary>
    /// Parsed messages waiting for dispatch, in arrival order. Messages held by a pause stay here
    /// across frames.
    /// </summary>
    ArrayList recv_proto = new ArrayList();
    /// <summary>
    /// Messages handled in the current pass. They are removed from recv_proto only after the pass.
    /// </summary>
    ArrayList recv_protoRemoveReserv = new ArrayList();
    /// <summary>
    /// Runs once per frame in three stages. It reads whatever bytes are ready without blocking,
    /// cuts complete frames out of byte_buffer into typed messages on recv_proto, then dispatches
    /// queued messages to their handlers.
    /// </summary>
    void Update_Recv()
    {
        if (server_socket == null)
        {
            // No socket means no backlog can arrive, so a pending replay is ended at once and the
            // camera is restored.
            if (resumed_recvProto == 0)
            {
                resumed_recvProto = -1;
                Mng_UI.instance.Set_ActiveCamera(true);
            }
            return;
        }
        else if (!server_socket.Connected)
        {
            // The field is nulled directly, without Disconnect, so save_USER_LOGIN_RES and the
            // cached lists are kept. From the next frame the null branch above applies.
            server_socket = null;
            Mng_UI.instance.Show_Msgbox("접속이 끊겼습니다", 10000, 1, 0);
            return;
        }

        ArrayList arraylist_sockets = new ArrayList();
        arraylist_sockets.Add(server_socket);
        // Select with a 100 microsecond timeout removes the socket from the list unless it has
        // data or a close to read. The foreach below therefore runs only when Receive will return
        // without waiting.
        Socket.Select(arraylist_sockets, null, null, 100);

        foreach (Socket socket in arraylist_sockets)
        {
            // At most 2000 bytes are taken per frame; any further data stays in the socket for
            // later frames.
            byte[] recv_array = new byte[2000];
            // A read of 0 means the peer closed the connection. The socket is disconnected (not
            // disposed, so a Disconnect before then still works), and the next frame's Connected
            // check handles it.
            int recv = socket.Receive(recv_array);
            if (recv == 0) { socket.Disconnect(false); }
            for (int i = 0; i < recv; i++)
            {
                byte_buffer.Add(recv_array[i]);

            }
        }

        // Frame layout: a 2-byte length read in BinaryReader's little-endian order, then that many
        // bytes of message, from which Proto_Base.Get_Type reads the message type. At least two
        // buffered bytes are needed to read a length.
        while (byte_buffer.Count > 1)
        {
            // The whole buffer is copied into the stream on every pass, but only its first two
            // bytes are read.
            MemoryStream mem_stream = new MemoryStream((byte[])byte_buffer.ToArray(typeof(byte)), false);
            BinaryReader reader = new BinaryReader(mem_stream);

            short packet_size = reader.ReadInt16();

            // A frame is cut out only when complete. Example: with 10 bytes buffered and a length
            // of 6, the frame is 8 bytes, bytes 2 to 7 become the message and 2 bytes remain. With
            // a length of 9, 11 bytes are needed, so the loop stops until more data arrives; a
            // negative length also stops it.
            if (packet_size >= 0 && packet_size + sizeof(short) <= byte_buffer.Count)
            {
                ArrayList packet_bytes = new ArrayList(byte_buffer);

                // The copy is trimmed first after the frame's end and then of its length prefix,
                // leaving exactly packet_size bytes.
                packet_bytes.RemoveRange(packet_size + sizeof(short), packet_bytes.Count - (packet_size + sizeof(short)));
                packet_bytes.RemoveRange(0, sizeof(short));

                // Consumes the frame, prefix included, so the next pass starts at the following
                // length field.
                byte_buffer.RemoveRange(0, packet_size + sizeof(short));

                byte[] packet_arr = (byte[])packet_bytes.ToArray(typeof(byte));

                short id = Proto_Base.Get_Type(packet_arr);
                // Only the listed types are queued. A frame with any other type id has already
                // been consumed from byte_buffer and is dropped.
                switch (id)
                {
                    case pid.PID_LEAVE_ROOM_RES: { LEAVE_ROOM_RES proto = new LEAVE_ROOM_RES(); proto.Read(packet_arr); recv_proto.Add(proto); break; }
                    case pid.PID_USER_LOGIN_RES: { USER_LOGIN_RES proto = new USER_LOGIN_RES(); proto.Read(packet_arr); recv_proto.Add(proto); break; }
                    case pid.PID_CHANNEL_INFO_RES: { CHANNEL_INFO_RES proto = new CHANNEL_INFO_RES(); proto.Read(packet_arr); recv_proto.Add(proto); break; }
                    case pid.PID_USER_INFO_RES: { USER_INFO_RES proto = new USER_INFO_RES(); proto.Read(packet_arr); recv_proto.Add(proto); break; }
                    case pid.PID_USER_LIST_RES: { USER_LIST_RES proto = new USER_LIST_RES(); proto.Read(packet_arr); recv_proto.Add(proto); break; }
                    case pid.PID_ENTER_ROOM_RES: { ENTER_ROOM_RES proto = new ENTER_ROOM_RES(); proto.Read(packet_arr); recv_proto.Add(proto); break; }
                    case pid.PID_ROOM_LIST: { ROOM_LIST proto = new ROOM_LIST(); proto.Read(packet_arr); recv_proto.Add(proto); break; }
                    case pid.PID_DELETE_ROOM_LIST: { DELETE_ROOM_LIST proto = new DELETE_ROOM_LIST(); proto.Read(packet_arr); recv_proto.Add(proto); break; }
                    case pid.PID_DELETE_USER_LIST: { DELETE_USER_LIST proto = new DELETE_USER_LIST(); proto.Read(packet_arr); recv_proto.Add(proto); break; }
                    case pid.PID_FREE_CHARGE_RES: { FREE_CHARGE_RES proto = new FREE_CHARGE_RES(); proto.Read(packet_arr); recv_proto.Add(proto); break; }

                    case pid.PID_STOREBOX_LIST_RES: { STOREBOX_LIST_RES proto = new STOREBOX_LIST_RES(); proto.Read(packet_arr); recv_proto.Add(proto); break; }
                    case pid.PID_STOREBOX_RES: { STOREBOX_RES proto = new STOREBOX_RES(); proto.Read(packet_arr); recv_proto.Add(proto); break; }
                    case pid.PID_NOTICE_RES: { NOTICE_RES proto = new NOTICE_RES(); proto.Read(packet_arr); recv_proto.Add(proto); break; }
                    case pid.PID_MEMO_RES: { MEMO_RES proto = new MEMO_RES(); proto.Read(packet_arr); recv_proto.Add(proto); break; }

                    case pid.PID_DELETE_USER_INFO: { DELETE_USER_INFO proto = new DELETE_USER_INFO(); proto.Read(packet_arr); recv_proto.Add(proto); break; }

                    case pid.PID_DIV_FIRST_CARD: { DIV_FIRST_CARD proto = new DIV_FIRST_CARD(); proto.Read(packet_arr); recv_proto.Add(proto); break; }
                    case pid.PID_BETTING_REQ: { BETTING_REQ proto = new BETTING_REQ(); proto.Read(packet_arr); recv_proto.Add(proto); break; }
                    case pid.PID_BETTING_RESULT: { BETTING_RESULT proto = new BETTING_RESULT(); proto.Read(packet_arr); recv_proto.Add(proto); break; }
                    case pid.PID_GAME_RESULT: { GAME_RESULT proto = new GAME_RESULT(); proto.Read(packet_arr); recv_proto.Add(proto); break; }
                    case pid.PID_VIEW_CLOSE_CARD: { VIEW_CLOSE_CARD proto = new VIEW_CLOSE_CARD(); proto.Read(packet_arr); recv_proto.Add(proto); break; }
                    case pid.PID_GAME_SITUATION: { GAME_SITUATION proto = new GAME_SITUATION(); proto.Read(packet_arr); recv_proto.Add(proto); break; }

                    case pid.PID_ROLLING_RES: { ROLLING_RES proto = new ROLLING_RES(); proto.Read(packet_arr); recv_proto.Add(proto); break; }
                    case pid.PID_JACKPOT_CHIP: { JACKPOT_CHIP proto = new JACKPOT_CHIP(); proto.Read(packet_arr); recv_proto.Add(proto); break; }

                    case pid.PID_ROOM_INFO_RES: { ROOM_INFO_RES proto = new ROOM_INFO_RES(); proto.Read(packet_arr); recv_proto.Add(proto); break; }
                    case pid.PID_DIV_CARD: { DIV_CARD proto = new DIV_CARD(); proto.Read(packet_arr); recv_proto.Add(proto); break; }
                    case pid.PID_STAND_ABANDON_CARD_REQ: { STAND_ABANDON_CARD_REQ proto = new STAND_ABANDON_CARD_REQ(); proto.Read(packet_arr); recv_proto.Add(proto); break; }
                    case pid.PID_ABANDON_CARD_RESULT: { ABANDON_CARD_RESULT proto = new ABANDON_CARD_RESULT(); proto.Read(packet_arr); recv_proto.Add(proto); break; }

                    case pid.PID_CHAT_RES: { CHAT_RES proto = new CHAT_RES(); proto.Read(packet_arr); recv_proto.Add(proto); break; }
                    case pid.PID_VOTE_KICKOUT_REQ: { VOTE_KICKOUT_REQ proto = new VOTE_KICKOUT_REQ(); proto.Read(packet_arr); recv_proto.Add(proto); break; }
                    case pid.PID_USER_AGREE_INVITE_REQ: { USER_AGREE_INVITE_REQ proto = new USER_AGREE_INVITE_REQ(); proto.Read(packet_arr); recv_proto.Add(proto); break; }

                    case pid.PID_REG_RES: { REG_RES proto = new REG_RES(); proto.Read(packet_arr); recv_proto.Add(proto); break; }

                    case pid.PID_CHANGE_TRUMP_REQ: { CHANGE_TRUMP_REQ proto = new CHANGE_TRUMP_REQ(); proto.Read(packet_arr); recv_proto.Add(proto); break; }
                    case pid.PID_CHANGE_TRUMP_RESULT: { CHANGE_TRUMP_RESULT proto = new CHANGE_TRUMP_RESULT(); proto.Read(packet_arr); recv_proto.Add(proto); break; }
                    
                    case pid.PID_REGAME_JOIN_REQ: { REGAME_JOIN_REQ proto = new REGAME_JOIN_REQ(); proto.Read(packet_arr); recv_proto.Add(proto); break; }
                    case pid.PID_REGAME_JOIN_RESULT: { REGAME_JOIN_RESULT proto = new REGAME_JOIN_RESULT(); proto.Read(packet_arr); recv_proto.Add(proto); break; }
                }
            }
            else { break; }
        }

        // First pass after a resume: the queue length becomes the backlog count. More than one
        // message sets Time.timeScale to 10, which also speeds up pause delays, the jackpot timer
        // and any WaitForSeconds in handler coroutines; zero or one message ends the replay at
        // once.
        if (resumed_recvProto == 0)
        {
            resumed_recvProto = recv_proto.Count;
            if (resumed_recvProto > 1) { Time.timeScale = 10; }
            else { resumed_recvProto = -1; Mng_UI.instance.Set_ActiveCamera(true); }
        }
        // Handlers never remove entries from recv_proto during the pass, so the index stays valid
        // while the loop runs.
        for (int i = 0; i < recv_proto.Count; i++)
        {
            Proto_Base protoBase = (recv_proto[i] as Proto_Base);

            // During a replay a pause holds every message, including the types the first switch
            // normally lets through. Skipped messages are not reserved for removal, so they stay
            // queued.
            if ((resumed_recvProto != -1) && (is_pause))
            {
                continue;
            }

            // First switch: registration, chat and room enter and leave replies are handled even
            // while paused. Each is then reserved for removal and jumps past the second switch
            // with continue.
            switch (protoBase.id)
            {
                case pid.PID_REG_RES:
                    {
                        REG_RES proto = (protoBase as REG_RES);

                        // Account-creation replies for the three sign-up request types are handled
                        // here. Lookup of ID and password, and duplicate checks, come in the two
                        // branches below.
                        if (proto.type == REG_REQ.Reg_GoogleReq || proto.type == REG_REQ.Reg_NormalReq || proto.type == REG_REQ.Multi_IDCreate)
                        {
                            // GameObject.Find only finds active objects; any registration window
                            // it finds is destroyed before the result is shown.
                            if (GameObject.Find("Reg_Agree") != null) { Destroy(GameObject.Find("Reg_Agree").gameObject); }
                            if (GameObject.Find("Reg_GoogleForm") != null) { Destroy(GameObject.Find("Reg_GoogleForm").gameObject); }
                            if (GameObject.Find("Reg_Main") != null) { Destroy(GameObject.Find("Reg_Main").gameObject); }
                            if (GameObject.Find("Multi_IDCreate") != null) { Destroy(GameObject.Find("Multi_IDCreate").gameObject); }

                            if (proto.result == 0)
                            {
                                if (proto.type == REG_REQ.Multi_IDCreate)
                                {
                                    Transform inst = Mng_Model.instance.Get_Model("UI/Multi_IDCreateComplete", Mng_UI.instance.ui_root);
                                    // The confirm button is wired to a Mng_Event handler by method
                                    // name, with the button's Transform passed as the first
                                    // parameter.
                                    EventDelegate eventDelegate = new EventDelegate(Mng_Event.instance, "On_ButtonClick_MultiIDCreateComplete");
                                    eventDelegate.parameters[0] = Mng_Event.instance.MakeParameter(inst.FindChild("Btn_Comfirm"), typeof(Transform));
                                    EventDelegate.Add(inst.FindChild("Btn_Comfirm").GetComponent<UIButton>().onClick, eventDelegate);

                                    // Stores the new account on the cached login reply, which must
                                    // be non-null at this point.
                                    save_USER_LOGIN_RES.multi_account = proto.account;
                                }
                                else
                                {
                                    Transform inst = Mng_Model.instance.Get_Model("UI/Reg_CompleteNormal", Mng_UI.instance.ui_root);
                                    EventDelegate eventDelegate = new EventDelegate(Mng_Event.instance, "On_ButtonClick_RegComplete");
                                    eventDelegate.parameters[0] = Mng_Event.instance.MakeParameter(inst.FindChild("Btn_Comfirm"), typeof(Transform));
                                    EventDelegate.Add(inst.FindChild("Btn_Comfirm").GetComponent<UIButton>().onClick, eventDelegate);
                                }
                            }
                            else if (proto.type == REG_REQ.Reg_NormalReq)
                            {
                                // For normal sign-up, result codes 1 to 4 each have their own
                                // message; any other nonzero code shows nothing.
                                if (proto.result == 1)
                                {
                                    Mng_UI.instance.Show_Msgbox("이미 가입된 회원입니다. 다시 한번 확인해주세요.", 2.0f);
                                }
                                else if (proto.result == 2)
                                {
                                    Mng_UI.instance.Show_Msgbox("존재하지 않는 아이디 입니다", 2.0f);
                                }
                                else if (proto.result == 3)
                                {
                                    Mng_UI.instance.Show_Msgbox("이미 중복된 닉네임이 있습니다. 신규 회원가입을 통해 가입해 주십시요.", 2.0f);
                                }
                                else if (proto.result == 4)
                                {
                                    Mng_UI.instance.Show_Msgbox("이미 가입된 구글계정 입니다. 다시 한번 확인해주세요.", 2.0f);
                                }
                            }
                            else
                            {
                                // For the other sign-up types, codes 1 to 3 have their own
                                // messages and every other nonzero code gets the generic failure
                                // message.
                                if (proto.result == 1)
                                {
                                    Mng_UI.instance.Show_Msgbox("이미 가입된 회원입니다. 다시 한번 확인해주세요.", 2.0f);
                                }
                                else if (proto.result == 2)
                                {
                                    Mng_UI.instance.Show_Msgbox("아이디와 비밀번호를 다르게 해 주십시오.", 2.0f);
                                }
                                else if (proto.result == 3)
                                {
                                    Mng_UI.instance.Show_Msgbox("비밀번호가 너무 단순 합니다.", 2.0f);
                                }
                                else
                                {
                                    Mng_UI.instance.Show_Msgbox("회원 가입 실패", 2.0f);
                                }
                            }
                        }
                        else if (proto.type == REG_REQ.Find_IDPassword || proto.type == REG_REQ.Find_IDPasswordName)
                        {
                            if (proto.result == 0)
                            {
                                // If both lookup windows are open, the second one found is used
                                // because it is assigned last.
                                Transform findIDPass = null;
                                if (GameObject.Find("Reg_FindIDPass") != null) { findIDPass = GameObject.Find("Reg_FindIDPass").transform; }
                                if (GameObject.Find("Reg_FindIDPassName") != null) { findIDPass = GameObject.Find("Reg_FindIDPassName").transform; }

                                if (findIDPass != null)
                                {
                                    findIDPass.FindChild("Label_ID").GetComponent<UILabel>().text = proto.account;
                                    findIDPass.FindChild("Label_Pass").GetComponent<UILabel>().text = proto.password;
                                }

                                // Ticks auto-login and fills the login inputs. These objects are
                                // found by name and must be active in the scene when a successful
                                // lookup reply arrives.
                                GameObject.Find("Check_BoxAutoLogin").GetComponent<UIToggle>().value = true;
                                GameObject.Find("Input_ID").GetComponent<UIInput>().value = proto.account;
                                GameObject.Find("Input_Password").GetComponent<UIInput>().value = proto.password;
                            }
                            else
                            {
                                Mng_UI.instance.Show_Msgbox("회원정보가 존재하지 않습니다", 2.0f);
                            }
                        }
                        else
                        {
                            // The remaining types are duplicate checks. Success sets Mng_Event's
                            // ID or nickname check flag to true; failure shows a message but
                            // leaves the flag unchanged.
                            if (proto.result == 0)
                            {
                                if (proto.type == REG_REQ.Duple_CheckAcount)
                                {
                                    Mng_UI.instance.Show_Msgbox("사용 가능한 아이디 입니다", 2.0f);
                                    Mng_Event.instance.reg_googleFormCheckID = true;
                                }
                                else if (proto.type == REG_REQ.Duple_CheckNickname)
                                {
                                    Mng_UI.instance.Show_Msgbox("사용 가능한 닉네임 입니다", 2.0f);
                                    Mng_Event.instance.reg_googleFormCheckNickname = true;
                                }
                                else if (proto.type == REG_REQ.Duple_CheckRecommand)
                                {
                                    Mng_UI.instance.Show_Msgbox("사용 가능한 추천인아이디 입니다", 2.0f);
                                }
                            }
                            else
                            {
                                if (proto.type == REG_REQ.Duple_CheckAcount)
                                {
                                    Mng_UI.instance.Show_Msgbox("중복된 아이디 입니다", 2.0f);
                                }
                                else if (proto.type == REG_REQ.Duple_CheckNickname)
                                {
                                    Mng_UI.instance.Show_Msgbox("중복된 닉네임 입니다", 2.0f);
                                }
                                else if (proto.type == REG_REQ.Duple_CheckRecommand)
                                {
                                    Mng_UI.instance.Show_Msgbox("존재하지 않는 추천인아이디 입니다", 2.0f);
                                }
                            }
                        }

                        // Reserved rather than removed. The continue skips the second switch and
                        // its Remove_RecvProtoReserv call, so each message is reserved only once.
                        Remove_RecvProtoReserv(protoBase);

                        continue;
                    }

                case pid.PID_CHAT_RES:
                    {
                        CHAT_RES proto = (protoBase as CHAT_RES);
                        // Chat goes to the game manager only while the current scene is named
                        // Game; otherwise it goes to the UI manager.
                        if (Mng_UI.instance.cur_sceneName == "Game")
                        {
                            Mng_Game.instance.Recv_CHAT_RES(proto);
                        }
                        else
                        {
                            Mng_UI.instance.Recv_CHAT_RES(proto);
                        }
                        Remove_RecvProtoReserv(protoBase);

                        continue;
                    }

                case pid.PID_ENTER_ROOM_RES:
                    {
                        ENTER_ROOM_RES proto = (protoBase as ENTER_ROOM_RES);
                        Mng_UI.instance.Recv_ENTER_ROOM_RES(proto);

                        Remove_RecvProtoReserv(protoBase);
                        continue;
                    }

                case pid.PID_LEAVE_ROOM_RES:
                    {
                        LEAVE_ROOM_RES proto = (protoBase as LEAVE_ROOM_RES);
                        // Exit_Room clears seat data and the entered-room flag, then lets the UI
                        // handle the reply. Any other result goes to the game manager with seats
                        // left as they are.
                        if (proto.result == LEAVE_ROOM_RES.Exit_Room)
                        {
                            Mng_Game.instance.is_enterRoom = false;
                            Mng_TCP.instance.user_infos.Clear();
                            Mng_UI.instance.Recv_LEAVE_ROOM_RES(proto);
                        }
                        else
                        {
                            Mng_Game.instance.Recv_LEAVE_ROOM_RES(proto);
                        }

                        Remove_RecvProtoReserv(protoBase);
                        continue;
                    }

                    // 일시정지 당하는 패킷들
                default:
                    // The continue leaves the message queued, and it is reached again on a later
                    // frame once is_pause is false.
                    if (is_pause) { continue; }
                    break;
            }

                        
            // Second switch: every message that reaches it is reserved for removal at the end of
            // the loop body, including types with no case here.
            switch (protoBase.id)
            {
                case pid.PID_REGAME_JOIN_REQ:
                    {
                        REGAME_JOIN_REQ proto = (protoBase as REGAME_JOIN_REQ);

                        // Game-flow messages call Pause(-1) before starting their Mng_Game
                        // coroutine, so all later pausable messages, in this pass and later
                        // frames, wait until Resume is called. Unity runs a coroutine up to its
                        // first yield inside StartCoroutine, so the pause is already set when that
                        // first step runs.
                        Mng_TCP.instance.Pause(-1);
                        StartCoroutine(Mng_Game.instance.Recv_REGAME_JOIN_REQ(proto));

                        break;
                    }

                case pid.PID_REGAME_JOIN_RESULT:
                    {
                        REGAME_JOIN_RESULT proto = (protoBase as REGAME_JOIN_RESULT);

                        // This result sets no pause, so the messages after it keep flowing while
                        // its coroutine runs.
                        StartCoroutine(Mng_Game.instance.Recv_REGAME_JOIN_RESULT(proto));

                        break;
                    }

                case pid.PID_CHANGE_TRUMP_REQ:
                    {
                        CHANGE_TRUMP_REQ proto = (protoBase as CHANGE_TRUMP_REQ);

                        Mng_TCP.instance.Pause(-1);
                        StartCoroutine(Mng_Game.instance.Recv_CHANGE_TRUMP_REQ(proto));

                        break;
                    }

                case pid.PID_CHANGE_TRUMP_RESULT:
                    {
                        CHANGE_TRUMP_RESULT proto = (protoBase as CHANGE_TRUMP_RESULT);

                        Mng_TCP.instance.Pause(-1);
                        StartCoroutine(Mng_Game.instance.Recv_CHANGE_TRUMP_RESULT(proto));

                        break;
                    }

                case pid.PID_USER_LOGIN_RES:
                    {
                        USER_LOGIN_RES proto = (protoBase as USER_LOGIN_RES);
                        // The UI handler runs before the reply is cached, so during
                        // Recv_USER_LOGIN_RES the field still holds the previous value, which is
                        // null right after Login.
                        Mng_UI.instance.Recv_USER_LOGIN_RES(proto);
                        save_USER_LOGIN_RES = proto;

                        break;
                    }

                case pid.PID_CHANNEL_INFO_RES:
                    {
                        CHANNEL_INFO_RES proto = (protoBase as CHANNEL_INFO_RES);
                        // Cached before the UI handler runs, the reverse of the login reply's
                        // order.
                        save_CHANNEL_INFO_RES = proto;
                        Mng_UI.instance.Recv_CHANNEL_INFO_RES(proto);

                        break;
                    }

                case pid.PID_USER_INFO_RES:
                    {
                        USER_INFO_RES proto = (protoBase as USER_INFO_RES);
                        if (proto.is_clientReq != 1 && proto.account == Mng_TCP.instance.login_account)
                        {
                            save_USER_INFO_RES = proto;
                        }

                        // Any position other than 255 stores this info under that seat, replacing
                        // the earlier entry. Info with position 255 is only passed to the UI.
                        if (proto.position != 255)
                        {
                            Mng_TCP.instance.user_infos[proto.position] = proto;
                        }

                        Mng_UI.instance.Recv_USER_INFO_RES(proto);

                        break;
                    }

                case pid.PID_USER_LIST_RES:
                    {
                        USER_LIST_RES proto = (protoBase as USER_LIST_RES);

                        // RBP
                        if (proto.number >= 2000)
                        {
                            // 해당 유저가 존재하면 리프레쉬
                            if (Mng_TCP.instance.user_listsRobotDic.ContainsKey(proto.number))
                            {
                                // An existing entry is updated field by field rather than
                                // replaced, so the same object stays in both the list and the
                                // dictionary and keeps its list position.
                                USER_LIST_RES user_list = Mng_TCP.instance.user_listsRobotDic[proto.number];
                                user_list.number = proto.number;
                                user_list.account = proto.account;
                                user_list.nickname = proto.nickname;
                                user_list.chip = proto.chip;
                                user_list.room_number = proto.room_number;
                            }
                            // 추가
                            else
                            {
                                Mng_TCP.instance.user_listsRobot.Add(proto);
                                Mng_TCP.instance.user_listsRobotDic[proto.number] = proto;
                            }
                        }
                        // Human
                        else
                        {
                            // 해당 유저가 존재하면 리프레쉬
                            if (Mng_TCP.instance.user_listsDic.ContainsKey(proto.number))
                            {
                                USER_LIST_RES user_list = Mng_TCP.instance.user_listsDic[proto.number];
                                user_list.number = proto.number;
                                user_list.account = proto.account;
                                user_list.nickname = proto.nickname;
                                user_list.chip = proto.chip;
                                user_list.room_number = proto.room_number;
                            }
                            // 추가
                            else
                            {
                                Mng_TCP.instance.user_lists.Add(proto);
                                Mng_TCP.instance.user_listsDic[proto.number] = proto;
                            }

                            // Only human changes refresh the user list UI; robot changes are only
                            // stored.
                            Mng_UI.instance.User_ListRefresh(false);
                        }
                        break;
                    }

                case pid.PID_DELETE_USER_LIST:
                    {
                        DELETE_USER_LIST proto = (protoBase as DELETE_USER_LIST);

                        // RBP
                        if (proto.number >= 2000)
                        {
                            // Unknown numbers are ignored. The list and dictionary entries are
                            // removed together so the two stay paired.
                            if(Mng_TCP.instance.user_listsRobotDic.ContainsKey(proto.number))
                            {
                                USER_LIST_RES user_list = Mng_TCP.instance.user_listsRobotDic[proto.number];
                                Mng_TCP.instance.user_listsRobot.Remove(user_list);
                                Mng_TCP.instance.user_listsRobotDic.Remove(proto.number);
                            }
                        }
                        // Human
                        else
                        {
                            if (Mng_TCP.instance.user_listsDic.ContainsKey(proto.number))
                            {
                                USER_LIST_RES user_list = Mng_TCP.instance.user_listsDic[proto.number];
                                Mng_TCP.instance.user_lists.Remove(user_list);
                                Mng_TCP.instance.user_listsDic.Remove(proto.number);
                            }

                            // The human list UI is refreshed even when the number was not found.
                            Mng_UI.instance.User_ListRefresh(false);
                        }
                            
                        break;
                    }

                case pid.PID_ROOM_LIST:
                    {
                        ROOM_LIST proto = (protoBase as ROOM_LIST);

                        if (Mng_TCP.instance.room_listsArrayDic.ContainsKey(proto.number))
                        {
                            // An update in place keeps the room at its list position, even when
                            // its base_money changes.
                            ROOM_LIST room_list = Mng_TCP.instance.room_listsArrayDic[proto.number];

                            room_list.number = proto.number;
                            room_list.game_id = proto.game_id;
                            room_list.current_userCnt = proto.current_userCnt;
                            room_list.title = proto.title;
                            room_list.base_money = proto.base_money;
                            room_list.rule = proto.rule;
                        }
                        else
                        {
                            bool is_inserted = false;
                            // A new room goes before the first room whose base_money is less than
                            // or equal to its own. Example: [500, 300, 100] plus a new 300 gives
                            // [500, 300 (new), 300, 100]. A room smaller than all others, or the
                            // first room of an empty list, is appended.
                            for (int j = 0; j < Mng_TCP.instance.room_lists.Count; j++)
                            {
                                ROOM_LIST room_list = ((ROOM_LIST)Mng_TCP.instance.room_lists[j]);
                                if (proto.base_money >= room_list.base_money)
                                {
                                    Mng_TCP.instance.room_lists.Insert(j, proto);
                                    is_inserted = true;
                                    break;
                                }
                            }

                            if (!is_inserted)
                            {
                                Mng_TCP.instance.room_lists.Add(proto);
                            }

                            Mng_TCP.instance.room_listsArrayDic[proto.number] = proto;
                        }

                        Mng_UI.instance.Room_ListRefresh(false);
                        break;
                    }

                case pid.PID_DELETE_ROOM_LIST:
                    {
                        DELETE_ROOM_LIST proto = (protoBase as DELETE_ROOM_LIST);

                        if (Mng_TCP.instance.room_listsArrayDic.ContainsKey(proto.number))
                        {
                            ROOM_LIST room_list = Mng_TCP.instance.room_listsArrayDic[proto.number];
                            Mng_TCP.instance.room_lists.Remove(room_list);
                            Mng_TCP.instance.room_listsArrayDic.Remove(proto.number);
                        }

                        Mng_UI.instance.Room_ListRefresh(true); 

                        break;
                    }

                case pid.PID_FREE_CHARGE_RES:
                    {
                        FREE_CHARGE_RES proto = (protoBase as FREE_CHARGE_RES);
                        Mng_UI.instance.Recv_FREE_CHARGE_RES(proto);

                        break;
                    }

                case pid.PID_STOREBOX_LIST_RES:
                    {
                        STOREBOX_LIST_RES proto = (protoBase as STOREBOX_LIST_RES);

                        // An empty reply neither changes store_boxLists nor refreshes the store
                        // UI.
                        if (proto.count == 0)
                        {
                            break;
                        }

                        // The reply carries parallel arrays indexed by j, each needing at least
                        // count entries. New nodes are appended to whatever store_boxLists already
                        // holds.
                        for (int j = 0; j < proto.count; j++)
                        {
                            Store_BoxListNode node = new Store_BoxListNode();

                            node.list_date = proto.list_date[j];
                            node.list_rarachip = proto.list_rarachip[j];
                            node.list_status = proto.list_status[j];
                            node.idx = proto.idx[j];

                            Mng_TCP.instance.store_boxLists.Add(node);
                        }

                        Mng_UI.instance.Store_BoxListRefresh();

                        break;
                    }

                case pid.PID_STOREBOX_RES:
                    {
                        STOREBOX_RES proto = (protoBase as STOREBOX_RES);
                        Mng_UI.instance.Recv_STOREBOX_RES(proto);

                        break;
                    }

                case pid.PID_NOTICE_RES:
                    {
                        NOTICE_RES proto = (protoBase as NOTICE_RES);
                        Mng_UI.instance.Recv_NOTICE_RES(proto);
                        break;
                    }

                case pid.PID_MEMO_RES:
                    {
                        MEMO_RES proto = (protoBase as MEMO_RES);
                        Mng_UI.instance.Recv_MEMO_RES(proto);
                        break;
                    }

                case pid.PID_DELETE_USER_INFO:
                    {
                        DELETE_USER_INFO proto = (protoBase as DELETE_USER_INFO);
                        // Dictionary.Remove on a position that is not present returns false and
                        // changes nothing.
                        Mng_TCP.instance.user_infos.Remove(proto.position);

                        Mng_Game.instance.Recv_DELETE_USER_INFO(proto);
                        break;
                    }

                case pid.PID_DIV_FIRST_CARD:
                    {
                        DIV_FIRST_CARD proto = (protoBase as DIV_FIRST_CARD);

                        Mng_TCP.instance.Pause(-1);
                        StartCoroutine(Mng_Game.instance.Recv_DIV_FIRST_CARD(proto));

                        break;
                    }

                case pid.PID_BETTING_REQ:
                    {
                        BETTING_REQ proto = (protoBase as BETTING_REQ);

                        Mng_TCP.instance.Pause(-1);
                        StartCoroutine(Mng_Game.instance.Recv_BETTING_REQ(proto));

                        break;
                    }

                case pid.PID_BETTING_RESULT:
                    {
                        BETTING_RESULT proto = (protoBase as BETTING_RESULT);
                        // Here Pause comes after StartCoroutine, so the coroutine's first step
                        // runs before the pause is set. A Resume made in that step would be undone
                        // by this call.
                        StartCoroutine(Mng_Game.instance.Recv_BETTING_RESULT(proto));

                        Mng_TCP.instance.Pause(-1);
                        break;
                    }

                case pid.PID_GAME_RESULT:
                    {
                        GAME_RESULT proto = (protoBase as GAME_RESULT);
                        // Pauses first, then calls the handler directly rather than as a
                        // coroutine.
                        Mng_TCP.instance.Pause(-1);
                        Mng_Game.instance.Recv_GAME_RESULT(proto);

                        break;
                    }

                case pid.PID_VIEW_CLOSE_CARD:
                    {
                        VIEW_CLOSE_CARD proto = (protoBase as VIEW_CLOSE_CARD);

                        Mng_TCP.instance.Pause(-1);
                        StartCoroutine(Mng_Game.instance.Recv_VIEW_CLOSE_CARD(proto));

                        break;
                    }

                case pid.PID_GAME_SITUATION:
                    {
                        GAME_SITUATION proto = (protoBase as GAME_SITUATION);
                        Mng_Game.instance.Recv_GAME_SITUATION(proto);

                        break;
                    }

                case pid.PID_ROLLING_RES:
                    {
                        ROLLING_RES proto = (protoBase as ROLLING_RES);
                        // The cached reply is what Is_ValidBettingLimitUser reads. The next scene
                        // depends on the platform: Lobby on PC, Channel otherwise.
                        Mng_TCP.instance.save_ROLLING_RES = proto;

                        Mng_UI.instance.is_showNotice = false;

                        if (Mng_UI.instance.is_pc)
                        {
                            StartCoroutine(Mng_UI.instance.On_NextScene("Lobby"));
                        }
                        else
                        {
                            StartCoroutine(Mng_UI.instance.On_NextScene("Channel"));
                        }
                        break;
                    }

                case pid.PID_JACKPOT_CHIP:
                    {
                        JACKPOT_CHIP proto = (protoBase as JACKPOT_CHIP);
                        // Only cached here; Update_Jackpot shows the amount on its next 40-second
                        // tick.
                        Mng_TCP.instance.save_JACKPOT_CHIP = proto;
                        
                        break;
                    }

                case pid.PID_ROOM_INFO_RES:
                    {
                        ROOM_INFO_RES proto = (protoBase as ROOM_INFO_RES);

                        Mng_Game.instance.Recv_ROOM_INFO_RES(proto);

                        break;
                    }

                case pid.PID_DIV_CARD:
                    {
                        DIV_CARD proto = (protoBase as DIV_CARD);

                        Mng_TCP.instance.Pause(-1);
                        StartCoroutine(Mng_Game.instance.Recv_DIV_CARD(proto));

                        break;
                    }

                case pid.PID_STAND_ABANDON_CARD_REQ:
                    {
                        STAND_ABANDON_CARD_REQ proto = (protoBase as STAND_ABANDON_CARD_REQ);
                        // Pauses and then calls the handler directly, as GAME_RESULT does.
                        Mng_TCP.instance.Pause(-1);
                        Mng_Game.instance.Recv_STAND_ABANDON_CARD_REQ(proto);

                        break;
                    }

                case pid.PID_ABANDON_CARD_RESULT:
                    {
                        ABANDON_CARD_RESULT proto = (protoBase as ABANDON_CARD_RESULT);
                        Mng_Game.instance.Recv_ABANDON_CARD_RESULT(proto);

                        break;
                    }

                case pid.PID_VOTE_KICKOUT_REQ:
                    {
                        VOTE_KICKOUT_REQ proto = (protoBase as VOTE_KICKOUT_REQ);
                        Mng_Game.instance.Recv_VOTE_KICKOUT_REQ(proto);

                        break;
                    }

                case pid.PID_USER_AGREE_INVITE_REQ:
                    {
                        USER_AGREE_INVITE_REQ proto = (protoBase as USER_AGREE_INVITE_REQ);
                        Mng_Game.instance.Recv_USER_AGREE_INVITE_REQ(proto);

                        break;
                    }
            }

            // Reached by every message that passed the pause check without an early continue,
            // whether or not the second switch had a case for it.
            Remove_RecvProtoReserv(protoBase);
        }

        Remove_RecvProto();
    }

    // 패킷은 한 프레임에 못 지우기 때문에 미리 지워놨음
    void Remove_RecvProto()
    {
        // ArrayList.Remove drops the first element equal to each reserved message. Messages not
        // reserved, such as those held by a pause, stay for the next frame.
        for (int j = 0; j < recv_protoRemoveReserv.Count; j++)
        {
            recv_proto.Remove(recv_protoRemoveReserv[j]);
        }
        recv_protoRemoveReserv.Clear();
    }
    /// <summary>
    /// Every handled message passes through here once. During a replay it also counts the backlog
    /// down, and at one or fewer it restores normal speed, the idle state and the camera. Example:
    /// a backlog of 5 sets timeScale to 10; after the fourth handled message the count reaches 1
    /// and timeScale returns to 1.
    /// </summary>
    void Remove_RecvProtoReserv(Proto_Base protoBase)
    {
        recv_protoRemoveReserv.Add(protoBase);

        if (resumed_recvProto > 0)
        {
            resumed_recvProto--;
            if (resumed_recvProto <= 1)
            {
                Time.timeScale = 1;
                resumed_recvProto = -1;
                Mng_UI.instance.Set_ActiveCamera(true);
            }
        }
    }

    float pause_delay = 0;
    /// <summary>
    /// A positive delay lifts the pause after that many seconds of scaled time, through
    /// Update_PauseDelay. Zero or a negative value, such as the -1 the handlers pass, holds it
    /// until Resume. A new call replaces any earlier delay.
    /// </summary>
    public void Pause(float delay)
    {
        is_pause = true;
        pause_delay = delay;
    }
    /// <summary>
    /// Clears the pause at once but leaves pause_delay as it is. A delay that is still positive
    /// only clears is_pause again when it runs out.
    /// </summary>
    public void Resume()
    {
        is_pause = false;
    }
}
