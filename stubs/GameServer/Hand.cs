// Stand-in for the game's server: one hand at a table, played out for the client's handlers.
//
// Flow per game:
//   Stand, rule 0: deal 2 → bet → bet → showdown. Rule 1: deal 2 → bet → third card, each discards one → bet → showdown.
//   (The client bets its first Stand round by itself; the second is the player's.)
//   Baduk: deal 4 → bet → change (morning) → bet → change (afternoon) → bet → change (evening) → bet → showdown.
//   Poker: deal 4 → each discards one and opens one → four times one more card (the last face down) and a bet → showdown.
// Every dealt player antes the stake. Betting goes round from the boss seat: check when nothing is owed;
// call; bbing puts in the stake as the first bet; ddadang is twice the call; quarter, half and raise are
// the call plus a quarter, a half or all of the pot after calling; three raises at most per round; die (8)
// folds. A round ends when every live player has answered the last raise (all-in players are skipped).
// The last live player, or the best hand at the showdown (Rules.cs), takes the whole pot; equal best
// hands are a draw: everyone seated is asked to join a re-game (the tied for free, others for half the
// pot), which is dealt again with the pot kept; a Stand 구사 re-game (Rules.cs, winner_pos 100) counts
// every live hand as tied. Robots call or check, keep their first cards, change the
// cards outside their best Baduk set (or pass) and join re-games, each after a second; in Poker they
// discard their fourth card and open their first once every member has opened. A member who does not
// answer in 90 seconds dies, keeps, passes or stays out.
// Jackpot: a Stand hand won at the showdown with 38광땡, or with the cards of 땡잡이 (3 and 7 brights)
// or of 암행어사 (4 and 7 brights), pays the winner a tenth of the jackpot (jackpot_type 1, 2, 3).
// Every hand adds its stake to the jackpot; every member is told the new amount.
namespace GameServer;

public sealed class Hand
{
    const double AnswerWait = 90;

    enum Phase { Betting, StandDiscard, PokerChoice, Change, RegameJoin, Over }

    readonly Server server;
    readonly Room room;
    readonly Random rnd;
    readonly bool[] dealt = new bool[5];
    readonly bool[] live = new bool[5];
    readonly List<byte>[] cards = new List<byte>[5];
    readonly long[] total = new long[5];
    readonly long[] roundBet = new long[5];
    readonly int[,] changes = new int[3, 5];
    readonly int[] pokerDiscard = new int[5];
    readonly List<byte>[] pokerFirst = new List<byte>[5];
    readonly List<int> pending = new List<int>();
    readonly HashSet<int> tied = new HashSet<int>();
    Queue<byte> deck;
    Phase phase;
    bool regame;
    long pot;
    int boss;
    int turn = -1;
    int bettingRounds;
    int changeStep;
    int jackpotType;
    int pokerRounds;
    int raises;
    bool roundFirst;
    bool firstChangeTurn;
    int version;

    public Hand(Server server, Room room)
    {
        this.server = server;
        this.room = room;
        rnd = server.Seed is int seed ? new Random(seed) : new Random();
    }

    public bool Running => phase != Phase.Over;

    /// <summary>Whether the seat plays this hand; it stays so while the result is shown.</summary>
    public bool IsDealtIn(int seat) => seat >= 0 && dealt[seat];

    Account Acc(int seat) => room.Seats[seat]?.Acc;
    int LiveCount => live.Count(x => x);
    int CardsPerSeat => room.GameId == 3 ? 2 : 4;

    void ToAll(PacketWriter p) => server.SendToRoom(room, p);

    void ToEach(Func<int, PacketWriter> build)
    {
        for (int i = 0; i < 5; i++)
        {
            var s = room.Seats[i];
            if (s != null && !s.IsRobot)
            {
                server.Send(s.Conn, build(i));
            }
        }
    }

    /// <summary>Runs act after delay if nothing else was asked in between.</summary>
    void Later(double delay, Action act)
    {
        int v = version;
        server.After(delay, () =>
        {
            if (room.Hand == this && v == version && Running)
            {
                act();
            }
        });
    }

    /// <summary>Each robot among the pending seats answers after RobotDelay, while this hand runs.</summary>
    void RobotsAnswer(Action<int> answer)
    {
        foreach (int seat in pending.Where(i => room.Seats[i].IsRobot).ToList())
        {
            server.After(server.RobotDelay, () => { if (room.Hand == this) answer(seat); });
        }
    }

