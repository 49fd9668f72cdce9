using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The example's scene, started and stepped as the host does.</summary>
static class Round
{
    public static List<BallHolderController> Start(bool stay = false)
    {
        var characters = Scene.Build(1);
        EngineLoop.Step();
        if (stay) characters.ForEach(c => Ai(c).ChangeAI(AIInputWrapper.AiType.Stay));
        return characters;
    }

    public static AIInputWrapper Ai(BallHolderController character) => character.GetComponent<AIInputWrapper>();

    public static void Run(float seconds)
    {
        for (var t = 0f; t < seconds; t += EngineLoop.FrameSeconds) EngineLoop.Step();
    }

    /// <summary>Steps until the condition holds, failing after the seconds given.</summary>
    public static void Until(Func<bool> condition, float seconds = 5)
    {
        for (var t = 0f; !condition(); t += EngineLoop.FrameSeconds)
        {
            Assert.True(t < seconds, "timed out");
            EngineLoop.Step();
        }
    }

    /// <summary>Puts a character on the ground at x, z facing the direction given; its held ball
    /// follows in the frame that this steps.</summary>
    public static void Place(BallHolderController character, float x, float z, Vector3 facing)
    {
        character.transform.position = new Vector3(x, 0, z);
        character.transform.rotation = Quaternion.LookRotation(facing, Vector3.up);
        character.GetComponent<Rigidbody>().velocity = Vector3.zero;
        EngineLoop.Step();
    }
}
