// The host's part: builds the scene that a Unity scene file would hold for a round.
using System.Collections.Generic;
using UnityEngine;

public static class Scene
{
    public const float FieldHalfSize = 10;

    /// <summary>Empties the engine, then builds the field, the dead area, the managers and the
    /// player's character with the computer characters, each a step above the field.</summary>
    public static List<BallHolderController> Build(int seed, int computers = 3)
    {
        EngineLoop.Clear();
        Random.InitState(seed);

        var field = new GameObject("Field") { layer = LayerMask.NameToLayer("FieldCollider") };
        field.AddComponent<BoxCollider>().center = new Vector3(0, -0.5f, 0);
        field.GetComponent<BoxCollider>().size = new Vector3(FieldHalfSize * 2, 1, FieldHalfSize * 2);
        var deadArea = new GameObject("DeadArea") { tag = "DeadArea" }.AddComponent<BoxCollider>();
        (deadArea.isTrigger, deadArea.center, deadArea.size) = (true, new Vector3(0, -8, 0), new Vector3(2000, 4, 2000));

        new GameObject("StateManager").AddComponent<StateManager>();
        new GameObject("SettingManager").AddComponent<SettingManager>();
        var pools = new GameObject("PoolManager").AddComponent<PoolManager>();
        var ball = new GameObject("SnowBall").AddComponent<SnowBall>();
        ball.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        ball.gameObject.SetActive(false);
        var effect = new GameObject("BlowEffect").AddComponent<BlowEffect>();
        effect.gameObject.SetActive(false);
        SceneLoading.SetField(pools, "snowballPrefab", ball);
        SceneLoading.SetField(pools, "blowEffectPrefab", effect);

        var characters = new List<BallHolderController>();
        for (var i = 0; i <= computers; i++)
        {
            var angle = i * 2 * System.MathF.PI / (computers + 1);
            characters.Add(Character(i == 0 ? "Player" : "CPU" + i, new Vector3(5 * System.MathF.Cos(angle), 1, 5 * System.MathF.Sin(angle))));
        }
        var rule = new GameObject("GameRuleController").AddComponent<GameRuleController>();
        SceneLoading.SetField(rule, "player", characters[0]);
        SceneLoading.SetField(rule, "characters", characters);
        return characters;
    }

    static BallHolderController Character(string name, Vector3 position)
    {
        var body = new GameObject(name) { tag = "Player" };
        body.transform.position = position;
        var box = body.AddComponent<BoxCollider>();
        (box.isTrigger, box.center) = (true, new Vector3(0, 0.5f, 0));
        body.AddComponent<PlayerHead>();
        var character = body.AddComponent<BallHolderController>();
        character.PlayerName = name;
        character.LifeCount = 1;
        var holdPos = new GameObject("HoldPos");
        holdPos.transform.SetParent(body.transform, false);
        holdPos.transform.localPosition = new Vector3(0, 0.3f, 1.2f);
        var arm = new GameObject("RescueArm").AddComponent<RescueArm>();
        arm.transform.SetParent(body.transform, false);
        arm.gameObject.SetActive(false);
        SceneLoading.SetField(character, "MoveSensitivity", 0.1f);
        SceneLoading.SetField(character, "RotateSensitivity", 0.2f);
        SceneLoading.SetField(character, "snowBallHoldPos", holdPos);
        SceneLoading.SetField(character, "RescueObject", arm);
        SceneLoading.SetField(character, "input", body.AddComponent<AIInputWrapper>());
        return character;
    }
}