    /// <summary>Asks seat for an answer: a robot answers itself, a member gets AnswerWait seconds.</summary>
    void Await(int seat, Action robot, Action timeout)
    {
        version++;
        if (room.Seats[seat]?.IsRobot == true)
        {
            Later(server.RobotDelay, robot);
        }
        else
        {
            Later(AnswerWait, timeout);
        }
    }

    public void Start()
    {
        for (int i = 0; i < 5; i++)
        {
            dealt[i] = Acc(i) != null && Acc(i).Chips >= room.BaseChip;
            if (dealt[i])
            {
                Acc(i).Chips -= room.BaseChip;
                total[i] += room.BaseChip;
                pot += room.BaseChip;
            }
        }
        boss = NextSeat(room.BossSeat - 1, i => dealt[i]);
        Deal();
    }

    int NextSeat(int from, Func<int, bool> ok)
    {
        for (int k = 1; k <= 5; k++)
        {
            int i = ((from + k) % 5 + 5) % 5;
            if (ok(i)) return i;
        }
        return -1;
    }

    void Deal()
    {
        var stacked = server.NextDeck();
        var values = Enumerable.Range(0, room.GameId == 3 ? 20 : 52).Select(v => (byte)v).Where(v => !stacked.Contains(v)).OrderBy(_ => rnd.Next());
        deck = new Queue<byte>(stacked.Concat(values));
        Array.Clear(changes);
        changeStep = bettingRounds = pokerRounds = 0;
        for (int i = 0; i < 5; i++)
        {
            live[i] = dealt[i];
            cards[i] = new List<byte>();
            for (int k = 0; dealt[i] && k < CardsPerSeat; k++)
            {
                cards[i].Add(deck.Dequeue());
            }
        }
        server.Log($"Room {room.Number}: hand dealt" + (regame ? " again (re-game)" : ""));
        ToEach(r =>
        {
            var p = new PacketWriter(Pid.DivFirstCard);
            for (int k = 0; k < 4; k++) p.U8(dealt[r] && k < cards[r].Count ? cards[r][k] : 255);
            byte[] cut = dealt[r] && room.GameId == 0 ? Rules.BadukSuggestion(cards[r]) : new byte[] { 255, 255, 255, 255 };
            foreach (var v in cut) p.U8(v);
            p.U8(boss).U8(regame ? 1 : 0).U8(regame ? 0 : 1).I64(pot);
            for (int i = 0; i < 5; i++) p.I64(dealt[i] ? Acc(i).Chips : -1);
            return p.I64(room.BaseChip).Str(dealt[r] ? Text(r, true) : "", 30);
        });
        if (room.GameId == 1)
        {
            StartPokerChoice();
        }
        else
        {
            StartBetting();
        }
    }

    /// <summary>A seat's hand text: all its cards (own view), or only the open ones (Poker, others' view).</summary>
    string Text(int seat, bool own)
    {
        return Rate(seat, own)?.Text ?? "";
    }

    HandValue Rate(int seat, bool own)
    {
        var c = cards[seat];
        if (c == null || c.Count == 0) return null;
        if (room.GameId == 3) return Rules.StandBest(c);
        if (room.GameId == 0) return Rules.Baduk(c);
        if (own || pokerFirst[seat] == null) return Rules.Poker(c);
        var open = c.Skip(2).Take(4).ToList();
        return open.Count > 0 ? Rules.Poker(open) : null;
    }

    // ---- betting ----

    void StartBetting()
    {
        phase = Phase.Betting;
        Array.Clear(roundBet);
        raises = 0;
        roundFirst = true;
        pending.Clear();
        pending.AddRange(Enumerable.Range(0, 5).Where(i => live[i] && Acc(i).Chips > 0));
        if (pending.Count < 2)
        {
            NextStep();
            return;
        }
        turn = NextSeat(boss - 1, i => pending.Contains(i));
        PromptBet();
    }

    long Call(int seat) => Math.Min(roundBet.Max() - roundBet[seat], Acc(seat).Chips);

    bool CanRaise(int seat) => raises < 3 && Acc(seat).Chips > Call(seat);

