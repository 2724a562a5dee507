/*
 * Drives the example program end to end with Game.Play, then checks the text of the printed
 * screens; the tests under rules instead build PlayerProfile and AdminCrew objects directly. Each
 * end-to-end test starts in a fresh folder from Game.NewFolder and founds the company with
 * NewAnna. It may then start the program again in the same folder with Anna, so the later run sees
 * what the first one saved there. The direct tests set the static fields the office code uses,
 * such as AdminCrew.profile and AdminMessage.result, before they run a routine.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// the company office (statistics, missions, boats, crew, market, leaving) through the program, and the rules they rest on
public class AdminTests
{
	/// <summary>
	/// NewAnna founds a company called Anna in an empty save slot and enters its office; Anna only
	/// reopens it, so it works only in a folder where a NewAnna run has already saved the profile.
	/// </summary>
	static readonly string[] NewAnna = { "key Space", "click Play", "click - empty slot -", "type Anna", "click Found company", "click Anna", "click Continue" };
	static readonly string[] Anna = { "key Space", "click Play", "click Anna", "click Continue" };

	static string[] With(string[] first, params string[] more)
	{
		List<string> all = new List<string>(first);
		all.AddRange(more);
		return all.ToArray();
	}

	// the screen printed after the first such command
	static string After(string output, string command)
	{
		// Starts at the echo Player.Run writes for a command ("> " plus the trimmed line) and
		// stops before the next echo, so the result is the screen that command printed; a command
		// that was never echoed gives IndexOf −1, and Substring then throws and fails the test.
		string s = output.Substring(output.IndexOf("> " + command + "\n"));
		int next = s.IndexOf("\n> ");
		return next < 0 ? s : s.Substring(0, next);
	}

	/// <summary>
	/// Group 1 is the whole label of an order button, from its kind to the end of the line, and
	/// group 2 the kind alone, so counting matches counts the orders listed.
	/// </summary>
	static readonly Regex Order = new Regex(@"\[\d+\] ((Net fishing|Surface line|Traps|Hoop net|Ground line)[^\n]*)");

	[Fact]
	public void StatisticsShowMoneyMissionsAndCatch()
	{
		string screen = Game.Last(Game.Play(Game.NewFolder(), With(NewAnna, "click Market", "click Statistics")));
		Assert.Contains("[1] *Statistics*", screen);
		Assert.Contains("Cash\n  5000.00 €\n  Income\n  0.00 €\n  Expenses\n  0.00 €\n  Founded", screen);
		Assert.Contains("Missions\n  0\n  Successful\n  0\n  Failed\n  0\n  Boats sunk\n  0", screen);
		Assert.Contains("Catch\n  t\n  Cod\n  0.00", screen);
		Assert.Contains("Shrimp\n  0.00\n  Total\n  0.00", screen);
	}

	[Fact]
	public void MissionsListDetailsAndPlayRefusedUntilTheCrewIsBigEnough()
	{
		string dir = Game.NewFolder();
		string all = Game.Last(Game.Play(dir, With(NewAnna, "click Missions", "click All fishing grounds")));
		// A new company is offered ten orders across all fishing grounds.
		Assert.Equal(10, Order.Matches(all).Count);
		string title = null;
		foreach (Match m in Order.Matches(all))
			if (title == null && m.Groups[2].Value != "Ground line") title = m.Groups[1].Value;	// St. May can take it

		// The second run picks the order and the St. May and is refused at Cast off with only the
		// captain aboard; it then hires one hand and casts off again, so the last screen is
		// already at sea.
		string output = Game.Play(dir, With(Anna, "click Missions", "click Kiel Bight", "click All fishing grounds", "click " + title,
			"click St. May", "click Cast off", "click OK", "click Crew", "click Hire", "click Yes", "click Missions", "click Cast off"));
		Assert.Equal(4, Order.Matches(After(output, "click Kiel Bight")).Count);
		string details = After(output, "click " + title);
		Assert.Contains("Fishing ground: ", details);
		Assert.Contains("[21] St. May (tex_boat1)", details);
		Assert.Contains("Target catch\n", details);
		Assert.Contains("Choose a boat for this order first.", details);
		// The St. May is the Boat01_Small, which needs 2 hands (see
		// EachBoatNeedsItsCrewAndMustBeAfloat), while the captain alone counts as 1.
		Assert.Contains("Not enough crew: this boat needs 2 hands.\n  [22] OK", After(output, "click Cast off"));
		string play = Game.Last(output);
		Assert.Contains("Cast off! Good fishing.", play);
		Assert.DoesNotContain("Statistics", play);
	}

	[Fact]
	public void BoatsBuyRenameRaiseAndRepairByTheirPrices()
	{
		string dir = Game.NewFolder();
		// The first Buy is declined, the second buys the Sandra and the third is refused; Jo is
		// rejected, Nordstern is confirmed with Return, and Main menu saves before the program
		// ends.
		string output = Game.Play(dir, With(NewAnna, "click Boats", "click Buy", "click No", "click Buy", "click Yes", "click Buy", "click Yes",
			"click Rename", "type Jo", "click OK", "click Rename", "type Nordstern", "key Return", "click Exit", "click Main menu"));
		Assert.Contains("Buy the Sandra for 8500.00 €?", output);
		Assert.Contains("The Sandra has joined your fleet.", After(output, "click Yes"));
		Assert.Contains("Buy the Margrete for 13900.00 €?", output);
		// After the Sandra, cash is 5000 − 8500 = −3500, and checkMoney only allows a price below
		// cash plus 10000, here 6500, so 13900 is refused.
		Assert.Contains("Not enough money!", output);
		Assert.Contains("The name is too short (at least 3 letters).", After(output, "click OK"));
		Assert.Contains("The boat has a new name.", After(output, "key Return"));

		// the boat sank at sea
		string file = Path.Combine(dir, "profiles.xml");
		string xml = File.ReadAllText(file);
		// The first ready tag in the saved profile belongs to the renamed Nordstern; its 20
		// characters are swapped for sunken, and the file is written back in UTF-16, which is what
		// Encoding.Unicode gives.
		int first = xml.IndexOf("<ready>ready</ready>");
		File.WriteAllText(file, xml.Substring(0, first) + "<ready>sunken</ready>" + xml.Substring(first + 20), Encoding.Unicode);

		output = Game.Play(dir, With(Anna, "click Boats", "click Raise", "click Yes", "click Repair", "click Yes", "click Statistics"));
		Assert.Contains("Nordstern\n  (tex_boat1)\n  In your fleet\n  Value:\n  3250.00 €\n  Voyages:\n  0\n  Condition\n  Sunk", output);
		// The expected prices are 40 % (raise, 1300) and 50 % (repair, 1625) of the shown boat
		// value of 3250.
		Assert.Contains("Raise the Nordstern from the sea bed for 1300.00 €?", output);
		Assert.Contains("Damaged\n  Total loss (red)\n  [7] Repair", output);
		Assert.Contains("Repair the Nordstern for 1625.00 €?", output);
		Assert.Contains("Condition\n  Ready to sail\n  [7] Rename", output);
		// 5000 − 8500 (Sandra) − 1300 (raise) − 1625 (repair) = −6425, shown in red as a debt.
		Assert.Contains("Cash\n  -6425.00 € (red)", Game.Last(output));
	}

	[Fact]
	public void CrewHireByExperienceFireAndEditTheCaptain()
	{
		string output = Game.Play(Game.NewFolder(), With(NewAnna, "click Crew", "click Hire", "click Yes", "click Dismiss", "click Yes",
			"click Rename", "click >>", "type Al", "click OK", "click Rename", "type Albert", "click OK"));
		// The Experience digit read before hiring, plus one, is used both in the expected price
		// and on the list after dismissal: reading 2 expects 3 × 25 + 25 = 100.00 € and
		// Experience: 3 at the end.
		int experience = int.Parse(Regex.Match(After(output, "click Crew"), @"Hinnerk\n  Experience: (\d)").Groups[1].Value) + 1;
		Assert.Contains("Hire Hinnerk for " + (experience * 25 + 25) + ".00 €?", output);
		Assert.Contains("Hinnerk\n  Hired\n  Days aboard: 0\n  (tex_crew", After(output, "click Yes"));
		Assert.Contains("Really dismiss Hinnerk?", output);
		Assert.Contains("Hinnerk\n  Experience: " + experience, Game.Last(output));
		// Rename followed by >> moves from the hand to the captain's page, where the current name
		// Anna can be edited.
		Assert.Contains("[7] \"Anna\"\n  [8] <<\n  [9] >>\n  (tex_crew3)", After(output, "click >>"));
		Assert.Contains("The name is too short (at least 3 letters).", After(output, "click OK"));
		Assert.Contains("Albert\n  Captain\n  (tex_crew3)", Game.Last(output));
		Assert.Contains("The captain has a new name.", Game.Last(output));
	}

	[Fact]
	public void MarketMarksRisingAndFallingPrices()
	{
		string screen = Game.Last(Game.Play(Game.NewFolder(), With(NewAnna, "click Market")));
		// Each match is one fish: group 1 is the first price with an optional colour tag in group
		// 3, and group 4 is the second price on the next line; a new company lists 18 species.
		MatchCollection prices = Regex.Matches(screen, @"\(tex_fish\d+\)\n  ([\d.]+) €( \((red|green)\))?\n  ([\d.]+) €\n");
		Assert.Equal(18, prices.Count);
		foreach (Match m in prices)
		{
			// CompareTo gives 1 when the first price is higher, and red is then expected; −1
			// expects green, and equal prices skip the colour check.
			int change = decimal.Parse(m.Groups[1].Value).CompareTo(decimal.Parse(m.Groups[4].Value));
			if (change != 0) Assert.Equal(change > 0 ? "red" : "green", m.Groups[3].Value);		// as the legend: lower green, higher red
		}
		Assert.Contains("Cod\n  [7] (tex_fish1)", screen);
		// 5.85 and 9.75 are 75 % and 125 % of 7.80, and both of lobster's shown prices must lie in
		// that band.
		foreach (int price in new[] { 1, 4 })
			Assert.InRange(decimal.Parse(prices[15].Groups[price].Value), 5.85m, 9.75m);		// lobster, from its own base 7.80
	}

	[Fact]
	public void ExitCancelsBackOrSavesAndShowsTheMainMenu()
	{
		string dir = Game.NewFolder();
		// Exit followed by Cancel returns to the crew page, and the second Exit leaves through
		// Main menu; a fresh run in the same folder still lists Hinnerk as hired, so leaving saved
		// the hire.
		string output = Game.Play(dir, With(NewAnna, "click Crew", "click Hire", "click Yes", "click Exit", "click Cancel", "click Exit", "click Main menu"));
		Assert.Contains("=== Leave the office ===", After(output, "click Exit"));
		Assert.Contains("[4] *Crew*", After(output, "click Cancel"));
		Assert.Contains("=== Fischkutter ===\n  [1] Play", Game.Last(output));
		Assert.Contains("Hinnerk\n  Hired", Game.Last(Game.Play(dir, With(Anna, "click Crew"))));
	}

	// ---- rules

	// runs a confirm-dialog routine of a brick to its end with the player's answer (1 yes, 0 no)
	static void Answer(MonoBehaviour brick, string routine, int id, int answer)
	{
		// The answer is stored before the routine runs. The routine is found by name among the
		// private instance methods, gets the id only when it declares a parameter, and is drained
		// with MoveNext, so every step runs at once without waiting for frames.
		AdminMessage.result = answer;
		MethodInfo m = brick.GetType().GetMethod(routine, BindingFlags.NonPublic | BindingFlags.Instance);
		IEnumerator e = (IEnumerator)m.Invoke(brick, m.GetParameters().Length == 0 ? null : new object[] { id });
		while (e.MoveNext()) { }
	}

	[Fact]
	public void DismissNoKeepsTheHandAndHiringNeedsMoney()
	{
		// AdminCrew.profile is static, so the component made next works on this profile.
		PlayerProfile p = AdminCrew.profile = new PlayerProfile("Anna");
		AdminCrew crew = (AdminCrew)new GameObject("crew").AddComponent(typeof(AdminCrew));
		p.crew[1].hiredForDays = 4;
		// Answer 0 declines the dismissal, so the 4 days aboard stay.
		Answer(crew, "fireCrew", 1, 0);
		Assert.Equal(4, p.crew[1].hiredForDays);

		// At −9950, checkMoney only allows a price below 50 €, and a hand's price is not below
		// that. The hire is therefore refused, and both the days and the money stay as they were.
		p.company.money = -9950f;
		p.crew[2].experience = 1;
		Answer(crew, "hireCrew", 2, 1);
		Assert.Equal(0, p.crew[2].hiredForDays);
		Assert.Equal(-9950f, p.company.money);
	}

	[Fact]
	public void MoneyMayGoDownToTenThousandInDebt()
	{
		PlayerProfile p = new PlayerProfile("Anna");
		// A new profile has 5000 €, so the bound is 5000 + 10000 = 15000, and it is strict: 14999
		// passes, 15000 fails.
		Assert.True(p.checkMoney(14999f));
		Assert.False(p.checkMoney(15000f));
	}

	[Fact]
	public void EachBoatNeedsItsCrewAndMustBeAfloat()
	{
		PlayerProfile p = new PlayerProfile("Anna");
		int[] need = { 0, 2, 4, 7, 3, 5 };
		// need[b] is the crew for BoatModel b; model 0 needs none.
		for (int b = 0; b <= 5; b++) Assert.Equal(need[b], p.getNeedCrewNumber((BoatModel)b));
		// Only the captain counts on a new profile, and each hand with hiredForDays above zero
		// adds one, so hands 3 and 7 make 3.
		Assert.Equal(1, p.getCrewNumber());
		p.crew[3].hiredForDays = 1;
		p.crew[7].hiredForDays = 2;
		Assert.Equal(3, p.getCrewNumber());
		// Boat 0 is the Boat01_Small; full damage and a sunken state are checked separately, and
		// each makes it unfit to sail.
		p.boats[0].damage = 100f;
		Assert.False(p.checkBoatStatus(BoatModel.Boat01_Small));
		p.boats[0].damage = 0f;
		p.boats[0].ready = BoatAvailability.sunken;
		Assert.False(p.checkBoatStatus(BoatModel.Boat01_Small));
	}

	[Fact]
	public void MissionsGetTheirLevelsAndBoats()
	{
		PlayerProfile p = new PlayerProfile("Anna");
		// With 12 territories, each case expects the next level after lastMissionLevel that offers
		// the type, wrapping back to 1 past the last territory.
		p.territories = 12;
		p.lastMissionLevel = 7;
		Assert.Equal(11, p.getNewLevel(MissionType.collectTraps));		// no traps in 8, 9, 10
		p.lastMissionLevel = 5;
		Assert.Equal(8, p.getNewLevel(MissionType.catchWithGroundLine));	// no ground lines in 6, 7
		p.lastMissionLevel = 11;
		Assert.Equal(1, p.getNewLevel(MissionType.catchWithHoopNet));		// none in 12, round again
		p.territories = 3;
		Assert.Equal(2, p.getNewLevel(MissionType.nan));

		Dictionary<MissionType, string> boats = new Dictionary<MissionType, string>();
		// Each string holds one letter per boat index 0 to 4, T where CheckBoat accepts the order:
		// net orders take only the first three boats, and ground-line orders only the last two.
		boats[MissionType.catchWithNet] = "TTTFF";
		boats[MissionType.catchWithSurfaceLine] = "TFFTT";
		boats[MissionType.collectTraps] = "TTFFF";
		boats[MissionType.catchWithHoopNet] = "TFFTT";
		boats[MissionType.catchWithGroundLine] = "FFFTT";
		// Every one of the 40 generated orders is checked against the table, its wanted level and
		// its species.
		p.generateMissions(40);
		foreach (Mission m in p.MissionList)
		{
			string can = "";
			for (int b = 0; b < 5; b++) can += m.CheckBoat(b) ? "T" : "F";
			Assert.Equal(boats[m.missionType], can);
			Assert.InRange(m.wantsLevel, 1, 3);
			// Species from lobster onward in the enum are the crustaceans, and an order has the
			// smallTraps subtype exactly when its first species is one of them.
			bool crustacean = m.catchWhat1 >= FishSpecies.lobster;
			Assert.Equal(m.missionSubType == EquipmentType.smallTraps, crustacean);
		}
	}
}
