/*
 * Drives the sign-up, account-finding and log-in screens through Play's text commands ("click",
 * "type", "check") against a test server. Each test then asserts the popup text in play.Message,
 * the dumped play.Screen or the server log. Each test starts its own Play with WithServer,
 * sometimes with setting overrides such as the device's Google account or the chosen game.
 * Accounts are seeded with server.AddAccount before the client asks for them. Checks that need a
 * server reply go through Until; client-side refusals are asserted at once.
 */
using UnityEngine;
using Xunit;

// Sign-up, finding an account, logging in and the Google agreement.
public class AccountTests {
	/// <summary>
	/// Every sign-up path starts from the Stand menu, so this waits for that scene before clicking
	/// the register button.
	/// </summary>
	static void OpenSignUp(Play play) {
		play.UntilScene("Stand_Menu");
		play.Do("click Btn_Reg On_ButtonClick_Menu");
	}

	/// <summary>
	/// Types ID and password, ticks both agreement boxes and confirms. It returns once either the
	/// completion panel shows or any message appears, so callers can assert success and refusal
	/// alike.
	/// </summary>
	static void SignUpLinking(Play play, string id, string pw) {
		OpenSignUp(play);
		play.Do("type Reg_Main/Input_ID " + id);
		play.Do("type Reg_Main/Input_Password " + pw);
		play.Do("click Btn_RegNormal");
		play.Do("check Check_BoxArgee0");
		play.Do("check Check_BoxArgee1");
		play.Do("click Btn_ComfirmNormal");
		play.Until(() => play.Shows("Reg_CompleteNormal") || play.Message != "");
	}

	[Fact]
	public void Linking_an_existing_account_registers_it_once() {
		// The device's Google account is fixed for the whole test, so every sign-up below tries to
		// link that same account.
		using var play = Play.WithServer("Mng_Android.account_google=kim@example.com");
		OpenSignUp(play);
		// Clicking before typing anything is refused on the client with the message asking for ID
		// and password.
		play.Do("click Btn_RegNormal");
		Assert.Equal("아이디와 비밀번호를 입력 해 주십시오", play.Message);
		play.Do("click Reg_Main/Btn_X");

		SignUpLinking(play, "kim01", "pw1234");
		Assert.True(play.Shows("Reg_CompleteNormal"));
		// A completed sign-up also removes the Reg_Main form from the scene.
		Assert.Null(GameObject.Find("Reg_Main"));
		play.Do("click Btn_Comfirm");

		// The same ID again is refused as an existing member. After 2.5 seconds, a new ID with the
		// same Google account is refused as an already registered Google account, so one Google
		// account registers once.
		SignUpLinking(play, "kim01", "pw1234");
		Assert.StartsWith("이미 가입된 회원입니다", play.Message);
		play.Run(2.5f);
		SignUpLinking(play, "kim02", "pw1234");
		Assert.StartsWith("이미 가입된 구글계정 입니다", play.Message);
	}

	/// <summary>
	/// Opens the Google sign-up form; as in the normal path, both agreement boxes are ticked before
	/// confirming.
	/// </summary>
	static void OpenForm(Play play) {
		OpenSignUp(play);
		play.Do("click Btn_RegGoogle");
		play.Do("check Check_BoxArgee0");
		play.Do("check Check_BoxArgee1");
		play.Do("click Btn_ComfirmGoogle");
	}

	/// <summary>
	/// Types the values into Input_0, Input_1 and on, in order: name, ID, password, nickname,
	/// birthday, e-mail, recommender ID and password confirmation, as the rule cases below pair
	/// fields with messages. Fewer values leave the later inputs as they were.
	/// </summary>
	static void Fill(Play play, params string[] fields) {
		for (int i = 0; i < fields.Length; i++) play.Do("type Input_" + i + " " + fields[i]);
	}