    void PromptBet()
    {
        int s = turn;
        long call = Call(s);
        bool raise = CanRaise(s);
        ToAll(new PacketWriter(Pid.BettingReq).U8(s).I64(call).I64(Amount(s, 5) - call).I64(Acc(s).Chips)
            .U8(2 + bettingRounds).U8(call == 0 ? 1 : 0).U8(raise ? 1 : 0).U8(roundBet.Max() == 0 ? 1 : 0)
            .U8(call > 0 && raise ? 1 : 0).U8(call > 0 ? 1 : 0).U8(roundFirst ? 1 : 0));
        Await(s, () => Bet(s, Call(s) > 0 ? (byte)1 : (byte)0), () => Bet(s, 8));
    }

    /// <summary>Chips a bet type puts in for seat (before the all-in cap).</summary>
    long Amount(int seat, byte type)
    {
        long call = roundBet.Max() - roundBet[seat];
        return type switch
        {
            1 => call,
            2 => call + (pot + call) / 4,
            3 => call * 2,
            4 => room.BaseChip,
            5 => call + (pot + call) / 2,
            6 => call + pot + call,
            _ => 0,
        };
    }

    bool Allowed(int seat, byte type)
    {
        long call = Call(seat);
        return type switch
        {
            0 => call == 0,
            1 => call > 0,
            2 or 5 or 6 => CanRaise(seat),
            3 => call > 0 && CanRaise(seat),
            4 => roundBet.Max() == 0,
            8 => true,
            _ => false,
        };
    }

    void Bet(int seat, byte type)
    {
        if (phase != Phase.Betting || seat != turn)
        {
            return;
        }
        if (type == 9) type = 8;
        if (!Allowed(seat, type))
        {
            type = Call(seat) > 0 ? (byte)1 : (byte)0;
        }
        var a = Acc(seat);
        long before = roundBet.Max();
        long paid = type == 8 ? 0 : Math.Min(Amount(seat, type), a.Chips);
        a.Chips -= paid;
        roundBet[seat] += paid;
        total[seat] += paid;
        pot += paid;
        pending.Remove(seat);
        if (type == 8)
        {
            live[seat] = false;
        }
        else if (roundBet[seat] > before)
        {
            raises++;
            pending.Clear();
            pending.AddRange(Enumerable.Range(0, 5).Where(i => i != seat && live[i] && Acc(i).Chips > 0));
        }
        roundFirst = false;
        ToAll(new PacketWriter(Pid.BettingResult).U8(seat).U8(type).U8(2 + bettingRounds).I64(a.Chips).I64(pot).I64(paid).I64(roundBet.Max()));
        AfterBet(seat);
    }

    void AfterBet(int seat)
    {
        if (LiveCount <= 1)
        {
            Finish(LiveSeats());
        }
        else if (pending.Count == 0)
        {
            NextStep();
        }
        else
        {
            turn = NextSeat(seat, i => pending.Contains(i));
            PromptBet();
        }
    }

    /// <summary>What follows a finished betting round.</summary>
    void NextStep()
    {
        bettingRounds++;
        turn = -1;
        if (LiveCount <= 1)
        {
            Finish(LiveSeats());
        }
        else if (room.GameId == 3 && room.Rule == 1 && bettingRounds == 1)
        {
            StandThirdCard();
        }
        else if (room.GameId == 3 && bettingRounds == 1)
        {
            StartBetting();
        }
        else if (room.GameId == 0 && changeStep < 3)
        {
            StartChange();
        }
        else if (room.GameId == 1 && pokerRounds < 4)
        {
            PokerCard();
        }
        else
        {
            Showdown();
        }
    }

    // ---- Stand: third card and discard ----

    void StandThirdCard()
    {
        for (int i = 0; i < 5; i++)
        {
            if (live[i]) cards[i].Add(deck.Dequeue());
        }
        ToEach(r =>
        {
            var p = new PacketWriter(Pid.DivCard);
            for (int i = 0; i < 5; i++) p.U8(live[i] && i == r ? cards[i][2] : 255);
            for (int i = 0; i < 5; i++) p.U8(live[i] ? 1 : 0);
            for (int i = 0; i < 5; i++) p.Str(live[i] && i == r ? Text(i, true) : "", 30);
            return p.U8(boss);
        });
        ToEach(r =>
        {
            var p = new PacketWriter(Pid.StandAbandonCardReq);
            for (int i = 0; i < 5; i++) p.U8(i == r && live[i] ? 1 : 0);
            return p;
        });
        phase = Phase.StandDiscard;
        pending.Clear();
        pending.AddRange(Enumerable.Range(0, 5).Where(i => live[i]));
        version++;
        RobotsAnswer(seat => StandDiscard(seat, 2));
        Later(AnswerWait, () => pending.ToList().ForEach(s => StandDiscard(s, 2)));
    }

