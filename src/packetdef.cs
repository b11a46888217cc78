/*
 * Defines the fixed-layout packets exchanged with the game server, each a Proto_Base subclass.
 * Outgoing classes override Write: fill the public fields, then Write calls Make_Header with the
 * class's pid id, appends each field in order at its fixed width and returns Get_Buffer. Incoming
 * classes expose Read, which calls Read_Header and then fills fields in arrival order. Direction
 * follows which method a class has, not its REQ/RES suffix; BETTING_REQ, for one, is read. Each
 * fixsize is a hard-coded total that works out to 4 plus the field widths, counting byte as 1, int
 * and uint as 4, long as 8 and each string at its stated width.
 */
using System;

using System.Xml.Serialization;




/******************************************/
/*              NOTICE_REQ                */
/******************************************/
public class NOTICE_REQ:Proto_Base
{
    /// <summary>
    /// Only the numeric byte stored in type goes on the wire, so these codes carry the meaning of
    /// the notice.
    /// </summary>
    public const byte Notice = 0;	/* 공지사항 */
    public const byte Shut_Down = 1;	/* 폐쇄 */
    public const byte User_Out = 2;	/* 유저강제퇴장 */
    public const byte Destroy_Room = 3;	/* 방폭파 */
    
    public byte type; 
    /// <summary>
    /// Written at a fixed width of 200, the same figure counted in fixsize.
    /// </summary>
    public String message;	// 200
    
    /// <summary>
    /// 205 = 4 + 1 for type + 200 for message. The number is not derived from the fields, so
    /// changing a field or width here means editing it by hand.
    /// </summary>
    public override Int16 fixsize(){return 205;}
    public override byte[] Write()
    {	
        // pid.PID_NOTICE_REQ is the command id for this packet. Each class passes its own id to
        // Make_Header, so ids must stay unique.
        Make_Header(pid.PID_NOTICE_REQ);		
        Write(type); Write(message, 200);
        return Get_Buffer(); 
    }	
};
/******************************************/

/******************************************/
/*           REGAME_JOIN_REQ              */
/******************************************/
public class REGAME_JOIN_REQ:Proto_Base
{
    /// <summary>
    /// One slot per seat, sized by gid.Max_UserCnt. Read fills every slot however many seats are in
    /// use.
    /// </summary>
    public byte[] join_user = new byte[gid.Max_UserCnt];	
    public long[] join_chip = new long[gid.Max_UserCnt];
    
    /// <summary>
    /// The fixed 49 does not follow gid.Max_UserCnt the way the loops do, so the constant and the
    /// seat count have to be kept in step by hand.
    /// </summary>
    public override Int16 fixsize(){return 49;}
    public void Read(byte[] input)	
    {
        Read_Header(input);	
        // All of join_user is read first, then all of join_chip, so the arrays are not interleaved
        // per seat.
        for(int i=0;i<gid.Max_UserCnt;i++){Read(ref join_user[i]);}	
        for(int i=0;i<gid.Max_UserCnt;i++){Read(ref join_chip[i]);}	
    }	
};
/******************************************/

/******************************************/
/*           REGAME_JOIN_RES              */
/******************************************/
public class REGAME_JOIN_RES:Proto_Base
{
    public byte is_join; 
    
    /// <summary>
    /// 5 = 4 + the single is_join byte.
    /// </summary>
    public override Int16 fixsize(){return 5;}
    public override byte[] Write()
    {	
        Make_Header(pid.PID_REGAME_JOIN_RES);		
        Write(is_join);
        return Get_Buffer(); 
    }	
};
/******************************************/

/******************************************/
/*         REGAME_JOIN_RESULT             */
/******************************************/
public class REGAME_JOIN_RESULT:Proto_Base
{
    public byte position; 
    public byte is_join;
    public long user_chip;
    public long betting_chip;
    public long table_chip;
    
    /// <summary>
    /// 30 = 4 + position and is_join at 1 each + three longs at 8 each.
    /// </summary>
    public override Int16 fixsize(){return 30;}
    public void Read(byte[] input)	
    {
        Read_Header(input);	
        // Each Read takes the next bytes of the input in sequence, so this order is the wire
        // order, and swapping two calls shifts every later field.
        Read(ref position); 
        Read(ref is_join);
        Read(ref user_chip);
        Read(ref betting_chip);
        Read(ref table_chip);
    }	
};
/******************************************/


