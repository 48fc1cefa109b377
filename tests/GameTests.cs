/*
 * Tests the game end to end through the same text commands Main reads. Each test gets a fresh
 * Level1 from the constructor, drives Game.Play, and checks its status line or reads components
 * directly. Engine, game and input state are all static, so the tests depend on running one after
 * another, as xUnit does within one class.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
    static GameObject[] Zombies => GameObject.FindGameObjectsWithTag("Zombie");

    public GameTests() => Game.Start(1);

    static string Kill(params GameObject[] zombies)
    {
        foreach (var zombie in zombies) zombie.GetComponent<ZombieHealth>().TakeDamage(100);
        return Game.Play("");
    }

    [Fact]
    public void MainMenu()
    {
        Game.Start(0);
        Assert.StartsWith("Level1", Game.Play("click PlayGame"));
        Game.Start(0);
        Game.Play("click QuitGame");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void Walk()
    {
        // Fifty frames of 0.02 s make one second, in which forward input carries the player 5
        // units along z.
        Assert.Contains("player (17.50, 1.00, -60.00)", Game.Play("*10"));
        Assert.Contains("player (17.50, 1.00, -55.00)", Game.Play("Vertical=1*50"));
        Assert.True(Game.player.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void Jump()
    {
        Game.Play("Space");
        Game.Play("*20");
        float top = Game.player.transform.position.y;
        Game.Play("Space*5");
        // A second Space press in mid-air must not lift the player above the height reached after
        // the first jump.
        Assert.InRange(Game.player.transform.position.y, 1.7f, top);
        Assert.Contains("player (17.50, 1.00, -60.00)", Game.Play("*60"));
    }

    [Fact]
    public void Look()
    {
        // One frame of mouse input: pitch -5 wraps to 355, and yaw becomes 10.
        Assert.Contains("camera (355.00, 10.00, 0.00)", Game.Play("MouseX=10 MouseY=5"));
    }

    [Fact]
    public void Cursor()
    {
        Assert.Contains("cursor None visible False", Game.Play(""));
        Assert.Contains("cursor Locked", Game.Play("Mouse0"));
        Assert.Contains("cursor None visible True", Game.Play("Escape"));
    }

    [Fact]
    public void Fire()
    {
        Game.Play("*10");
        Assert.Contains("\"29 / 60\"", Game.Play("Mouse0*4"));
        Camera.main.GetComponent<FireSettings>().ammo = 0;
        // Mouse0 was held through the previous call, so this call gives no fresh press, only a
        // held button.
        Assert.Contains("\"0 / 60\"", Game.Play("Mouse0*10"));
    }

    [Fact]
    public void Reload()
    {
        Game.Play("*10");
        Game.Play("Mouse0 R");
        Game.Play("");
        // The reload is still running after 140 frames (2.8 s) and has finished within 20 more.
        Assert.Contains("\"29 / 60\"", Game.Play("R*140"));
        Assert.Contains("\"30 / 30\"", Game.Play("*20"));
        Camera.main.GetComponent<FireSettings>().magazine = 0;
        Game.Play("Mouse0");
        Assert.Contains("\"29 / 0\"", Game.Play("R*160"));
    }

    [Fact]
    public void ZombieDeathAndScore()
    {
        var zombie = Zombies[0];
        Game.Play("*10");
        Game.Play("Mouse0*14");
        Assert.Contains(zombie, Zombies);
        Assert.True(zombie.GetComponent<AudioSource>().isPlaying);
        Assert.Contains("score \" 5 \"", Game.Play("Mouse0*8"));
        Assert.DoesNotContain(zombie, Zombies);
    }

    [Fact]
    public void LevelProgression()
    {
        Assert.StartsWith("Level1", Kill(Zombies[0]));
        Assert.StartsWith("Level2", Kill(Zombies));
        Kill(Zombies);
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void Spawner()
    {
        Assert.Equal(3, Zombies.Length);
        // Without any frame run, Start has already filled the level, and the template named Zombie
        // is one of the three.
        Assert.Single(Zombies, zombie => zombie.name == "Zombie");
    }

    [Fact]
    public void ChaseAndGameOver()
    {
        var zombie = Zombies[0].transform;
        Game.Play("*50");
        Assert.Equal(-33, zombie.position.z, 2);
        zombie.position = new(17.5f, 1, -58.5f);
        // A zombie 1.5 units from the player ends the game on the next frame.
        Assert.StartsWith("MainMenu", Game.Play(""));
    }

    [Fact]
    public void Pause()
    {
        var paused = Game.Play("Escape");
        // The trailing space stops "timeScale 0" from matching a longer number.
        Assert.Matches("paused True.*timeScale 0 ", paused);
        // While paused nothing moves, so ten frames leave the report unchanged.
        Assert.Equal(paused, Game.Play("*10"));
        Assert.Matches("paused False.*timeScale 1 ", Game.Play("R"));
        Game.Play("Escape");
        Assert.Matches("paused False.*timeScale 1 ", Game.Play("click ResumeGame"));
        Assert.StartsWith("MainMenu", Game.Play("Q"));
        Game.Start(1);
        Assert.StartsWith("MainMenu", Game.Play("click LoadMainMenu"));
    }
}
