/*
 * Builds a fresh Scene per test, sends it trigger entries and timed frames, then matches the
 * one-line State summary against expected text. Times map to 0.1 s frames, so each delay checked
 * is a whole number of frames. Regex checks lean on State's fixed field order and use
 * backreferences to demand that several fields name the same car.
 */
using UnityEngine;
using Xunit;

// One class, which runs one test at a time, as the engine stand-in's state is static.
public class GameTests
{
    [Fact]
    public void LevelStartTakesItsAvatarAndModelAndAnUnknownTriggerChangesNothing()
    {
        var s = new Scene(3);
        string start = s.State();
        // At level 3's start the only listed objects on are Model3, PlayerCam and Player.
        Assert.StartsWith("avatar Avatar3; on: Model3 PlayerCam Player;", start);
        Scene.Add<Collider>("Bench");
        // Bench has a Collider but is not a trigger the player knows, so the summary must be
        // unchanged.
        s.Enter("Bench");
        Assert.Equal(start, s.State());
    }

    [Fact]
    public void TicketCounterShowsTheButtonAndHoldsThePlayer()
    {
        var s = new Scene(1);
        s.Enter("ticketcounter");
        Assert.Contains("on: Model1 TicketButton PlayerCam Player; controls 0; kinematic True; facing 180;", s.State());
        Assert.True(Scene.Get<bl_MiniMapItem>("ticketcounter").destroyed);
    }

    [Fact]
    public void LuggageTaskComesOnePointThreeSecondsAfterTheTicketButton()
    {
        var s = new Scene(5);
        s.player.TicketBtnUp();
        // Run(1.2f) is 12 frames and Run(0.2f) two more, so the luggage task must appear at the
        // fourteenth frame and not before.
        Scene.Run(1.2f);
        Assert.Contains("on: Model5 PlayerCam Player;", s.State());
        Scene.Run(0.2f);
        Assert.Contains("on: Model5 LuggageContainer SceneCam; controls 0; kinematic False; facing 0; "
            + "banner \"Pick the luggage container & drop it to the hyperloop.\"; minimap ForkLifter;", s.State());
    }

    [Theory]
    [InlineData(4, "1")]
    [InlineData(2, ".")]
    public void CarLevelHandsExactlyOneCarOver(int level, string car)
    {
        var s = new Scene(level);
        s.player.TicketBtnUp();
        Scene.Run(1.4f);
        Assert.Matches($"on: Model{level} (Car{car})Controls CarMarker; .* banner \"Drive the car to the hyperloop.\"; "
            + @"minimap \1; driven \1; followed \1;", s.State());
    }

    [Fact]
    public void HyperloopDoorOpensAndHoldsThePlayerUntilDoorOpen()
    {
        var s = new Scene(2);
        s.Enter("HyperLoopDoor");
        Assert.Matches("controls 0; kinematic True; facing 90; .*door open True;", s.State());
        s.player.DoorOpen();
        Assert.Matches("SeatPoint PlayerCam Player; controls 1; kinematic False; .*dialog \"Reach the marker to sit on your seat\";", s.State());
    }

    [Theory]
    [InlineData(1, "Close the tube", 0)]
    [InlineData(6, "", 1)]
    public void SeatStartsTheRideAndOnlyLevelOneShowsTheTutorialAndPauses(int level, string tutorial, int timeScale)
    {
        var s = new Scene(level);
        s.Enter("HyperLoopDoor");
        s.Enter("SeatPoint");
        Scene.Run(3.5f);
        Assert.Matches($"on: Model{level} LoopCam; controls 0; .*door open False; dialog \"Build an appropriate vacuum for the hyperloop to start its ride\"; "
            + $"tutorial \"{tutorial}\"; loopRunning True; time scale {timeScale}; fade 0;", s.State());
        Assert.True(Scene.Get<AudioSource>("Audio1").isPlaying && !Scene.Get<AudioSource>("Audio0").isPlaying);
    }

    [Fact]
    public void WalkerSetsItsAnimationAndTurnsOnlyWhileItsLineIsBlocked()
    {
        new Scene(1);
        Assert.True(Scene.Get<Animator>("Civilian").GetBool("Walk"));
        // The first frame runs with the Wall's box in place; after hiding it, the second frame
        // must leave the walker at y rotation 90.
        Engine.RunFrame(0.1f);
        Scene.Find("Wall").SetActive(false);
        Engine.RunFrame(0.1f);
        Assert.Equal(90, Scene.Find("Civilian").transform.rotation.y);
    }
}
