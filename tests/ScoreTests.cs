/*
 * Covers the score tables, kudos counting and the timer display by building their objects in code
 * and checking the text they show or store in PlayerPrefs. Rows are read back column by column
 * from their text components.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScoreTests : EngineTest
{
    /// <summary>
    /// Text of column `column` in each row, read from the TextMeshPro label on that child.
    /// </summary>
    private static string[] Column(IEnumerable<GameObject> rows, int column) => rows.Select(r => r.transform.GetChild(column).GetComponent<TextMeshProUGUI>().text).ToArray();

    private static Highscore Table()
    {
        var obj = Make("Highscore");
        var table = obj.AddComponent<HighscoreTable>();
        table.table = obj;
        // The template row is inactive and has four label columns.
        table.templateRow = Make("Row", 0, 0, obj, false);
        for (int i = 0; i < 4; i++)
            Example.Label("Column", table.templateRow);
        var highscore = obj.AddComponent<Highscore>();
        highscore.table = table;
        // One frame so that start-up fills the table before the test reads it.
        Host.Frame(0.02f);
        return highscore;
    }

    [Fact]
    public void TheTableShowsTheSampleEntriesSortedAndTakesOnlyScoresThatBeatTheLast()
    {
        var highscore = Table();
        var rows = highscore.table.GetRows();
        Assert.Equal(new[] { "Wired", "Enix G.", "Unnamed" }, Column(rows, 0).Take(3));
        // Row 0 holds the sample entry, its formatted time ends in " s", and there are ten rows,
        // indices 0 to 9.
        Assert.Equal(new[] { "45", "89.000 s", "4770" }, new[] { 1, 2, 3 }.Select(c => Column(rows, c)[0]));
        Assert.Equal("Laura LabVIEW", Column(rows, 0)[9]);

        // A score that beats the tenth row replaces it. One that does not ("Low", 1, 100) is kept
        // out of PlayerPrefs and out of IsHighscore.
        highscore.AddEntry("Last", 1, 20);
        Assert.Equal("Last", Column(rows, 0)[9]);
        highscore.AddEntry("Low", 1, 100);
        Assert.DoesNotContain("Low", PlayerPrefs.GetString("Highscore_"));
        Assert.False(highscore.IsHighscore(1, 100));
        Assert.True(highscore.IsHighscore(1, 20));
        highscore.AddEntry("Best", 100, 1);
        Assert.Equal(new[] { "Best", "Wired" }, Column(rows, 0).Take(2));

        // With left Control held, pressing R 5 s after Space leaves the scores as they are.
        // Pressing R 4.8 s after the next Space brings back the sample table, so the window is
        // shorter than 5 s.
        Input.SetKey(KeyCode.LeftControl, true);
        Press(KeyCode.Space);
        Frames(5);
        Press(KeyCode.R);
        Assert.Equal("Best", Column(rows, 0)[0]);
        Press(KeyCode.Space);
        Frames(4.8f);
        Press(KeyCode.R);
        Host.Frame(0.02f);
        Assert.Equal("Wired", Column(rows, 0)[0]);
    }

    [Fact]
    public void RowsPastTheEntriesShowTheDemoStrings()
    {
        var table = Table().table;
        table.SetValues(new List<List<string>> { new List<string> { "Only", "1", "1.000 s", "1000" } });
        // Rows past the entries show "Playername" followed by the row index.
        Assert.Equal(new[] { "Only", "Playername 1", "Playername 9" }, Column(table.GetRows(), 0).Where((n, i) => i == 0 || i == 1 || i == 9));
    }

    [Fact]
    public void TheOlderListInsertsABetterScoreAndReadsItBackAtTheNextStart()
    {
        HighscoreController List()
        {
            var obj = Make("List", 0, 5);
            var list = obj.AddComponent<HighscoreController>();
            list.templateRow = Make("Row", 0, 0, obj);
            for (int i = 0; i < 4; i++)
                Make("Column", 0, 0, list.templateRow).AddComponent<Text>();
            Frames(0.04f);
            return list;
        }
        string[] Column(HighscoreController list, int column) => list.GetComponentsInChildren<Text>().Where((t, i) => i % 4 == column).Select(t => t.text).ToArray();
        int[] Scores(HighscoreController list) => Column(list, 3).Select(int.Parse).ToArray();

        var first = List();
        Assert.Equal(10, Column(first, 0).Length);
        Assert.All(first.GetComponentsInChildren<Text>(), t => Assert.Equal(5, t.transform.position.y));
        Assert.Contains("Playername 0", Column(first, 0));
        Assert.Equal(Scores(first).OrderByDescending(x => x), Scores(first));
        var row = first.GetComponentsInChildren<Text>().Take(4).Select(t => t.text).ToArray();
        // The last column is round(col1 × 100 / col2). For example, 2 and 4 give 50.
        Assert.Equal(row[3], Mathf.RoundToInt(int.Parse(row[1]) * 100 / float.Parse(row[2])).ToString());

        first.AddScore("Ann", 500, 1);
        Frames(0.02f);
        var middle = Scores(first)[5];
        // The time 100/(middle+1) gives Bob a score of middle+1, so he lands right above the row
        // that held middle. Cid's 0 points are not inserted.
        first.AddScore("Bob", 1, 100f / (middle + 1));
        first.AddScore("Cid", 0, 1);
        Frames(0.02f);
        var names = Column(first, 0);
        Assert.Equal(new[] { "Ann", "Bob" }, names.Where(n => !n.StartsWith("Playername")));
        Assert.Equal(0, System.Array.IndexOf(names, "Ann"));
        Assert.Equal(middle, Scores(first)[System.Array.IndexOf(names, "Bob") + 1]);
        Assert.Equal(Scores(first).OrderByDescending(x => x), Scores(first));
        Assert.Contains("\"name\":\"Bob\"", PlayerPrefs.GetString("Highscorelist"));
        Object.Destroy(first.gameObject);
        // A new list reads the saved "Highscorelist" and shows the same names in the same order.
        Assert.Equal(names, Column(List(), 0));
    }

    [Fact]
    public void PickupsBoxesAndTheCoinRainCountKudosOnce()
    {
        var counter = Make("KudosCounter", tag: "KudosController");
        var kudos = counter.AddComponent<KudosController>();
        kudos.animator = counter.AddComponent<Animator>();
        kudos.text = counter.AddComponent<Text>();
        var time = counter.AddComponent<TimeController>();
        time.timeText = Make("Time").AddComponent<Text>();
        var player = Make("Player", tag: "Player");
        var playerBox = Box(player);

        var pickup = Make("Kudos");
        pickup.AddComponent<Kudos>().animator = pickup.AddComponent<Animator>();
        var coin = Make("Coin", tag: "Kudos");
        coin.AddComponent<CollectCount>();
        var collector = Make("Collector").AddComponent<KudoCollector>();
        collector.kudosController = kudos;
        var bonus = Make("Bonus").AddComponent<KudosOnCollision>();
        bonus.controller = kudos;
        bonus.amount = 5;
        Host.Frame(0.02f);
        Enter(pickup, playerBox);
        Enter(pickup, playerBox);
        Assert.True(pickup.GetComponent<Animator>().GetBool("Play"));
        var coinBox = Box(coin, true);
        Enter(collector.gameObject, coinBox);
        Enter(collector.gameObject, coinBox);
        Enter(bonus.gameObject, playerBox);
        // 7 is 1 for the pickup, 1 for the coin and 5 for the bonus. The double entries count only
        // once.
        Assert.Equal("7 Kudos", kudos.text.text);
        Assert.True(kudos.animator.GetCurrentAnimatorStateInfo(0).IsName("KudoSpin"));
        Host.Frame(0.02f);
        Assert.True(pickup == null);

        var shelf = Make("Prefabs", active: false);
        var camera = Make("Main Camera");
        camera.AddComponent<CameraController>().enabled = false;
        var box = Make("MysteryBox").AddComponent<MysteryBox>();
        box.animator = box.gameObject.AddComponent<Animator>();
        box.dropType = Make("Gift", 0, 0, shelf);
        box.kudoAmount = 2;
        box.particles = box.gameObject.AddComponent<ParticleSystem>();
        box.offSprite = new Sprite();
        Make("Sprite", 0, 0, box.gameObject).AddComponent<SpriteRenderer>();
        Host.Frame(0.02f);
        for (int i = 0; i < 3; i++)
            Enter(box.gameObject, playerBox);
        // Three entries add 2 kudos only once (7 → 9) and drop two gifts. The particles emit 40,
        // and the sprite turns off.
        Assert.Equal("9 Kudos", kudos.text.text);
        Assert.Equal(2, Object.FindObjectsOfType<Transform>().Count(t => t.name == "Gift(Clone)"));
        Assert.Equal(40, box.particles.particleCount);
        Assert.Same(box.offSprite, box.GetComponentInChildren<SpriteRenderer>().sprite);

        var drop = Make("Drop", 0, 0, shelf);
        drop.AddComponent<Rigidbody2D>();
        drop.AddComponent<FallingKudos>().animator = drop.AddComponent<Animator>();
        var rain = Make("CoinRain", 0, 10).AddComponent<CoinRain>();
        rain.drop = drop;
        rain.controller = kudos;
        rain.maxCollects = 2;
        Frames(0.3f);
        var drops = Object.FindObjectsOfType<FallingKudos>();
        // With maxCollects 2, two drops appear. Each one collected adds 1 (9 → 11) and is gone the
        // next frame.
        Assert.Equal(2, drops.Length);
        Enter(drops[0].gameObject, playerBox);
        Enter(drops[1].gameObject, playerBox);
        Assert.Equal("11 Kudos", kudos.text.text);
        Host.Frame(0.02f);
        Assert.True(drops[0] == null && drops[1] == null);
        Frames(2);
        Assert.Empty(Object.FindObjectsOfType<FallingKudos>());
        // None fall while the limit is reached. Raising it to 3 brings new drops between the
        // rain's y 10 and 5.
        rain.maxCollects = 3;
        Frames(1.1f);
        Assert.All(Object.FindObjectsOfType<FallingKudos>(), d => Assert.InRange(d.transform.position.y, 5, 10));
        // The timer text is currTime with two decimals and an "s".
        Assert.Equal(time.currTime.ToString("F2") + "s", time.timeText.text);
    }
}