/******************************************/
/*             CHANGE_TRUMP_REQ           */
/******************************************/
public class CHANGE_TRUMP_REQ:Proto_Base
{
    public byte position; 
    public byte is_first;
    public byte cutting_step;
    
    /// <summary>
    /// 7 = 4 + three single-byte fields.
    /// </summary>
    public override Int16 fixsize(){return 7;}
    public void Read(byte[] input)	
    {
        Read_Header(input);	
        Read(ref position); 
        Read(ref is_first);
        Read(ref cutting_step);
    }	
};
/******************************************/

/******************************************/
/*           ROLLING_REQ                  */
/******************************************/
public class ROLLING_REQ:Proto_Base
{
    public byte game_id;
    
    /// <summary>
    /// 5 = 4 + game_id.
    /// </summary>
    public override Int16 fixsize(){return 5;}
    public override byte[] Write()
    {	
        Make_Header(pid.PID_ROLLING_REQ);		
        Write(game_id); 
        return Get_Buffer(); 
    }	
};
/******************************************/

/******************************************/
/*           CHANGE_TRUMP_RES             */
/******************************************/
public class CHANGE_TRUMP_RES:Proto_Base
{
    /// <summary>
    /// Write sends exactly indexes 0 to 3, so the array must hold at least four entries and any
    /// extra ones are not sent.
    /// </summary>
    public byte[] change_trump = new byte[4];	
    
    /// <summary>
    /// 8 = 4 + four trump bytes.
    /// </summary>
    public override Int16 fixsize(){return 8;}
    public override byte[] Write()
    {	
        Make_Header(pid.PID_CHANGE_TRUMP_RES);		
        Write(change_trump[0]); Write(change_trump[1]); Write(change_trump[2]); Write(change_trump[3]); 
        return Get_Buffer(); 
    }	
};
/******************************************/

/******************************************/
/*           CHANGE_TRUMP_RESULT          */
/******************************************/
public class CHANGE_TRUMP_RESULT:Proto_Base
{
    public byte position; 
    public byte cutting_step; 
    public byte[] change_trump = new byte[4];	
    public byte[] replace_trump = new byte[4];	
    public String rank_text;    /*30*/
    public byte[] cutting_trump = new byte[4];	
    public byte[] arrange_trump = new byte[4];	
    /// <summary>
    /// 52 = 4 + 2 single bytes + four 4-byte arrays (16) + ps.Rank_TextSize, which leaves 30 for
    /// rank_text as its note says.
    /// </summary>
    public override Int16 fixsize(){return 52;}
    public void Read(byte[] input)	
    {
        Read_Header(input);	
        Read(ref position); 
        Read(ref cutting_step);
        Read(ref change_trump[0]); Read(ref change_trump[1]); Read(ref change_trump[2]); Read(ref change_trump[3]);	
        Read(ref replace_trump[0]); Read(ref replace_trump[1]); Read(ref replace_trump[2]); Read(ref replace_trump[3]);	
        // rank_text sits between the replace and cutting arrays on the wire, so it is read in that
        // middle slot.
        Read(ref rank_text,ps.Rank_TextSize);
        Read(ref cutting_trump[0]); Read(ref cutting_trump[1]); Read(ref cutting_trump[2]); Read(ref cutting_trump[3]);	
        Read(ref arrange_trump[0]); Read(ref arrange_trump[1]); Read(ref arrange_trump[2]); Read(ref arrange_trump[3]);	
    }	
};
/******************************************/

/******************************************/
/*             REG_REQ                    */
/******************************************/
public class REG_REQ:Proto_Base
{
    /* game id */
    public const byte Baduk_Game = 0;	
    /// <summary>
    /// The game id codes run from 0 for Baduk_Game to 3 for Stand_Game, and they are the bytes
    /// stored in game_id and game_idBy.
    /// </summary>
    public const byte Poker_Game = 1;	
    public const byte Matgo_Game = 2;	
    public const byte Stand_Game = 3;

