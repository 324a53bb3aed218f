using System.Linq;
using Game_12201100;
using Xunit;

/// <summary>What game 12201100's draw rests on: its table from the lamp's track position to the car's area.</summary>
public class Game12201100RuleTests
{
    [Fact]
    public void TheTracksTwoLapsOfTwelveCarsSkipTheFourSpecialPositions()
    {
        int[] areas = Enumerable.Range(0, 28).Select(CommonTool.GetResultIndexBySprizeIndex).ToArray();

        // Positions 3 and 10 give 12, the special area, so position 4 is car 3. Positions 14 to 27
        // repeat the first lap.
        Assert.Equal(new[] { 0, 1, 2, 12, 3, 4, 5, 6, 7, 8, 12, 9, 10, 11 }, areas.Take(14));
        Assert.Equal(areas.Take(14), areas.Skip(14));
    }
}
