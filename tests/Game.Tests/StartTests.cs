/*
 * Checks start-up: a plain Play reaches the Stand menu with its version label and writes
 * option.dat. The menu's help and login buttons act, a Poker setting loads the BP scenes without
 * the button sound, and a Matgo build keeps its game id through login.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class StartTests {
	[Fact]
	public void Start_up_patches_and_reaches_the_menu_with_its_version_and_options_file() {
		using var play = new Play();
		Assert.True(play.UntilScene("Stand_Menu"));
		Assert.Contains("Label_Version  \"Ver. 1.0.0\"", play.Screen);
		Assert.True(File.Exists(Path.Combine(play.data, "option.dat")));
	}

	[Fact]
	public void Menu_help_opens_the_chosen_games_help_page_with_the_button_sound_and_login_loads_the_login_scene() {
		using var play = new Play();
		play.UntilScene("Stand_Menu");

		// Do returns what the click logged, so the help page and the button sound are read from
		// that alone.
		var said = play.Do("click Btn_Help On_ButtonClick_Menu");
		Assert.Contains("smart_sutda_help.asp", said);
		Assert.Contains("[sound] BTN", said);

		play.Do("click Btn_Login On_ButtonClick_Menu");
		Assert.True(play.UntilScene("Stand_Login"));
		// The scene change resumes the network queue that On_NextScene paused.
		Assert.False((bool)typeof(Mng_TCP).GetField("is_pause", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Mng_TCP.instance));
	}

	[Fact]
	public void Poker_start_loads_the_BP_scenes_without_the_stand_button_sound() {
		using var play = new Play("Mng_UI.game_idEnum=Poker");
		Assert.True(play.UntilScene("BP_Menu"));
		var said = play.Do("click Btn_Help On_ButtonClick_Menu");
		Assert.Contains("smart_poker_help.asp", said);
		Assert.DoesNotContain("[sound]", said);
	}

	// The main screen sets the game back to the one the build was started for, as Awake did.
	[Fact]
	public void Main_screen_keeps_the_game_of_a_Matgo_build() {
		using var play = Play.WithServer("Mng_UI.game_idEnum=Matgo");
		play.LogIn("kim01", "secret99", "김");
		// 2 is the id the Matgo setting gives, and it must survive the login to the main screen.
		Assert.Equal(2, Mng_UI.instance.game_id);
	}
}