    /* 등록/조회 타입 */
    public const byte Reg_NormalReq = 0;	/* 일반적인 회원가입 */
    public const byte Reg_GoogleReq = 1;	/* 구글 회원가입 */
    public const byte Find_IDPassword = 2;	/* ID/PW 조회 */
    public const byte Duple_CheckAcount = 3;	/* 아이디 중복체크 */
    public const byte Duple_CheckNickname = 4;	/* 닉네임 중복체크 */
    public const byte Duple_CheckRecommand = 5;	/* 추천인 아이디 중복체크 */
    public const byte Google_Agree = 6;	/* 구글 계정 사용등록 */
    public const byte Find_IDPasswordName = 7;	/* ID/PW/NAME 조회 */
    public const byte Device_UniqueCheck = 8;	/* 유니크 아이디 체크 */	
    public const byte Multi_IDCreate = 9; /* 멀티 계정 생성 */
    
    /// <summary>
    /// type takes one of the codes 0 to 9 above. Registration, lookups and duplicate checks all
    /// share this layout, and Write sends every string at full width whichever type is set.
    /// </summary>
    public byte type;  
    public byte game_id;  
    public byte game_idBy;  
    public String account;	// 30
    public String password;	// 20
    public String account_google;	// 100

    public String real_name;	// 30
    public String sex;	// 10
    public String nickname;	// 30
    public String birthday;	// 100
    public String account_recommand;	// 30
    public String android_id;	// 30
    public String mac_adress;	// 30
    public String serial_number;	// 30
    
    /// <summary>
    /// 447 = 4 + 3 bytes + strings of 30, 20, 100, 30, 10, 30, 100, 30, 30, 30 and 30. The account,
    /// password and nickname constants are taken at the 30, 20 and 30 noted beside their fields.
    /// </summary>
    public override Int16 fixsize(){return 447;}
    public override byte[] Write()
    {	
        Make_Header(pid.PID_REG_REQ);		
        Write(type);
        Write(game_id);
        Write(game_idBy);
        Write(account, ps.MAX_ACCOUNT_LENGTH);
        Write(password, ps.MAX_PASSWORD_LENGTH);
        Write(account_google, 100);

        Write(real_name, 30);
        Write(sex, 10);
        Write(nickname, ps.MAX_NICKNAME_LENGTH);
        Write(birthday, 100);
        Write(account_recommand, 30);
        Write(android_id, 30);
        Write(mac_adress, 30);
        Write(serial_number, 30);

        return Get_Buffer(); 
    }	
};
/******************************************/

/******************************************/
/*             REG_RES                    */
/******************************************/
public class REG_RES:Proto_Base
{
    public byte type; 
    public byte result; 
    public byte game_id;
    public byte game_idBy;
    public String account;	// 30
    public String password;	// 20
    /// <summary>
    /// Read at width 200 here, while REG_REQ writes account_google at 100, so the two directions
    /// have separate layouts.
    /// </summary>
    public String account_google;	// 200
    
    /// <summary>
    /// 258 = 4 + four bytes + 30 + 20 + 200.
    /// </summary>
    public override Int16 fixsize(){return 258;}
    public void Read(byte[] input)	
    {
        Read_Header(input);	
        Read(ref type); 
        Read(ref result);
        Read(ref game_id);
        Read(ref game_idBy);
        Read(ref account, ps.MAX_ACCOUNT_LENGTH); 
        Read(ref password, ps.MAX_PASSWORD_LENGTH); 
        Read(ref account_google, 200);
    }	
};
/******************************************/

/******************************************/
/*            USER_LOGIN_REQ              */
/******************************************/
public class USER_LOGIN_REQ:Proto_Base
{
    public uint version;  
    public String account;	// 30
    public String password;	// 20
    public byte is_pc;  
    public byte game_id;  
    public String device_id; 	// 200
    public String imei;	// 50
    
    /// <summary>
    /// 310 = 4 + 4 for the uint version + 30 + 20 + two bytes + 200 + 50.
    /// </summary>
    public override Int16 fixsize(){return 310;}
    public override byte[] Write()
    {	
        Make_Header(pid.PID_USER_LOGIN_REQ);		
        Write(version);
        Write(account, ps.MAX_ACCOUNT_LENGTH);
        Write(password, ps.MAX_PASSWORD_LENGTH);
        Write(is_pc);
        Write(game_id);
        Write(device_id, 200);
        Write(imei, 50);
        return Get_Buffer(); 
    }	
};
/******************************************/

/******************************************/
/*            USER_LOGIN_RES              */
/******************************************/
public class USER_LOGIN_RES:Proto_Base
{
    /// <summary>
    /// result and is_validUser are 4-byte ints, unlike most result fields in this file, which are
    /// single bytes.
    /// </summary>
    public int result = 0; 
    public int is_validUser = 0; 
    public byte is_googleAgree = 0;	
    public String user_name;	// 30
    public String multi_account;	// 30
    