    void StandDiscard(int seat, int sel)
    {
        if (phase != Phase.StandDiscard || !pending.Contains(seat) || sel > 2)
        {
            return;
        }
        cards[seat].RemoveAt(sel);
        pending.Remove(seat);
        ToAll(new PacketWriter(Pid.AbandonCardResult).U8(0).U8(seat).U8(sel).U8(0));
        if (pending.Count == 0)
        {
            StartBetting();
        }
    }

    // ---- Poker: discard, open, further cards ----

    void StartPokerChoice()
    {
        phase = Phase.PokerChoice;
        pending.Clear();
        for (int i = 0; i < 5; i++)
        {
            pokerDiscard[i] = -1;
            pokerFirst[i] = live[i] ? new List<byte>(cards[i]) : null;
            if (live[i]) pending.Add(i);
        }
        version++;
        RobotsPick();
        Later(AnswerWait, () => pending.ToList().ForEach(s =>
        {
            PokerPick(s, 0, 3);
            PokerPick(s, 1, pokerDiscard[s] == 0 ? 1 : 0);
        }));
    }

    /// <summary>Once only robots are left to choose (members' screens are past the deal), each discards its fourth card and opens its first.</summary>
    void RobotsPick()
    {
        if (pending.Any(i => !room.Seats[i].IsRobot)) return;
        RobotsAnswer(seat => { PokerPick(seat, 0, 3); PokerPick(seat, 1, 0); });
    }

    /// <summary>Type 0 discards card sel of the four dealt; type 1 opens card sel (same indices).</summary>
    void PokerPick(int seat, byte type, int sel)
    {
        if (phase != Phase.PokerChoice || !pending.Contains(seat) || sel > 3)
        {
            return;
        }
        var first = pokerFirst[seat];
        if (type == 0 && pokerDiscard[seat] < 0)
        {
            pokerDiscard[seat] = sel;
            ToAll(new PacketWriter(Pid.AbandonCardResult).U8(0).U8(seat).U8(sel).U8(0));
        }
        else if (type == 1 && pokerDiscard[seat] >= 0 && sel != pokerDiscard[seat])
        {
            cards[seat] = Enumerable.Range(0, 4).Where(k => k != sel && k != pokerDiscard[seat]).Select(k => first[k]).ToList();
            cards[seat].Add(first[sel]);
            pending.Remove(seat);
            ToAll(new PacketWriter(Pid.AbandonCardResult).U8(1).U8(seat).U8(sel).U8(first[sel]));
            if (pending.Count == 0)
            {
                PokerCard();
            }
            else if (!room.Seats[seat].IsRobot)
            {
                RobotsPick();
            }
        }
    }

    /// <summary>One more card each (the fourth of these face down); the best open cards become the boss.</summary>
    void PokerCard()
    {
        bool hidden = pokerRounds == 3;
        for (int i = 0; i < 5; i++)
        {
            if (live[i]) cards[i].Add(deck.Dequeue());
        }
        pokerRounds++;
        boss = Enumerable.Range(0, 5).Where(i => live[i]).OrderByDescending(i => Rate(i, false), Comparer<HandValue>.Create((x, y) => x.CompareTo(y))).First();
        ToEach(r =>
        {
            var p = new PacketWriter(Pid.DivCard);
            for (int i = 0; i < 5; i++) p.U8(live[i] && (!hidden || i == r) ? cards[i][^1] : 255);
            for (int i = 0; i < 5; i++) p.U8(live[i] ? 1 : 0);
            for (int i = 0; i < 5; i++) p.Str(live[i] ? Text(i, i == r) : "", 30);
            return p.U8(boss * 10 + boss);
        });
        StartBetting();
    }

    // ---- Baduk: three change steps ----

