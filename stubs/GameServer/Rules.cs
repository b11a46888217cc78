// Stand-in for the game's server: the plain card rules that pick winners and hand texts (not the service's rules).
//
// Card values are the client's (Card.cs, Mng_Game.cs):
//   Stand: 0..19, month = value / 2 + 1, an even value is the month's bright card.
//   Baduk and Poker: 0..51, suit = value / 13 (clover, heart, diamond, spade), number = value % 13 + 1 (1 = A).
//
// Stand (two cards): 38광땡 > 13광땡 = 18광땡 > 땡 (장땡 > 9땡 > … > 일땡) > 알리 > 독사 > 구삥 > 장삥 > 장사 > 세륙
//   > 끗 by month sum mod 10 (9 = 갑오 … 0 = 망통). 구사, 땡잡이 and 암행어사 count as their plain points,
//   but at the showdown 구사 (4 and 9) calls a re-game when no other live hand is a 땡 or better, and
//   멍텅구리구사 (the even cards of 4 and 9) when none is 장땡 or better; it then runs as after a draw.
// Baduk: the largest set of cards with distinct suits and distinct numbers (A is low); four cards is
//   메이드, three 베이스, two 투베이스, one 원베이스. More cards win, then the lower numbers from the top
//   down. Text "K] 메이드" (the set's top card first; A-2-3-4 is 골프, A-2-3-5 세컨드, A-2-4-5 서드).
// Poker: the best five cards (A high, and low in A-2-3-4-5), in the order 탑, 원페어, 투페어, 트리플,
//   스트레이트, 플러쉬, 풀하우스, 포커, 스트레이트플러쉬, 로얄스트레이트플러쉬; ties go to the higher
//   numbers. Fewer than five cards (the open cards) are rated by pairs only. The straights A-K-Q-J-10
//   and 5-4-3-2-A are named 마운틴 and 백스트레이트 (ranked as straights topped by A and by 5).
// Equal hands are a draw.
namespace GameServer;

/// <summary>A rated hand: higher Category wins, then Keys in order (higher is better).</summary>
public sealed class HandValue
{
    public int Category;
    public int[] Keys = Array.Empty<int>();
    public string Text = "";
    public byte[] Used = Array.Empty<byte>();
    public int Hi;
    public int Low;

    public int CompareTo(HandValue o)
    {
        if (Category != o.Category) return Category.CompareTo(o.Category);
        for (int i = 0; i < Math.Min(Keys.Length, o.Keys.Length); i++)
        {
            if (Keys[i] != o.Keys[i]) return Keys[i].CompareTo(o.Keys[i]);
        }
        return 0;
    }
}

public static class Rules
{
    static readonly string[] Names = { "", "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K", "A" };

    static int Month(byte v) => v / 2 + 1;
    static bool Bright(byte v, int month) => Month(v) == month && v % 2 == 0;
    static int Suit(byte v) => v / 13;
    static int Number(byte v) => v % 13 + 1;

    public static HandValue Stand(byte a, byte b)
    {
        int m1 = Math.Min(Month(a), Month(b)), m2 = Math.Max(Month(a), Month(b));
        var h = new HandValue { Used = new[] { a, b }, Hi = m2, Low = m1 };
        if ((Bright(a, 3) && Bright(b, 8)) || (Bright(a, 8) && Bright(b, 3))) { h.Category = 100; h.Text = "38광땡"; }
        else if ((Bright(a, 1) && Bright(b, 3)) || (Bright(a, 3) && Bright(b, 1))) { h.Category = 90; h.Text = "13광땡"; }
        else if ((Bright(a, 1) && Bright(b, 8)) || (Bright(a, 8) && Bright(b, 1))) { h.Category = 90; h.Text = "18광땡"; }
        else if (m1 == m2) { h.Category = 70 + m1; h.Text = m1 == 10 ? "장땡" : m1 == 1 ? "일땡" : m1 + "땡"; }
        else if (m1 == 1 && m2 == 2) { h.Category = 56; h.Text = "알리"; }
        else if (m1 == 1 && m2 == 4) { h.Category = 55; h.Text = "독사"; }
        else if (m1 == 1 && m2 == 9) { h.Category = 54; h.Text = "구삥"; }
        else if (m1 == 1 && m2 == 10) { h.Category = 53; h.Text = "장삥"; }
        else if (m1 == 4 && m2 == 10) { h.Category = 52; h.Text = "장사"; }
        else if (m1 == 4 && m2 == 6) { h.Category = 51; h.Text = "세륙"; }
        else
        {
            h.Category = (m1 + m2) % 10;
            h.Text = h.Category == 9 ? "갑오" : h.Category == 0 ? "망통" : h.Category + "끗";
        }
        return h;
    }

    /// <summary>Whether these two Stand cards, 구사 or 멍텅구리구사, call a re-game against the other live hands.</summary>
    public static bool StandRegame(IList<byte> cards, IEnumerable<HandValue> others)
    {
        if (cards.Count != 2 || cards.Min(Month) != 4 || cards.Max(Month) != 9) return false;
        int beaten = cards.All(v => v % 2 == 0) ? 80 : 71; // 장땡, 일땡
        return others.All(h => h.Category < beaten);
    }

    /// <summary>The jackpot_type a Stand winner's two cards earn: 1 for 38광땡, 2 for 3-7 brights, 3 for 4-7 brights, else 0.</summary>
    public static int StandJackpot(IList<byte> cards)
    {
        bool Has(int month) => cards.Any(v => Bright(v, month));
        if (cards.Count != 2) return 0;
        return Has(3) && Has(8) ? 1 : Has(3) && Has(7) ? 2 : Has(4) && Has(7) ? 3 : 0;
    }

