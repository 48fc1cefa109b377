using UnityEngine;
using Xunit;

public class GameTests
{
    public GameTests() => Game.Start(1);

    [Fact]
    public void MainMenu()
    {
        Game.Start(0);
        Assert.StartsWith("Level1", Game.Play("click PlayGame"));
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Zombie").Length);
        Game.Start(0);
        Game.Play("click QuitGame");
        Assert.True(Application.hasQuit);
    }
}