    void StartChange()
    {
        changeStep++;
        phase = Phase.Change;
        pending.Clear();
        for (int k = 0; k < 5; k++)
        {
            int i = (boss + k) % 5;
            if (live[i]) pending.Add(i);
        }
        firstChangeTurn = true;
        PromptChange();
    }

    void PromptChange()
    {
        turn = pending[0];
        int s = turn;
        ToAll(new PacketWriter(Pid.ChangeTrumpReq).U8(s).U8(firstChangeTurn ? 1 : 0).U8(changeStep));
        firstChangeTurn = false;
        var pass = new byte[] { 255, 255, 255, 255 };
        Await(s, () => Change(s, Rules.BadukSuggestion(cards[s])), () => Change(s, pass));
    }

    /// <summary>The cards named (by value) are replaced from the deck; others learn only which slots changed (254).</summary>
    void Change(int seat, byte[] values)
    {
        if (phase != Phase.Change || seat != turn)
        {
            return;
        }
        var replace = new byte[] { 255, 255, 255, 255 };
        for (int k = 0; k < 4; k++)
        {
            if (values.Contains(cards[seat][k]) && deck.Count > 0)
            {
                replace[k] = deck.Dequeue();
                cards[seat][k] = replace[k];
            }
        }
        changes[changeStep - 1, seat] = replace.Count(v => v != 255);
        var suggestion = Rules.BadukSuggestion(cards[seat]);
        var sorted = cards[seat].OrderBy(v => v % 13).ToArray();
        ToEach(r =>
        {
            bool own = r == seat;
            var p = new PacketWriter(Pid.ChangeTrumpResult).U8(seat).U8(changeStep);
            foreach (var v in values) p.U8(own ? v : 255);
            foreach (var v in replace) p.U8(v == 255 ? 255 : own ? v : 254);
            p.Str(own ? Text(seat, true) : "", 30);
            foreach (var v in suggestion) p.U8(own ? v : 255);
            foreach (var v in sorted) p.U8(own ? v : 255);
            return p;
        });
        pending.Remove(seat);
        if (pending.Count == 0)
        {
            StartBetting();
        }
        else
        {
            PromptChange();
        }
    }

    // ---- end of the hand ----

    void Showdown()
    {
        var seats = Enumerable.Range(0, 5).Where(i => live[i]).ToList();
        var rated = seats.ToDictionary(i => i, i => Rate(i, true));
        var best = seats.Where(i => seats.All(j => rated[i].CompareTo(rated[j]) >= 0)).ToList();
        int winner = best.Count == 1 ? best[0] : 255;
        if (room.GameId == 3 && seats.Any(i => Rules.StandRegame(cards[i], seats.Where(j => j != i).Select(j => rated[j]))))
        {
            winner = 100;
            best = seats;
        }
        jackpotType = winner >= 5 || room.GameId != 3 ? 0 : Rules.StandJackpot(cards[winner]);
        var p = new PacketWriter(Pid.ViewCloseCard).U8(winner).U8(jackpotType > 0 ? 1 : 0);
        for (int i = 0; i < 5; i++)
        {
            var shown = !live[i] ? new List<byte>() : room.GameId == 1 ? new List<byte> { cards[i][0], cards[i][1], cards[i][6] } : cards[i];
            for (int k = 0; k < 4; k++) p.U8(k < shown.Count ? shown[k] : 255);
        }
        for (int i = 0; i < 5; i++) p.Str(live[i] ? rated[i].Text : "", 30);
        for (int i = 0; i < 5; i++)
        {
            for (int k = 0; k < 5; k++) p.U8(live[i] && room.GameId == 1 && k < rated[i].Used.Length ? rated[i].Used[k] : 255);
        }
        for (int i = 0; i < 5; i++) p.U8(live[i] ? rated[i].Category : 0);
        for (int i = 0; i < 5; i++) p.U8(live[i] ? rated[i].Hi : 0);
        for (int i = 0; i < 5; i++) p.U8(live[i] ? rated[i].Low : 0);
        ToAll(p);
        if (winner < 5)
        {
            Finish(best);
        }
        else
        {
            tied.Clear();
            tied.UnionWith(best);
            Draw();
        }
    }

    List<int> LiveSeats() => Enumerable.Range(0, 5).Where(i => live[i]).ToList();