    /// <summary>The best two of up to three Stand cards.</summary>
    public static HandValue StandBest(IList<byte> cards)
    {
        HandValue best = null;
        for (int i = 0; i < cards.Count; i++)
        {
            for (int j = i + 1; j < cards.Count; j++)
            {
                var h = Stand(cards[i], cards[j]);
                if (best == null || h.CompareTo(best) > 0) best = h;
            }
        }
        return best ?? new HandValue();
    }

    public static HandValue Baduk(IList<byte> cards)
    {
        HandValue best = null;
        for (int mask = 1; mask < 1 << cards.Count; mask++)
        {
            var set = Enumerable.Range(0, cards.Count).Where(i => (mask & 1 << i) != 0).Select(i => cards[i]).ToList();
            if (set.Select(Suit).Distinct().Count() != set.Count || set.Select(Number).Distinct().Count() != set.Count) continue;
            var nums = set.Select(Number).OrderByDescending(n => n).ToArray();
            var h = new HandValue { Category = set.Count, Keys = nums.Select(n => -n).ToArray(), Used = set.ToArray(), Hi = nums[0], Low = nums.Length > 1 ? nums[1] : 0 };
            if (best == null || h.CompareTo(best) > 0) best = h;
        }
        string name = best.Category == 4 ? "메이드" : best.Category == 3 ? "베이스" : best.Category == 2 ? "투베이스" : "원베이스";
        string order = string.Join(",", best.Keys.Select(k => -k));
        if (order == "4,3,2,1") name = "골프";
        else if (order == "5,3,2,1") name = "세컨드";
        else if (order == "5,4,2,1") name = "서드";
        best.Text = Names[best.Hi] + "] " + name;
        return best;
    }

    /// <summary>The cards outside the best Baduk set (the change the client raises for its player).</summary>
    public static byte[] BadukSuggestion(IList<byte> cards)
    {
        var used = Baduk(cards).Used;
        return cards.Select(v => used.Contains(v) ? (byte)255 : v).ToArray();
    }

    public static HandValue Poker(IList<byte> cards)
    {
        if (cards.Count <= 5) return PokerFive(cards);
        HandValue best = null;
        foreach (var five in Combinations(cards.ToList(), 5))
        {
            var h = PokerFive(five);
            if (best == null || h.CompareTo(best) > 0) best = h;
        }
        return best;
    }

    static IEnumerable<List<byte>> Combinations(List<byte> cards, int k)
    {
        if (k == 0) { yield return new List<byte>(); yield break; }
        for (int i = 0; i <= cards.Count - k; i++)
        {
            foreach (var rest in Combinations(cards.GetRange(i + 1, cards.Count - i - 1), k - 1))
            {
                rest.Insert(0, cards[i]);
                yield return rest;
            }
        }
    }

    static HandValue PokerFive(IList<byte> cards)
    {
        var h = new HandValue { Used = cards.ToArray() };
        var ranks = cards.Select(v => Number(v) == 1 ? 14 : Number(v)).ToList();
        var groups = ranks.GroupBy(r => r).OrderByDescending(g => g.Count()).ThenByDescending(g => g.Key).ToList();
        h.Keys = groups.SelectMany(g => Enumerable.Repeat(g.Key, g.Count())).ToArray();
        bool five = cards.Count == 5;
        bool flush = five && cards.Select(Suit).Distinct().Count() == 1;
        var distinct = ranks.Distinct().OrderByDescending(r => r).ToList();
        int straightTop = 0;
        if (five && distinct.Count == 5)
        {
            if (distinct[0] - distinct[4] == 4) straightTop = distinct[0];
            else if (distinct.SequenceEqual(new[] { 14, 5, 4, 3, 2 })) straightTop = 5;
        }
        int top = groups[0].Key;
        if (straightTop > 0 && flush) { h.Category = straightTop == 14 ? 9 : 8; h.Keys = new[] { straightTop }; h.Text = straightTop == 14 ? "로얄스트레이트플러쉬" : Names[straightTop] + " 스트레이트플러쉬"; }
        else if (groups[0].Count() == 4) { h.Category = 7; h.Text = Names[top] + " 포커"; }
        else if (groups[0].Count() == 3 && groups.Count > 1 && groups[1].Count() == 2) { h.Category = 6; h.Text = Names[top] + " 풀하우스"; }
        else if (flush) { h.Category = 5; h.Text = Names[top] + " 플러쉬"; }
        else if (straightTop > 0) { h.Category = 4; h.Keys = new[] { straightTop }; h.Text = straightTop == 14 ? "마운틴" : straightTop == 5 ? "백스트레이트" : Names[straightTop] + " 스트레이트"; }
        else if (groups[0].Count() == 3) { h.Category = 3; h.Text = Names[top] + " 트리플"; }
        else if (groups[0].Count() == 2 && groups.Count > 1 && groups[1].Count() == 2) { h.Category = 2; h.Text = Names[top] + " 투페어"; }
        else if (groups[0].Count() == 2) { h.Category = 1; h.Text = Names[top] + " 원페어"; }
        else { h.Category = 0; h.Text = Names[top] + " 탑"; }
        h.Hi = h.Keys[0];
        h.Low = h.Keys.Length > 1 ? h.Keys[1] : 0;
        return h;
    }
}