	[Fact]
	public void Google_form_sign_up_checks_then_registers() {
		using var play = Play.WithServer();
		// The seeded account gives the ID duplicate check a taken ID and the recommender check an
		// account to accept.
		play.server.AddAccount("taken1", "secret99", "있는이");
		OpenForm(play);
		play.Do("click Btn_Reg");
		Assert.Equal("이름을 입력 해 주십시오", play.Message);
		// The ID "ab" has two characters, below the four to twelve the message names.
		Fill(play, "홍길동", "ab");
		play.Do("click Btn_Reg");
		Assert.Equal("아이디는 4자이상 12자이하여야 합니다", play.Message);

		Fill(play, "홍길동", "taken1");
		// The duplicate check asks the server, so its answer is waited for.
		play.Do("click Btn_DuplCheckAccount");
		Assert.True(play.Until(() => play.Message == "중복된 아이디 입니다"));
		// A nickname of five Hangul syllables is within the limit.
		Fill(play, "홍길동", "hong01", "secret99", "날쌘홍길동", "19900101", "hong@example.com", "taken1", "secret99");
		// With all eight fields filled, the ID, nickname and recommender (the seeded account) each
		// pass their server check before Btn_Reg leads to the completion panel.
		play.Do("click Btn_DuplCheckAccount");
		Assert.True(play.Until(() => play.Message == "사용 가능한 아이디 입니다"));
		play.Do("click Btn_DuplCheckNickname");
		Assert.True(play.Until(() => play.Message == "사용 가능한 닉네임 입니다"));
		play.Do("click Btn_DuplCheckRecommandAccount");
		Assert.True(play.Until(() => play.Message == "사용 가능한 추천인아이디 입니다"));
		play.Do("click Btn_Reg");
		Assert.True(play.Until(() => play.Shows("Reg_CompleteNormal")));
	}

	// Each form rule in its order, with the message it shows (the ID and nickname checked first).
	[Fact]
	public void Google_form_rules_show_their_messages() {
		using var play = Play.WithServer();
		OpenForm(play);
		// These are valid values with no recommender, so the first refusals come from the two
		// duplicate checks not yet run.
		Fill(play, "홍길동", "hong01", "secret99", "길동이", "19900101", "hong@example.com", "", "secret99");
		play.Do("click Btn_Reg");
		Assert.Equal("아이디 중복검색을 하세요", play.Message);
		play.Do("click Btn_DuplCheckAccount");
		play.Do("click Btn_Reg");
		Assert.Equal("닉네임 중복검색을 하세요", play.Message);
		play.Do("click Btn_DuplCheckNickname");
		// Each case changes one field of the good set. For example, an ID of thirteen letters
		// exceeds twelve, a password of three is under six, and eleven Latin letters exceed the
		// nickname limit of ten. Month 13 makes 19991301 an invalid date.
		var cases = new (int field, string value, string message)[] {
			(0, "Hong", "이름을 한글로 입력 해 주십시오"),
			(1, "abcdefghijklm", "아이디는 4자이상 12자이하여야 합니다"),
			(2, "abc", "비밀번호는 6자이상 20자이하여야 합니다"),
			(7, "secret98", "비밀번호와 비번확인이 일치하지 않습니다"),
			(3, "길동!", "닉네임은 한글,영문,숫자만 가능 합니다"),
			(3, "abcdefghijk", "닉네임은 한글5자, 영문10자이하여야 합니다"),
			(3, "운영자", "닉네임에 사용 할 수 없는 단어 입니다"),
			(4, "19991301", "생년월일을 정확히 입력 해 주십시오"),
			(4, "20010101", "생년월일을 정확히 입력 해 주십시오"),
			(5, "", "이메일을 입력 해 주십시오"),
			(6, "a b", "추천인에는 공백이 포함 될 수 없습니다"),
		};
		var good = new[] { "홍길동", "hong01", "secret99", "길동이", "19900101", "hong@example.com", "", "secret99" };
		foreach (var (field, value, message) in cases) {
			// Refilling the whole good set first keeps one case's bad value from reaching the
			// next.
			Fill(play, good);
			play.Do("type Input_" + field + " " + value);
			play.Do("click Btn_Reg");
			Assert.Equal(message, play.Message);
		}
	}

	[Fact]
	public void Find_by_google_account_fills_the_login_inputs_and_an_unknown_one_is_refused() {
		using var play = Play.WithServer("Mng_Android.account_google=kim@example.com");
		play.UntilScene("Stand_Menu");
		play.Do("click Btn_Login On_ButtonClick_Menu");
		play.UntilScene("Stand_Login");
		play.Do("click Btn_Find On_ButtonClick_Login");
		// No account carries the device's Google address yet, so the server answers that no member
		// exists.
		play.Do("click Reg_FindIDPass/Btn_Find");
		Assert.True(play.Until(() => play.Message == "회원정보가 존재하지 않습니다"));

		// Once an account carries that address, the same search shows the found ID and fills both
		// login inputs.
		play.server.AddAccount("kim01", "pw1234", "김", google: "kim@example.com");
		play.Do("click Reg_FindIDPass/Btn_Find");
		Assert.True(play.Until(() => play.Screen.Contains("Label_ID  \"kim01\"")));
		Assert.Contains("Input_ID  input=\"kim01\"", play.Screen);
		Assert.Contains("Input_Password  input=\"pw1234\"", play.Screen);
	}