    /// <summary>
    /// 73 = 4 + 4 + 4 + 1 + 30 + 30.
    /// </summary>
    public override Int16 fixsize(){return 73;}
    public void Read(byte[] input)	
    {
        Read_Header(input);	
        Read(ref result); 
        Read(ref is_validUser);
        Read(ref is_googleAgree);
        Read(ref user_name, 30);
        Read(ref multi_account, 30);
    }	
};
/******************************************/

/******************************************/
/*         CHANNEL_INFO_REQ               */
/******************************************/
public class CHANNEL_INFO_REQ:Proto_Base
{
    /// <summary>
    /// Nothing is written between Make_Header and Get_Buffer, so the whole packet is the base 4.
    /// </summary>
    public override Int16 fixsize(){return 4;}
    public override byte[] Write()
    {	
        Make_Header(pid.PID_CHANNEL_INFO_REQ);		
        return Get_Buffer(); 
    }	
};
/******************************************/

/******************************************/
/*         CHANNEL_INFO_REQ_BP            */
/******************************************/
public class CHANNEL_INFO_REQ_BP:Proto_Base
{
    /// <summary>
    /// Same empty body as CHANNEL_INFO_REQ; only the pid command id differs.
    /// </summary>
    public override Int16 fixsize(){return 4;}
    public override byte[] Write()
    {	
        Make_Header(pid.PID_CHANNEL_INFO_REQ_BP);		
        return Get_Buffer(); 
    }	
};
/******************************************/

/******************************************/
/*         CHANNEL_INFO_RES               */
/******************************************/
public class CHANNEL_INFO_RES:Proto_Base
{
    /// <summary>
    /// Three channels, filled by index, so entry i of each array describes the same channel.
    /// </summary>
    public String[] ch_name = new string[3];	
    public String[] ch_ip = new string[3];	
    public int[] ch_port = new int[3];	
    public uint[] cur = new uint[3];	
    public uint[] max = new uint[3];	

    /// <summary>
    /// 130 = 4 + 3 × (15 + 15 + 4 + 4 + 4).
    /// </summary>
    public override Int16 fixsize(){return 130;}
    public void Read(byte[] input)	
    {
        Read_Header(input);	
        // Fields are interleaved per channel: name, ip, port, cur and max for one channel, then
        // the next. REGAME_JOIN_REQ instead reads whole arrays one after another.
        for(int i=0;i<3;i++){
            Read(ref ch_name[i],15); 
            Read(ref ch_ip[i],15);
            Read(ref ch_port[i]);
            Read(ref cur[i]);
            Read(ref max[i]);
        }
    }	
};
/******************************************/

/******************************************/
/*            USER_INFO_RES               */
/******************************************/
public class USER_INFO_RES:Proto_Base
{
    public uint number = 0;	
    public String account;	// 30
    public String nickname;	// 30
    public byte sex = 0;
    public byte position = 0;
    public byte room_number = 0;	
    public uint win_cnt = 0;	
    public uint lose_cnt = 0;	
    public long chip = 0;
    public byte charge_rest;	/* One-Day Free Charge State*/
    public String ip_addr;  /* ip */
    public byte is_clientReq; /* 1bye is Peer, 0byte is Normal */
    
    /// <summary>
    /// 109 = 4 + 4 + 30 + 30 + three bytes + two uints (8) + 8 + 1 + 20 for ip_addr + 1.
    /// </summary>
    public override Int16 fixsize(){return 109;}
    public void Read(byte[] input)	
    {
        Read_Header(input);	
        Read(ref number); 
        Read(ref account,ps.MAX_ACCOUNT_LENGTH);
        Read(ref nickname, ps.MAX_NICKNAME_LENGTH);
        Read(ref sex);
        Read(ref position);
        Read(ref room_number);
        Read(ref win_cnt);
        Read(ref lose_cnt);
        Read(ref chip);
        Read(ref charge_rest);
        // ip_addr is read at a literal width of 20.
        Read(ref ip_addr, 20);
        Read(ref is_clientReq);
    }	
};
/******************************************/

