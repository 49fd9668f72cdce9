// The host's part: runs a round of the scene for the seconds given and prints what happens.
// The player's character walks at random: the game's touch input is not part of these scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        var seconds = args.Length > 0 ? float.Parse(args[0]) : 60;
        var characters = Scene.Build(args.Length > 1 ? int.Parse(args[1]) : 4);
        foreach (var character in characters)
        {
            var name = character.PlayerName;
            character.OnHitSnowballToPlayer += () => Say($"{name}'s ball hits a character");
            character.OnHitSnowballToSnowball += () => Say($"{name}'s ball breaks another ball");
            character.OnDead += () => Say($"{name} falls off and dies");
            character.OnKillPlayer += kills => Say($"{name} gets the kill of a character with {kills} kills");
        }
        EngineLoop.Step();
        characters[0].GetComponent<AIInputWrapper>().ChangeAI(AIInputWrapper.AiType.RandomWalk);

        var held = new Dictionary<BallHolderController, SnowBall>();
        var lives = characters.ToDictionary(c => c, c => c.LifeCount);
        for (var frame = 1; frame < seconds / EngineLoop.FrameSeconds; frame++)
        {
            EngineLoop.Step();
            foreach (var character in characters)
            {
                if (held.TryGetValue(character, out var ball) && ball != null && ball != character.heldBall && ball.HolderAnchor == null)
                {
                    Say($"{character.PlayerName} throws a ball of size {ball.Size:F2}");
                }
                held[character] = character.heldBall;
                if (character.LifeCount < lives[character]) Say($"{character.PlayerName} falls off and is rescued");
                lives[character] = character.LifeCount;
            }
        }

        Console.WriteLine($"After {Time.time:F1} s:");
        foreach (var c in characters)
        {
            Console.WriteLine($"  {c.PlayerName}: {(c.isDead ? "dead" : "alive")} at {c.transform.position}, scale {c.transform.localScale.x:F2}, ball {c.heldBall?.Size.ToString("F2") ?? "none"}, kills {c.killCount}");
        }
        return 0;
    }

    static void Say(string what) => Console.WriteLine($"[{Time.time,6:F2}] {what}");
}
