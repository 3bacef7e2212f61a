/*
 * Runs the game end to end on the engine stub: each test calls Program.Load to build the scene,
 * with true in the recording test, feeds timed input lines through Program.Run, then checks state
 * on the scripts' static instances and the objects they name. The stub's PlayMode lists and those
 * instances are static and shared, which is why the assembly attribute turns off parallel test
 * runs. The recording test rewrites the shipped chart file, so it puts the text back in a finally
 * block.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the example's scene and drives it with the example's input lines.
public class GameTests
{
    const string Away = "hand 0 8 -4";
    const float Meter = .4444293385f;

    /// <summary>
    /// Reads a chart as float rows, skipping blank lines and parsing with the invariant culture so
    /// a comma never acts as a decimal sign.
    /// </summary>
    static float[][] Rows(string file) => File.ReadAllLines(file).Where(l => l != "")
        .Select(l => l.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray()).ToArray();

    static Vector3 Position(string name) => GameObject.Find(name).transform.position;

    [Fact]
    public void LoadsOneTargetPerRowLaterThanTheStartAndNeverDoubles()
    {
        Program.Load(false);
        var rows = Rows("Assets/Resources/choreo.csv");
        var reader = ChoreoReader.instance;
        Assert.Equal(rows.Length, reader.targets.Count);
        for (int i = 0; i < rows.Length; ++i)
        {
            var p = reader.targets[i].transform.position;
            // Columns 1 to 3 give the position, with z stretched by 1.3, so a row whose z is 2
            // loads at z 2.6.
            Assert.Equal((rows[i][1], rows[i][2], rows[i][3] * 1.3f), (p.x, p.y, p.z));
        }

        // With the start at the third row's time, a reload drops that row and the two before it,
        // and the child count shows no target was spawned twice.
        reader.songStartTime = rows[2][0];
        reader.loadGame();
        Program.Run(new[] { "0.1 " + Away });
        Assert.Equal(rows.Length - 3, reader.targets.Count);
        Assert.Equal(rows.Length - 3, reader.transform.Cast<Transform>().Count());
    }

    [Fact]
    public void APlayedRunPassesWithAPlusAndRearms()
    {
        Program.Load(false);
        Program.Run(File.ReadAllLines("play.txt"));
        Assert.Equal(8, ScoreKeeper.instance.longestStreak);
        Assert.Equal("8\n0", ScoreScreen.instance.passVals.text);
        Assert.Equal("A+", ScoreScreen.instance.passGrade.text);
        Assert.True(GameStarter.instance.startTrigger.activeSelf);
        // Destroyed targets compare equal to null, so this counts only those still in the scene
        // after the run.
        Assert.Equal(8, ChoreoReader.instance.targets.Count(t => t != null));
    }

    [Fact]
    public void MissesResetTheComboAndFailTheRun()
    {
        Program.Load(false);
        var combo = ScoreKeeper.instance.comboOutput;
        // The hand rests on the first target across its due time of 5.0554 and leaves before the
        // second's 5.9443, so the frame at 6.1 counts one miss.
        Program.Run(new[] { "1 hand 0 3 0", "4.5 hand -4 4 0", "5.2 " + Away });
        Assert.Equal("Combo: 1", combo.text);
        Program.Run(new[] { "6.1 " + Away });
        Assert.Equal("Combo: 0", combo.text);
        Assert.Equal(1, ScoreKeeper.instance.failureCount);

        Program.Run(new[] { "14 " + Away });
        Assert.True(ScoreScreen.instance.failScreen.activeSelf);
        Assert.False(ScoreScreen.instance.passScreen.activeSelf);
        int percent = int.Parse(ScoreScreen.instance.failVals.text.Split('%')[0]);
        Assert.InRange(percent, 1, 99);
        Assert.True(GameStarter.instance.startTrigger.activeSelf);
    }

    [Fact]
    public void ATouchScoresOnlyInsideTheWindowAndOnTheBeat()
    {
        Program.Load(false);
        var combo = ScoreKeeper.instance.comboOutput;
        // The song starts at 1, so the first target is due at 5.0554 and the second at 5.9443.
        Program.Run(new[] { "1 hand 0 3 0", "4.85 hand -4 4 0", "4.93 " + Away, "5.2 " + Away });
        Assert.Equal(1, ScoreKeeper.instance.failureCount);

        // Touches up to 5.93 come before the second target's 5.9443 and leave the combo at 0; the
        // report at 5.96 is the first to score.
        Program.Run(new[] { "5.87 hand 4 4 0", "5.93 hand 4 4 0" });
        Assert.Equal("Combo: 0", combo.text);
        Program.Run(new[] { "5.96 hand 4 4 0" });
        Assert.Equal("Combo: 1", combo.text);
    }

    [Fact]
    public void RecordsTargetsOnBeatsAtThePalmAndLoadsThemBack()
    {
        string chart = "Assets/Resources/choreo.csv";
        string shipped = File.ReadAllText(chart);
        try
        {
            Program.Load(true);
            // Each A press stores the hand position last reported, so the hand at 0.5 is never
            // stored and the chart holds only the two later positions.
            Program.Run(new[] { "0.5 hand 2 6 1", "1 key R", "2 hand -3 5 1", "2.1 key A", "3 hand 3 6 2", "3.2 key A", "3.5 key W" });
            Assert.Null(GameObject.Find("screens"));
            var rows = Rows(chart);
            Assert.Equal(new[] { -3f, 5f, 1f }, rows[0][1..4]);
            Assert.Equal(new[] { 3f, 6f, 2f }, rows[1][1..4]);
            // Each row's time equals its fifth column times Meter plus 0.5, to four places; the
            // first row, at 1 in that column, is at 0.9444.
            foreach (var row in rows) Assert.Equal(row[4] * Meter + .5f, row[0], 4);
            Assert.Equal(1f, rows[0][4]);

            Program.Load(false);
            Assert.Equal(new Vector3(3f, 6f, 2.6f).ToString(), ChoreoReader.instance.targets[1].transform.position.ToString());
        }
        finally
        {
            File.WriteAllText(chart, shipped);
        }
    }

    [Fact]
    public void TitleSlidesOutWithAHandAndBackWhenItIsLost()
    {
        Program.Load(false);
        var title = TitleTweener.instance.transform;
        Program.Run(new[] { "0.5 " + Away, "1 " + Away });
        Assert.Equal(16f, title.position.z);
        Program.Run(new[] { "1.2 nohand", "1.6 nohand" });
        Assert.Equal(0f, title.position.z);
    }

    [Fact]
    public void ShadowAndLightFollowTheHandAndTheBouncePulses()
    {
        Program.Load(false);
        Program.Run(new[] { "0.5 hand 2 6 -1" });
        Assert.Equal(new Vector3(2f, 0f, -1f).ToString(), Position("shadow").ToString());
        Assert.Equal(new Vector3(2f, .5f, -1f).ToString(), Position("light").ToString());
        var bounce = GameObject.Find("bounce").transform;
        float before = bounce.localScale.x;
        Program.Run(new[] { "0.6 hand 2 6 -1" });
        Assert.NotEqual(before, bounce.localScale.x);
    }

    [Fact]
    public void GradeEdgesHealthCapAndMilestoneBumps()
    {
        Program.Load(false);
        var keeper = ScoreKeeper.instance;
        Program.Run(new[] { "1 hand 0 3 0", "1.1 " + Away });
        foreach (var (misses, grade) in new[] { (3, "A+"), (4, "A"), (47, "D"), (48, "D-") })
        {
            keeper.failureCount = misses;
            Assert.Equal(grade, keeper.getGrade());
        }

        for (int i = 1; i <= 6; ++i)
        {
            float mega = ComboBumper.instance.lastMegaBump;
            keeper.success();
            Assert.Equal(i == 5, ComboBumper.instance.lastMegaBump != mega);
        }
        Program.Run(new[] { "1.2 " + Away });
        // A frame after the six successes the keeper's y scale lies between .99 and 1, so extra
        // successes never lift it over 1.
        Assert.InRange(keeper.transform.localScale.y, .99f, 1f);
    }
}