/******************************************/
/*            USER_LIST_RES               */
/******************************************/
public class USER_LIST_RES:Proto_Base
{
    public uint number = 0;	
    public String account;	// 30
    public String nickname;	// 30
    public long chip = 0;
    public byte room_number = 0;
    
    /// <summary>
    /// 77 = 4 + 4 + 30 + 30 + 8 + 1.
    /// </summary>
    public override Int16 fixsize(){return 77;}
    public void Read(byte[] input)	
    {
        Read_Header(input);	
        Read(ref number); 
        Read(ref account,ps.MAX_ACCOUNT_LENGTH);
        Read(ref nickname, ps.MAX_NICKNAME_LENGTH);
        Read(ref chip);
        Read(ref room_number);
    }	
};
/******************************************/

/******************************************/
/*           CREATE_ROOM_REQ              */
/******************************************/
public class CREATE_ROOM_REQ:Proto_Base
{
    public byte game_id;   
    public byte play_rule;
    public byte is_die; 
    public String title;	// 30
    public String password;	// 5
    public long base_money;
    
    /// <summary>
    /// 50 = 4 + three bytes + 30 for title + 5 for password + 8 for base_money.
    /// </summary>
    public override Int16 fixsize(){return 50;}
    public override byte[] Write()
    {	
        Make_Header(pid.PID_CREATE_ROOM_REQ);		
        Write(game_id);
        Write(play_rule);
        Write(is_die);
        Write(title, ps.MAX_ROOM_TITLE_LENGTH);
        Write(password, ps.MAX_ROOM_PASSWORD_LENGTH);
        Write(base_money);
        
        return Get_Buffer(); 
    }	
};
/******************************************/

/******************************************/
/*             ENTER_ROOM_RES             */
/******************************************/
public class ENTER_ROOM_RES:Proto_Base
{
    public byte result; 
    public byte game_id; 
    public long game_cnt; 
    
    /// <summary>
    /// 14 = 4 + 2 bytes + 8 for game_cnt.
    /// </summary>
    public override Int16 fixsize(){return 14;}
    public void Read(byte[] input)	
    {
        Read_Header(input);	
        Read(ref result); 
        Read(ref game_id); 
        Read(ref game_cnt);
    }	
};
/******************************************/

/******************************************/
/*              LEAVE_ROOM_REQ            */
/******************************************/
public class LEAVE_ROOM_REQ:Proto_Base
{
    public override Int16 fixsize(){return 4;}
    public override byte[] Write()
    {	
        Make_Header(pid.PID_LEAVE_ROOM_REQ);		
        return Get_Buffer(); 
    }	
};
/******************************************/

/******************************************/
/*               LEAVE_ROOM_RES           */
/******************************************/
public class LEAVE_ROOM_RES:Proto_Base
{
    public const byte Exit_Room = 0;	/* 완전 퇴장 */
    public const byte Exit_Reserved = 1;	/* 퇴장 예약 */
    public const byte Exit_UnReserved = 2;	/* 에약 액션 처리 */

    public byte result;  
    public byte pos;  
    
    /// <summary>
    /// 6 = 4 + result + pos.
    /// </summary>
    public override Int16 fixsize(){return 6;}
    public void Read(byte[] input)	
    {
        Read_Header(input);	
        Read(ref result);
        Read(ref pos);
    }	
};
/******************************************/

/******************************************/
/*                ROOM_LIST               */
/******************************************/
public class ROOM_LIST:Proto_Base
{
    public uint number; 
    public byte game_id; 
    public byte current_userCnt;  
    public String title; // 30 
    public long base_money;
    public byte rule;
    
    /// <summary>
    /// 49 = 4 + 4 + two bytes + 30 + 8 + 1.
    /// </summary>
    public override Int16 fixsize(){return 49;}
    public void Read(byte[] input)	
    {
        Read_Header(input);	
        // DELETE_ROOM_LIST carries the same game_id and uint number fields as this entry, but with
        // game_id first on the wire.
        Read(ref number);
        Read(ref game_id);
        Read(ref current_userCnt); 
        Read(ref title, ps.MAX_ROOM_TITLE_LENGTH);
        Read(ref base_money);
        Read(ref rule);
    }	
};
/******************************************/

/******************************************/
/*             DELETE_ROOM_LIST           */
/******************************************/
public class DELETE_ROOM_LIST:Proto_Base
{
    public byte game_id;
    public uint number;
    
