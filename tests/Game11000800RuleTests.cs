/*
 * Checks the rules that game 11000800's screen rests on. View2BetIndex maps each of the 28 lamps
 * to a bet area, and the road list, read from a data script, lists the draws in ring order.
 */
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Game_11000800;
using Xunit;

/// <summary>What game 11000800's draw and road list rest on: the lamps' areas, and the road list's ring.</summary>
public class Game11000800RuleTests
{
    [Fact]
    public void LampsMapToTheirAreasSharksEverySeventhBeastsOnTheFirstHalfBirdsOnTheSecond()
    {
        // An uninitialized instance lets View2BetIndex be called without constructing the Unity
        // view.
        GameUIManager_11000800 view = (GameUIManager_11000800)RuntimeHelpers.GetUninitializedObject(typeof(GameUIManager_11000800));
        int[] areas = Enumerable.Range(0, 28).Select(view.View2BetIndex).ToArray();

        Assert.Equal(new[] { 0, 7, 14, 21 }, Enumerable.Range(0, 28).Where(lamp => areas[lamp] == 1));
        Assert.Equal(new[] { 4, 10, 18, 24 }, Enumerable.Range(0, 28).Where(lamp => areas[lamp] == 2));
        Assert.All(Enumerable.Range(0, 14).Where(lamp => areas[lamp] > 2), lamp => Assert.InRange(areas[lamp], 8, 11));
        Assert.All(Enumerable.Range(14, 14).Where(lamp => areas[lamp] > 2), lamp => Assert.InRange(areas[lamp], 4, 7));
        // Areas 4 to 11 hold 3+2+2+3+3+2+2+3 = 20 lamps; with the four lamps of area 1 and the
        // four of area 2, that covers all 28.
        Assert.Equal(new[] { 3, 2, 2, 3, 3, 2, 2, 3 }, Enumerable.Range(4, 8).Select(area => areas.Count(a => a == area)));
        // Lamp 28 lies past the ring, and it maps to 0.
        Assert.Equal(0, view.View2BetIndex(28));
    }

    [Fact]
    public void TheRoadListRunsRoundTheRingFromAfterTheNewestToTheNewestSkippingEmptySlots()
    {
        // The test enters with a data script whose stored draws fill the ring only in part.
        using (Run run = Game11000800Tests.Enter(Path.Combine(Run.RepoRoot(), "tests", "Data", "Game11000800Roads.txt")))
        {
            string screen = run.Show("Table_Ludan");

            Assert.Equal(new[] { "LD_Rabit", "LD_Ying", "LD_Ge", "LD_Lion" },
                Regex.Matches(screen, @"Record_\d+ texture=(\S+)").Select(m => m.Groups[1].Value));
        }
    }
}