	[Fact]
	public void Find_by_name_and_birthday_in_the_BP_login() {
		// Choosing Poker switches the menus to the BP_ scenes, where finding goes by real name and
		// birthday.
		using var play = Play.WithServer("Mng_UI.game_idEnum=Poker");
		play.server.AddAccount("kim01", "pw1234", "김", realName: "김철수", birthday: "19900101");
		play.UntilScene("BP_Menu");
		play.Do("click Btn_Login On_ButtonClick_Menu");
		play.UntilScene("BP_Login");
		play.Do("click Btn_Find On_ButtonClick_Login");
		play.Do("click Btn_FindName");
		// An empty name and birthday are refused at once, without waiting.
		play.Do("click Reg_FindIDPassName/Btn_Find");
		Assert.Equal("이름과 생년월일을 입력 해 주십시오", play.Message);
		play.Do("type Input_Name 김철수");
		play.Do("type Input_Birth 19900101");
		play.Do("click Reg_FindIDPassName/Btn_Find");
		// The found password is shown in Label_Pass.
		Assert.True(play.Until(() => play.Screen.Contains("Label_Pass  \"pw1234\"")));
	}

	[Fact]
	public void Login_refuses_empty_fields_and_a_wrong_password_then_remembers_the_account() {
		using var play = Play.WithServer();
		play.server.AddAccount("kim01", "secret99", "김");
		play.UntilScene("Stand_Menu");
		play.Do("click Btn_Login On_ButtonClick_Menu");
		play.UntilScene("Stand_Login");
		// An empty ID is refused first, then an empty password; both are asserted at once, without
		// waiting.
		play.Do("click Btn_Login On_ButtonClick_Login Input_ID Input_Password");
		Assert.Equal("아이디를 입력하세요", play.Message);
		play.Do("type Input_ID kim01");
		play.Do("click Btn_Login On_ButtonClick_Login Input_ID Input_Password");
		Assert.Equal("비밀번호를 입력하세요", play.Message);

		play.Do("type Input_Password wrong1");
		play.Do("click Btn_Login On_ButtonClick_Login Input_ID Input_Password");
		// The server refuses the wrong password; the client then closes its loading window and
		// drops its socket, and both are waited for.
		Assert.True(play.Until(() => play.ServerLog.Contains("login refused")));
		Assert.True(play.Until(() => GameObject.Find("Loading_Window") == null && Mng_TCP.instance.server_socket == null));

		// Auto-login is ticked before the successful log-in. The Google agreement popup shows that
		// the log-in got through.
		play.Do("check Check_BoxAutoLogin");
		play.Do("type Input_Password secret99");
		play.Do("click Btn_Login On_ButtonClick_Login Input_ID Input_Password");
		Assert.True(play.Until(() => GameObject.Find("Google_Agree") != null));

		// The next start refills the Login scene from option.dat.
		play.host.Start();
		play.UntilScene("Stand_Menu");
		play.Do("click Btn_Login On_ButtonClick_Menu");
		play.UntilScene("Stand_Login");
		Assert.Contains("Input_ID  input=\"kim01\"", play.Screen);
		Assert.Contains("Input_Password  input=\"secret99\"", play.Screen);
		Assert.Contains("Check_BoxAutoLogin  [x]", play.Screen);
	}

	[Fact]
	public void Google_agreement_is_asked_once() {
		using var play = Play.WithServer();
		play.LogIn("kim01", "secret99", "김");
		// The first log-in's agreement step must reach the server, seen as this REG_REQ in its
		// log, before logging out.
		Assert.True(play.Until(() => play.ServerLog.Contains("REG_REQ type 6 for 'kim01'")));

		// Closing TotalMain returns to the Login scene for a second log-in with the same account.
		play.Do("click Btn_X On_ButtonClick_TotalMain");
		play.UntilScene("Stand_Login");
		play.Do("type Input_ID kim01");
		play.Do("type Input_Password secret99");
		play.Do("click Btn_Login On_ButtonClick_Login Input_ID Input_Password");
		Assert.True(play.UntilScene("TotalMain"));		// no popup stands in the way
	}
}