    /// <summary>
    /// 9 = 4 + 1 + 4.
    /// </summary>
    public override Int16 fixsize(){return 9;}
    public void Read(byte[] input)	
    {
        Read_Header(input);	
        Read(ref game_id);
        Read(ref number);
    }	
};
/******************************************/

/******************************************/
/*             DELETE_USER_LIST           */
/******************************************/
public class DELETE_USER_LIST:Proto_Base
{
    public uint number;
    
    /// <summary>
    /// 8 = 4 + the uint number.
    /// </summary>
    public override Int16 fixsize(){return 8;}
    public void Read(byte[] input)	
    {
        Read_Header(input);	
        Read(ref number);
    }	
};
/******************************************/

/******************************************/
/*             FREE_CHARGE_REQ            */
/******************************************/
public class FREE_CHARGE_REQ:Proto_Base
{
    public const byte Charge = 0;	/* One-Day Charge */
    public const byte Auto_ChargeUpdate = 1;	/* Auto One-Day Charge */
    
    /// <summary>
    /// Holds Charge or Auto_ChargeUpdate from the constants above.
    /// </summary>
    public byte type;  
    
    /// <summary>
    /// 5 = 4 + type.
    /// </summary>
    public override Int16 fixsize(){return 5;}
    public override byte[] Write()
    {	
        Make_Header(pid.PID_FREE_CHARGE_REQ);		
        Write(type);
        return Get_Buffer(); 
    }	
};
/******************************************/

/******************************************/
/*             FREE_CHARGE_RES            */
/******************************************/
public class FREE_CHARGE_RES:Proto_Base
{
    public byte type;  
    public byte result;  
    
    /// <summary>
    /// 6 = 4 + type + result.
    /// </summary>
    public override Int16 fixsize(){return 6;}
    public void Read(byte[] input)	
    {
        Read_Header(input);	
        Read(ref type); 
        Read(ref result);
    }	
};
/******************************************/


/******************************************/
/*        STOREBOX_LIST_REQ               */
/******************************************/
public class STOREBOX_LIST_REQ:Proto_Base
{
    public override Int16 fixsize(){return 4;}
    public override byte[] Write()
    {	
        Make_Header(pid.PID_STOREBOX_LIST_REQ);		
        return Get_Buffer(); 
    }	
};
/******************************************/

/******************************************/
/*        STOREBOX_LIST_RES               */
/******************************************/
public class STOREBOX_LIST_RES:Proto_Base
{
    public byte result;  
    /// <summary>
    /// Read always consumes ten entries whatever count holds, so entries past count are still
    /// filled from the bytes that follow.
    /// </summary>
    public byte count;
    public long[] idx = new long[10];	
    public String[] list_date = new string[10];	/*20*/
    public String[] list_status = new string[10];	/*20*/
    public long[] list_rarachip = new long[10];	
    
    /// <summary>
    /// 566 = 4 + 2 + 10 × (8 + 20 + 20 + 8).
    /// </summary>
    public override Int16 fixsize(){return 566;}
    public void Read(byte[] input)	
    {
        Read_Header(input);	
        Read(ref result); 
        Read(ref count);
        // Entries are interleaved: idx, date, status and amount for slot 0, then slot 1, and so
        // on.
        for(int i=0;i<10;i++){
            Read(ref idx[i]);
            Read(ref list_date[i], 20);
            Read(ref list_status[i], 20);
            Read(ref list_rarachip[i]);
        }
    }	
};
/******************************************/

/******************************************/
/*             STOREBOX_REQ               */
/******************************************/
public class STOREBOX_REQ:Proto_Base
{
    public const byte QUERY_RARACHIP_NUM = 0;	/* 보유냥 갯수 조회 */
    public const byte SET_RARACHIP = 1;	/* 보유냥 입력 */
    public const byte CHARGE_CHIP = 2;	/* 충전 */
    public const byte EXIT_STOREBOX = 3;	/* 퇴장 */

    /// <summary>
    /// type is one of the four codes above. lantevan_chip is always written as 8 bytes, including
    /// for the query and exit codes.
    /// </summary>
    public byte type;  
    public long lantevan_chip;  
    
    /// <summary>
    /// 13 = 4 + 1 + 8.
    /// </summary>
    public override Int16 fixsize(){return 13;}
    public override byte[] Write()
    {	
        Make_Header(pid.PID_STOREBOX_REQ);		
        Write(type);
        Write(lantevan_chip);
        return Get_Buffer(); 
    }	
};
/******************************************/

