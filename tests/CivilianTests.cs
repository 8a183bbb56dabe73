using UnityEngine;
using Xunit;

public class CivilianTests
{
    [Fact]
    public void WalkerSetsItsAnimationAndTurnsOnlyWhileItsLineIsBlocked()
    {
        Engine.NewScene();
        var body = new GameObject("Civilian");
        var animator = body.AddComponent<Animator>();
        var civilian = body.AddComponent<CivilanAnimationControlScript>();
        civilian.MyAnimation = "Walk";
        civilian.iswalk = true;
        civilian.startpos = new GameObject("Start").transform;
        civilian.endpos = new GameObject("End").transform;
        civilian.endpos.position = new Vector3(0, 0, 3);
        var wall = new GameObject("Wall");
        wall.AddComponent<Collider>();
        wall.transform.position = new Vector3(0, 0, 2);

        body.SendMessage("Start");
        Assert.True(animator.GetBool("Walk"));
        Engine.RunFrame(0.1f);
        Assert.Equal(90, civilian.transform.localEulerAngles.y);
        wall.SetActive(false);
        Engine.RunFrame(0.1f);
        Assert.Equal(90, civilian.transform.localEulerAngles.y);
    }
}
