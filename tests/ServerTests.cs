/*
 * Starts a GameServer on a free loopback port for each test, with records in the test's folder.
 * The default web proxy is pointed at that server, so requests to the game host land there. Tests
 * post data, start the game with a page URL carrying user_id, and read the Init log and the loaded
 * player.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServerTests : Game
{
    readonly string records;

    public ServerTests()
    {
        records = Path.Combine(Dir, "records");
        // Binding to port 0 lets the OS pick a free port; the listener is stopped to release the
        // port for GameServer.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        GameServer.Start(port, records);
        WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
    }

    [Fact]
    public void SavedGameComesFromTheServerAtStart()
    {
        var net = new GameObject("net").AddComponent<NetworkTools>();
        // A saved player with a finished intro and one completed pathway, posted as that user's
        // record.
        string saved = "{\"PlayerName\":\"Ana\",\"SetupValid\":true,\"IntroProgress\":9,\"SavedPathways\":[{\"PathwayName\":2,\"L10nName\":\"finance\"," +
            "\"Priorities\":[{\"PriorityIndex\":0,\"PriorityName\":\"finance_budget\",\"PriorityDescription\":\"finance_budget_desc\",\"Active\":true," +
            "\"Steps\":[{\"PriorityName\":\"finance_budget\",\"Phase\":1,\"StepText\":\"Open an account\"}]}],\"Completed\":true}]}";
        Assert.Null(net.POST("http://game.example/game-user/42", saved).error);

        // The Init log shows the GET for the user's record, "Done!" and the returned JSON;
        // Controller then takes the user ID and the posted player.
        Start("http://game.example/play/index.html?user_id=42");
        Assert.StartsWith("GET http://game.example/game-user/42\nDone!\n{\"id\":\"42\"", Scenes.InitOutput.text);
        Assert.Contains("Open an account", Scenes.InitOutput.text);
        Assert.Equal("42", Controller.userID);
        Assert.Equal("Ana", Controller.PlayerData.PlayerName);
        Play("click EN", "click BttnStart");
        Assert.Equal("Ana", Find<Text>("PlayerName").text);
        // With IntroProgress at 9, one Next reaches the summary, where the completed finance
        // domain's icon is active.
        Play("click ScreenIntro/NextBttn");
        Assert.True(Find("DI_icon_finance").activeSelf);
    }

    [Fact]
    public void UnknownUserStartsTheLocalPlayer()
    {
        Start();
        Play("click EN", "click BttnStart", "type PlayerNameInput Local");
        // A user with no record gets a logged 404, and the locally saved player is kept.
        Start("http://game.example/?user_id=7");
        Assert.Contains("GET http://game.example/game-user/7\nDone!\n", Scenes.InitOutput.text);
        Assert.Contains("404", Scenes.InitOutput.text);
        Assert.Equal("Local", Controller.PlayerData.PlayerName);

        // A record whose data list is empty also leaves the local player in place while Init still
        // reports completion on stderr.
        File.WriteAllText(Path.Combine(records, "8.json"), "{\"id\":\"8\",\"data\":[]}");
        TextWriter stderr = System.Console.Error;
        var log = new StringWriter();
        System.Console.SetError(log);
        Start("http://game.example/?user_id=8");
        System.Console.SetError(stderr);
        Assert.Contains("Done!\n{\"id\":\"8\",\"data\":[]}", Scenes.InitOutput.text);
        Assert.Contains("Init Complete!", log.ToString());
        Assert.Equal("Local", Controller.PlayerData.PlayerName);
    }

    [Fact]
    public void PostedDataComesBackNewestFirst()
    {
        var net = new GameObject("net").AddComponent<NetworkTools>();
        // The second post holds characters with meaning in JSON and forms; the GET returns both
        // posts, newest first, with that text intact.
        Assert.Null(net.POST("http://game.example/game-user/5", "first").error);
        Assert.Null(net.POST("http://game.example/game-user/5", "a & b = \"c\"").error);
        var get = net.GET("http://game.example/game-user/5");
        Assert.Null(get.error);
        var answer = JsonUtility.FromJson<WebData>(get.text);
        Assert.Equal("5", answer.id);
        Assert.Equal(new[] { "a & b = \"c\"", "first" }, answer.data.ConvertAll(d => d.data));
        // A user who never posted gets empty text.
        Assert.Equal("", net.GET("http://game.example/game-user/6").text);
        Object.DestroyImmediate(net.gameObject);
    }
}