/******************************************/
/*             STOREBOX_RES               */
/******************************************/
public class STOREBOX_RES:Proto_Base
{
    public byte result;  
    public byte type;  
    public long chip;  
    public long lantevan_chip;  
    
    /// <summary>
    /// 22 = 4 + 2 + 8 + 8.
    /// </summary>
    public override Int16 fixsize(){return 22;}
    public void Read(byte[] input)	
    {
        Read_Header(input);	
        Read(ref result); 
        Read(ref type);
        Read(ref chip);
        Read(ref lantevan_chip);
    }	
};
/******************************************/

/******************************************/
/*              NOTICE_RES                */
/******************************************/
public class NOTICE_RES:Proto_Base
{
    public byte type;  
    public byte is_needComfirmBtn;  
    public byte is_needForceOut;  
    public String message;	// 200
    
    /// <summary>
    /// 207 = 4 + three flag bytes + 200. The flags come before message, while NOTICE_REQ has only
    /// type ahead of it.
    /// </summary>
    public override Int16 fixsize(){return 207;}
    public void Read(byte[] input)	
    {
        Read_Header(input);	
        Read(ref type);
        Read(ref is_needComfirmBtn);
        Read(ref is_needForceOut);
        Read(ref message, 200);
    }	
};
/******************************************/


/******************************************/
/*            USER_INFO_REQ               */
/******************************************/
public class USER_INFO_REQ:Proto_Base
{
    public String nickname;	// 30
    
    /// <summary>
    /// 34 = 4 + the 30-character nickname.
    /// </summary>
    public override Int16 fixsize(){return 34;}
    public override byte[] Write()
    {	
        Make_Header(pid.PID_USER_INFO_REQ);		
        Write(nickname, ps.MAX_NICKNAME_LENGTH);
        return Get_Buffer(); 
    }	
};
/******************************************/

/******************************************/
/*              MEMO_RES                  */
/******************************************/
public class MEMO_RES:Proto_Base
{
    /// <summary>
    /// MEMO_RES action codes start at 1, while the codes in MEMO_REQ start at 0.
    /// </summary>
    public const byte Recv = 1;
    public const byte End = 2;

    public byte action;  
    public byte type;  
    public byte is_read;  
    public String send_account;	// 30
    public String message; //200
    public byte sex;   
    /// <summary>
    /// 238 = 4 + 3 bytes + 30 + 200 + 1, with sex read after the message.
    /// </summary>
    public override Int16 fixsize(){return 238;}
    public void Read(byte[] input)	
    {
        Read_Header(input);	
        Read(ref action); 
        Read(ref type); 
        Read(ref is_read);
        Read(ref send_account,ps.MAX_ACCOUNT_LENGTH);
        Read(ref message, 200);
        Read(ref sex);
    }	
};
/******************************************/

/******************************************/
/*              MEMO_REQ                  */
/******************************************/
public class MEMO_REQ:Proto_Base
{
    public const byte Check_New = 0;
    public const byte Send = 1;

    public byte action;  
    public byte page;  
    public String recv_account;	// 30
    public String message; // 200
    
    /// <summary>
    /// 236 = 4 + action + page + 30 + 200.
    /// </summary>
    public override Int16 fixsize(){return 236;}
    public override byte[] Write()
    {	
        Make_Header(pid.PID_MEMO_REQ);		
        Write(action);
        Write(page);
        Write(recv_account,ps.MAX_ACCOUNT_LENGTH);
        Write(message,200);
        return Get_Buffer(); 
    }	
};
/******************************************/

/******************************************/
/*                DIV_FIRST_CARD          */
/******************************************/
public class DIV_FIRST_CARD:Proto_Base
{
    /// <summary>
    /// div and cutting are four-entry arrays read index by index, so each needs at least four
    /// slots.
    /// </summary>
    public byte[] div = new byte[4];	
    public byte[] cutting = new byte[4];	
    public byte first_pos = 0;	
    public byte is_regame;
    public byte first_divSnd;
    public long table_chip;
    public long[] chip = new long[gid.Max_UserCnt];	
    public long base_chip;
    public String rank_text;    /*30*/
    
