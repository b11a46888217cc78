/*
 * Checks Mng_Util's money and grade texts once the menu is up: amounts split into 억 and 만 units
 * with a 냥 suffix, negatives shown as 0냥, and grades by total, where 999 is still 초보 and 1000 is
 * 하수.
 */
using Xunit;

// The chip and grade texts that the profile, lists and table labels show.
public class TextTests {
	[Fact]
	public void Chip_and_grade_texts() {
		using var play = new Play();
		play.UntilScene("Stand_Menu");
		var u = Mng_Util.instance;
		Assert.Equal("1억2345만6789냥", u.Chip(123456789));
		Assert.Equal("100억냥", u.Chip(10_000_000_000));
		Assert.Equal("5만냥", u.Chip(50000));
		Assert.Equal("0냥", u.Chip(-5));
		Assert.Equal("1억", u.Chip_OneUnit(123456789));
		Assert.Equal("1억2천345만6789", u.Chip_ChunMan(123456789));
		Assert.Equal("2천만", u.Chip_ChunMan(20000000));
		Assert.Equal("2천만냥", u.Chip_ChunMan(20000000, true));
		Assert.Equal("1,234,567", u.Chip_Comma(1234567));
		var grades = new (long total, string grade)[] { (0, "초보"), (999, "초보"), (1000, "하수"), (5000, "중수"), (15000, "고수"),
			(29999, "고수"), (30000, "기사"), (50000, "영웅"), (90000, "초인"), (140000, "신") };
		foreach (var (total, grade) in grades) Assert.Equal(grade, u.Get_Grade(total));
		// Game id 1 switches the unit suffix from 냥 to 칩.
		Mng_UI.instance.game_id = 1;
		Assert.Equal("5만칩", u.Chip(50000));
	}
}