    /// <summary>Pays the pot to the winners (the last live seat, the best hand, or who is left after a draw).</summary>
    void Finish(List<int> winners)
    {
        long share = winners.Count > 0 ? pot / winners.Count : 0;
        var won = new long[5];
        foreach (int w in winners)
        {
            won[w] = share;
            Acc(w).Chips += share;
        }
        if (winners.Count > 0)
        {
            won[winners[0]] += pot - share * winners.Count;
            Acc(winners[0]).Chips += pot - share * winners.Count;
            room.BossSeat = winners[0];
        }
        for (int i = 0; i < 5; i++)
        {
            if (!dealt[i] || Acc(i) == null) continue;
            if (winners.Contains(i)) Acc(i).Wins++;
            else Acc(i).Losses++;
        }
        long jackpotWin = jackpotType > 0 ? server.Jackpot / 10 : 0;
        if (jackpotWin > 0)
        {
            Acc(winners[0]).Chips += jackpotWin;
            won[winners[0]] += jackpotWin;
        }
        server.AddJackpot(room.BaseChip - jackpotWin);
        var p = new PacketWriter(Pid.GameResult).U8(0).U8(LiveCount).U8(jackpotType);
        for (int k = 0; k < 5; k++) p.U8(k < winners.Count ? winners[k] : 255);
        for (int k = 0; k < 5; k++) p.I64(k < winners.Count ? won[winners[k]] : 0);
        p.I64(jackpotWin);
        for (int i = 0; i < 5; i++) p.I64(dealt[i] && Acc(i) != null ? won[i] - total[i] : 0);
        for (int i = 0; i < 5; i++) p.I64(Acc(i) != null ? Acc(i).Chips : -1);
        for (int i = 0; i < 5; i++) p.I64(0);
        ToAll(p);
        server.TellJackpot();
        server.Log($"Room {room.Number}: hand won by seat(s) {string.Join(",", winners)}, pot {pot}" + (jackpotWin > 0 ? $", jackpot {jackpotWin}" : ""));
        phase = Phase.Over;
        pot = 0;
        room.HandsPlayed++;
        server.After(server.ResultDelay, () =>
        {
            if (room.Hand == this)
            {
                room.Hand = null;
                server.HandOver(room);
            }
        });
    }

    /// <summary>A draw: GAME_RESULT with is_regame 1, then REGAME_JOIN_REQ to every seat.</summary>
    void Draw()
    {
        var p = new PacketWriter(Pid.GameResult).U8(1).U8(LiveCount).U8(0);
        for (int k = 0; k < 5; k++) p.U8(255);
        for (int k = 0; k < 5; k++) p.I64(0);
        p.I64(0);
        for (int i = 0; i < 5; i++) p.I64(0);
        for (int i = 0; i < 5; i++) p.I64(Acc(i) != null ? Acc(i).Chips : -1);
        for (int i = 0; i < 5; i++) p.I64(0);
        ToAll(p);
        server.Log($"Room {room.Number}: draw between seats {string.Join(",", tied)}");
        phase = Phase.RegameJoin;
        pending.Clear();
        pending.AddRange(Enumerable.Range(0, 5).Where(i => Acc(i) != null));
        var join = new PacketWriter(Pid.RegameJoinReq);
        for (int i = 0; i < 5; i++) join.U8(Acc(i) != null ? 0 : 1);
        for (int i = 0; i < 5; i++) join.I64(JoinCost(i));
        ToAll(join);
        Array.Clear(dealt);
        version++;
        RobotsAnswer(seat => RegameAnswer(seat, 1));
        Later(AnswerWait, () => pending.ToList().ForEach(s => RegameAnswer(s, 0)));
    }

    long JoinCost(int seat) => Acc(seat) == null || tied.Contains(seat) ? 0 : Math.Min(pot / 2, Acc(seat).Chips);

    void RegameAnswer(int seat, byte join)
    {
        if (phase != Phase.RegameJoin || !pending.Remove(seat))
        {
            return;
        }
        long cost = join == 1 ? JoinCost(seat) : 0;
        if (join == 1)
        {
            dealt[seat] = true;
            Acc(seat).Chips -= cost;
            total[seat] += cost;
            pot += cost;
        }
        ToAll(new PacketWriter(Pid.RegameJoinResult).U8(seat).U8(join).I64(Acc(seat).Chips).I64(cost).I64(pot));
        if (pending.Count == 0)
        {
            RegameDecided();
        }
    }