    /// <summary>
    /// 101 = 4 + two 4-byte arrays + 3 bytes + 8 for table_chip + 8 per seat for chip + 8 for
    /// base_chip + 30 for rank text. The per-seat part follows gid.Max_UserCnt while this total
    /// stays fixed.
    /// </summary>
    public override Int16 fixsize(){return 101;}
    public void Read(byte[] input)	
    {
        Read_Header(input);	
        Read(ref div[0]); Read(ref div[1]); Read(ref div[2]); Read(ref div[3]);	
        Read(ref cutting[0]); Read(ref cutting[1]); Read(ref cutting[2]); Read(ref cutting[3]);	
        Read(ref first_pos);
        Read(ref is_regame);
        Read(ref first_divSnd);
        Read(ref table_chip);
        // One long per seat, read in seat order.
        for(int i=0;i<gid.Max_UserCnt;i++){Read(ref chip[i]);}	
        Read(ref base_chip);
        Read(ref rank_text,ps.Rank_TextSize);
    }	
};
/******************************************/

/******************************************/
/*           BETTING_REQ                  */
/******************************************/
public class BETTING_REQ:Proto_Base
{
    public byte position;          // user's seat position
    public long call_chip;         // 콜칩(최소배팅칩)
    public long raise_chip;        // 하프칩
    public long chip;            // user's cash
    public byte  betting_cnt;      // 배팅횟수
    public byte  is_possibleCheck; // 체크가능유무
    public byte  is_possibleRaise; // 레이즈
    public byte  is_possibleBing;  // 삥
    public byte  is_possibleDadang;// 따당
    public byte  is_possibleCall;  // 콜
    public byte  is_first;         // 처음배팅가능여부
    
    /// <summary>
    /// 36 = 4 + 1 + three longs (24) + seven flag bytes.
    /// </summary>
    public override Int16 fixsize(){return 36;}
    public void Read(byte[] input)	
    {
        Read_Header(input);	
        Read(ref position); 
        Read(ref call_chip);
        Read(ref raise_chip);
        Read(ref chip);
        Read(ref betting_cnt);
        // The permission bytes come in the order check, raise, bing, dadang, call. Reordering
        // these reads would swap which option each flag enables.
        Read(ref is_possibleCheck);
        Read(ref is_possibleRaise);
        Read(ref is_possibleBing);
        Read(ref is_possibleDadang);
        Read(ref is_possibleCall);
        Read(ref is_first);
    }	
};
/******************************************/

/******************************************/
/*           BETTING_RES                  */
/******************************************/
public class BETTING_RES:Proto_Base
{
    public const byte CHECK = 0;	/* 체크  */
    public const byte CALL  = 1;	/* 콜 */
    public const byte QUARTER  = 2;	/* 쿼터 */
    public const byte DDADANG  = 3;	/* 따당 */
    public const byte PPING  = 4;	/* 삥 */
    public const byte HALF  = 5;	/* 하프 */
    public const byte RAISE  = 6;	/* 레이즈 */
    public const byte ALLIN  = 7;	/* 올인 */
    public const byte DIE  = 8;	/* 다이 */
    public const byte DIE_TIMEOUT  = 9;	/* 타임아웃다이 */
    /// <summary>
    /// type is one of these eleven codes, 0 to 10, sent as one byte.
    /// </summary>
    public const byte END_BETTING  = 10;	/* 배팅종료(체크 타임아웃) */

    public byte type;  
    
    /// <summary>
    /// 5 = 4 + type.
    /// </summary>
    public override Int16 fixsize(){return 5;}
    public override byte[] Write()
    {	
        Make_Header(pid.PID_BETTING_RES);		
        Write(type);
        return Get_Buffer(); 
    }	
};
/******************************************/

/******************************************/
/*           BETTING_RESULT               */
/******************************************/
public class BETTING_RESULT:Proto_Base
{
    public byte position;  
    public byte type;  
    public byte betting_roundCnt;  
    public long chip;  
    public long table_chip;  
    public long betting_chip;  
    public long call_chip;  
    /// <summary>
    /// 39 = 4 + 3 bytes + four longs (32).
    /// </summary>
    public override Int16 fixsize(){return 39;}
    public void Read(byte[] input)	
    {
        Read_Header(input);	
        Read(ref position); 
        Read(ref type);
        Read(ref betting_roundCnt);
        Read(ref chip);
        Read(ref table_chip);
        Read(ref betting_chip);
        Read(ref call_chip);
    }	
};
/******************************************/