    void RegameDecided()
    {
        var joined = Enumerable.Range(0, 5).Where(i => dealt[i]).ToList();
        if (joined.Count >= 2)
        {
            regame = true;
            boss = NextSeat(boss - 1, i => dealt[i]);
            Deal();
            return;
        }
        var takers = joined.Count == 1 ? joined : tied.Where(i => Acc(i) != null).ToList();
        foreach (int i in takers) dealt[i] = true;
        Array.Clear(live);
        Finish(takers);
    }

    // ---- requests, departures, late comers ----

    public void OnRequest(int seat, short id, PacketReader r)
    {
        if (seat < 0)
        {
            return;
        }
        switch (id)
        {
            case Pid.BettingRes:
                Bet(seat, r.U8());
                break;
            case Pid.AbandonCardRes:
                byte type = r.U8(), sel = r.U8();
                if (phase == Phase.StandDiscard) StandDiscard(seat, sel);
                else PokerPick(seat, type, sel);
                break;
            case Pid.ChangeTrumpRes:
                Change(seat, new[] { r.U8(), r.U8(), r.U8(), r.U8() });
                break;
            case Pid.RegameJoinRes:
                RegameAnswer(seat, r.U8());
                break;
        }
    }

    /// <summary>A seat left mid-hand: its bets stay in the pot and it is out of the hand.</summary>
    public void SeatLeft(int seat)
    {
        if (!Running)
        {
            return;
        }
        bool wasTurn = seat == turn;
        dealt[seat] = live[seat] = false;
        tied.Remove(seat);
        bool waited = pending.Remove(seat);
        if (phase == Phase.RegameJoin)
        {
            if (waited && pending.Count == 0) RegameDecided();
            return;
        }
        if (LiveCount <= 1)
        {
            version++;
            if (LiveCount == 1) Finish(LiveSeats());
            else Abort();
            return;
        }
        if (phase == Phase.Betting && wasTurn)
        {
            AfterBet(seat);
        }
        else if (phase == Phase.Change && wasTurn)
        {
            if (pending.Count == 0) StartBetting();
            else PromptChange();
        }
        else if (waited && pending.Count == 0)
        {
            if (phase == Phase.StandDiscard) StartBetting();
            else if (phase == Phase.PokerChoice) PokerCard();
        }
        else if (waited && phase == Phase.PokerChoice)
        {
            RobotsPick();
        }
    }

    /// <summary>Gives every seated player its bets back and ends the hand.</summary>
    public void Abort()
    {
        if (!Running)
        {
            return;
        }
        for (int i = 0; i < 5; i++)
        {
            if (Acc(i) != null) Acc(i).Chips += total[i];
        }
        phase = Phase.Over;
        version++;
        if (room.Hand == this)
        {
            room.Hand = null;
        }
    }

    /// <summary>GAME_SITUATION for a player who sits down during the hand.</summary>
    public PacketWriter Situation()
    {
        int count = room.GameId == 1 ? (cards.FirstOrDefault(c => c != null && c.Count > 0)?.Count ?? 4) : room.GameId == 3 ? (room.Rule == 1 && bettingRounds > 0 ? 3 : 2) : 4;
        var p = new PacketWriter(Pid.GameSituation).U8(turn < 0 ? 255 : turn).U8(boss).U8(regame ? 1 : 0).U8(count)
            .I64(pot).I64(roundBet.Max()).I64(room.BaseChip);
        for (int i = 0; i < 5; i++) p.U8(live[i] ? 0 : 255);
        for (int s = 0; s < 3; s++)
        {
            for (int i = 0; i < 5; i++) p.U8(changes[s, i]);
        }
        p.U8(phase == Phase.Change ? changeStep - 1 : changeStep);
        for (int i = 0; i < 5; i++)
        {
            for (int k = 0; k < 4; k++)
            {
                bool open = room.GameId == 1 && live[i] && pokerFirst[i] != null && phase != Phase.PokerChoice && 2 + k < Math.Min(cards[i].Count, 6);
                p.U8(open ? cards[i][2 + k] : 255);
            }
        }
        return p;
    }
}
